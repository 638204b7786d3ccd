/*
 * Tests the 3X3_Mardigras level. Decks drawn with GetDeck must keep the wild-stack and big-symbol
 * shapes, and built decks are scored with CheckSpinWin. The wheel-marker flags in MardigrasFunc
 * are compared with the markers on the reel objects. WHEEL_SEED leads into the three-wheel bonus,
 * which is played through with clicks and resumed after leaving the theme. SimulationLog runs the
 * level's Simulation with the console captured, then resets the simulation settings on the shared
 * SlotsGame instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DalnoTo;
using Player;
using static FreshLevel;

// 3X3_Mardigras: big, null and wild stacks, mixed lines, wheel markers, the three-wheel bonus and its resume, Simulation.
public class MardigrasTests
{
    const string THEME = "3X3_Mardigras";
    // with this seed the first spin puts a wheel marker on every reel
    const int WHEEL_SEED = 285;

    // A player past the new-player tier on a fresh Mardigras save: the 95 tier and the first bet (1,000).
    static Host Enter(int nSeed)
    {
        return FreshLevel.EnterPastNewPlayer(THEME, nSeed);
    }

    [Fact]
    public void WildStacksAndBigSymbolsKeepTheirShape()
    {
        Host host = Enter(1);
        SlotsGame game = SlotsGame.instance;
        int nNull = game.GetSymbolIdxByType(SymbolType.NullSymbol);
        int nStacks = 0;
        int nBigs = 0;
        for (int i = 0; i < 300; i++)
        {
            List<int> deck = game.GetDeck(false);
            for (int k = 0; k < deck.Count; k++)
            {
                Symbol symbol = game.GetSymbol(deck[k]);
                int nRow = k % game.RowCount;
                if (symbol.type == SymbolType.BigA3A_1 || symbol.type == SymbolType.BigA3A_2)
                {
                    nStacks++;
                    // Each part of a wild stack is followed in its reel by the next part (BigA3A_1
                    // by BigA3A_2, BigA3A_2 by the part after it), unless it sits on the last row.
                    Assert.True(nRow == 2 || game.GetSymbol(deck[k + 1]).type == symbol.type + 1);
                }
                if (symbol.m_enumSizeType == SymbolSizeType.Big)
                {
                    nBigs++;
                    // A Big symbol has a Null below it unless it is on the last row.
                    Assert.True(nRow == 2 || deck[k + 1] == nNull);
                }
            }
        }
        Assert.True(nStacks > 20 && nBigs > 20);

        host.Click("ButtonSpin");
        host.Wait(4f);
        for (int k = 0; k < game.Deck.Count; k++)
        {
            // After a real spin each reel shows exactly its deck cells: reel k / 3, row k % 3.
            Assert.Equal(game.Deck[k], game.Reels[k / 3].m_curSymbolIds[k % 3]);
        }
    }

    [Fact]
    public void MixedBarsAndMardigrasWithTheWildStackPayTheirLineWins()
    {
        Enter(1);
        // three Mardigras lines through the wild stack, and two lines of mixed bars that the wilds join
        List<int> deck = Deck("BAR", "Mardigras", "Seven", "BigA3A_1", "BigA3A_2", "BigA3A_3", "GreenBar", "Mardigras", "Null");
        GameResult result = SlotsGame.instance.CheckSpinWin(deck, new GameResult(), false);
        Assert.Equal(5, result.Wins.Count);
        Assert.All(result.Wins, item => Assert.True(item.m_bMixedAnyBar));
        Assert.Equal((3 * 50 + 2 * 2) * 1000 / 9f, result.SpinWin, 1);

        // three of one symbol pay its own reward
        deck = Deck("Null", "Seven", "Null", "Null", "Seven", "Null", "Null", "Seven", "Null");
        result = SlotsGame.instance.CheckSpinWin(deck, new GameResult(), false);
        Assert.Single(result.Wins);
        Assert.Equal(50 * 1000 / 9f, result.SpinWin, 1);

        // The single win, worth 2 line bets, is the top row; the middle row of Seven, Mask and
        // Seven pays nothing.
        deck = Deck("BAR", "Seven", "Null", "GreenBar", "Mask", "Null", "WineGloss", "Seven", "Null");
        result = SlotsGame.instance.CheckSpinWin(deck, new GameResult(), false);
        Assert.Single(result.Wins);
        Assert.Equal(2 * 1000 / 9f, result.SpinWin, 1);
    }

    [Fact]
    public void WheelMarkersLandWhereTheDeckPutThemInTheReelsColour()
    {
        Host host = Enter(5);
        SlotsGame game = SlotsGame.instance;
        int nMarkers = 0;
        for (int n = 0; n < 6; n++)
        {
            host.Click("ButtonSpin");
            host.Wait(4f);
            for (int k = 0; k < game.Deck.Count; k++)
            {
                // The flags are indexed like the deck; a flagged cell's symbol must carry the
                // wheel type whose value is its reel index, and an unflagged cell has none.
                bool bFlag = MardigrasFunc.m_deckSymbolInfoFlags[k];
                SymbolInfo info = game.Reels[k / 3].Symbols[k % 3].GetComponent<SymbolInfo>();
                enumMardigrasWheelType wheelType = info == null ? enumMardigrasWheelType.enumWheelType_NULL : info.m_enumWheelType;
                Assert.Equal(game.Deck[k], game.Reels[k / 3].m_curSymbolIds[k % 3]);
                Assert.Equal(bFlag ? (enumMardigrasWheelType)(k / 3) : enumMardigrasWheelType.enumWheelType_NULL, wheelType);
                nMarkers += bFlag ? 1 : 0;
            }
        }
        Assert.True(nMarkers > 0);

        // a reel holds at most one marker, whatever the decks before it held
        List<int> deck = Deck("Seven", "Seven", "Seven", "Seven", "Seven", "Seven", "Seven", "Seven", "Seven");
        for (int n = 0; n < 50; n++)
        {
            MardigrasFunc.InitDeckSymbolInfos(ref deck, false);
            for (int i = 0; i < 3; i++)
            {
                // The range picks the three flags of reel i; at most one of them may be set.
                Assert.True(Array.FindAll(MardigrasFunc.m_deckSymbolInfoFlags[(3 * i)..(3 * i + 3)], b => b).Length <= 1);
            }
        }
    }

    [Fact]
    public void TheSpinButtonTurnsTheWheelsWhichPayWhenTheyStop()
    {
        Host host = Enter(WHEEL_SEED);
        host.Click("ButtonSpin");
        host.Wait(7f);
        GameResult result = SlotsGame.instance.gameResult;
        Assert.True(result.m_bMardigrasWheelSpin);
        Assert.NotNull(Host.FindNode("FreeSpinsPre"));
        // the third reel, lengthened once the first two showed markers, still lands on the deck
        Assert.Equal(SlotsGame.instance.Deck.GetRange(6, 3), SlotsGame.instance.Reels[2].m_curSymbolIds[0..3]);

        // The win of the spin that started the bonus is still pending, so it is counted as part of
        // the coins expected.
        double fCoins = OldLevelCommonFunc.getCoin() + SceneSlotGame.instance.m_fCurSpinWinCoins;
        host.Click("ButtonSpin");
        host.Wait(1f);
        Assert.NotNull(Host.FindNode("WheelRotateBlackBG"));
        Assert.Equal(0, result.FreeSpinTotalCount);
        host.Wait(8f);

        // Wheel coins are the coin wheel's value times the bet of 1,000 times the multiplier
        // wheel's value; for example 5 and 2 give 10,000.
        int nWheelCoins = result.m_coinWheel.nValue * 1000 * result.m_multipleWheel.nValue;
        Assert.Equal(fCoins + nWheelCoins, OldLevelCommonFunc.getCoin(), 0);
        Assert.Equal(result.m_freeSpinWheel.nValue, result.FreeSpinTotalCount);
        Assert.Equal(result.m_multipleWheel.nValue, result.m_fWinMultiple);
        Assert.False(OldLevelCommonFunc.getBonusGameFlag());

        // the free spins play out with the multiplier; their end pays their own wins, the wheel coins are not paid again
        fCoins = OldLevelCommonFunc.getCoin();
        // Clicks whichever button is up (start, then collect, else spin), at most 60 times, until
        // the free-spins end splash shows.
        for (int i = 0; i < 60 && Host.FindNode("FreeSpinsEnd") == null; i++)
        {
            string strButton = Host.FindNode("ButtonStart") != null ? "ButtonStart" : (Host.FindNode("ButtonCollect") != null ? "ButtonCollect" : "ButtonSpin");
            host.Click(strButton);
            host.Wait(2f);
        }
        float fFreeSpinWins = result.FreeSpinTotalWins;
        host.Click("FreeSpinsEnd/ButtonCollect");
        // The collect adds the free spins' wins, with up to 20 less allowed, and does not add the
        // wheel coins a second time.
        Assert.InRange(OldLevelCommonFunc.getCoin() - fCoins, fFreeSpinWins - 20, fFreeSpinWins);
    }

    [Fact]
    public void TheWheelBonusResumesWhenTheThemeIsEnteredAgain()
    {
        Host host = Enter(WHEEL_SEED);
        host.Click("ButtonSpin");
        host.Wait(7f);
        // The bonus flag stays set while the wheels wait; leaving for another theme and coming
        // back must restore the wheel state.
        Assert.True(OldLevelCommonFunc.getBonusGameFlag());

        host.EnterTheme("GodOfWealth");
        host.EnterTheme(THEME);
        host.Wait(1f);
        Assert.True(SlotsGame.instance.gameResult.m_bMardigrasWheelSpin);
        Assert.NotNull(Host.FindNode("FreeSpinsPre"));

        host.Click("ButtonSpin");
        host.Wait(9f);
        // Turning the wheels gives at least 5 free spins and clears the bonus flag.
        Assert.True(SlotsGame.instance.gameResult.FreeSpinTotalCount >= 5);
        Assert.False(OldLevelCommonFunc.getBonusGameFlag());
    }

    // runs the level's Simulation once and returns what it logged
    static string SimulationLog(SlotsGame game)
    {
        StringWriter writer = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(writer);
        try
        {
            game.Simulation();
        }
        finally
        {
            Console.SetOut(old);
            // Resetting here keeps later use of the same SlotsGame instance from running another
            // simulation.
            game.m_SimulationCount = 0;
            game.m_bSimulationSetMaxCoin = false;
        }
        return writer.ToString();
    }

    [Fact]
    public void SimulationRunsTheLevelsOwnSimulation()
    {
        Enter(1);
        SlotsGame game = SlotsGame.instance;
        game.m_SimulationCount = 20000;
        game.m_enumSimRateType = enumReturnRateTYPE.enumReturnType_Normal;
        string strLog = SimulationLog(game);
        Assert.Contains("----WheelRotateSum---", strLog);
        Assert.True(game.resultTest.m_TestNonLineWinItem.Hit > 50);
        // The marker "returnRate-----: " is 17 characters long, so the next 6 characters are the
        // rate.
        string strRate = strLog.Substring(strLog.IndexOf("returnRate-----: ") + 17, 6);
        float fRate = float.Parse(strRate, System.Globalization.CultureInfo.InvariantCulture);
        Assert.InRange(fRate, 0.5f, 1.2f);
    }

    [Fact]
    public void BankruptSimulationLogsWhatEachPlayerWonOverTheSpinsPaid()
    {
        Enter(1);
        SlotsGame game = SlotsGame.instance;
        game.m_bSimulationSetMaxCoin = true;
        game.m_nSimulationMaxCoins = 100;
        game.m_nSimulationCoin0Count = 1;
        game.m_SimulationCount = 20000;
        game.m_enumSimRateType = enumReturnRateTYPE.enumReturnType_Rate50;
        // the first player spent its 100 coins: its wins fall short of the spins it paid for
        string strLog = SimulationLog(game);
        // The marker "BankruptReturnRate: --- " is 24 characters long; the rate is the rest of
        // that log line.
        string strRate = strLog.Substring(strLog.IndexOf("BankruptReturnRate: --- ") + 24).Split('\n')[0];
        Assert.InRange(float.Parse(strRate, System.Globalization.CultureInfo.InvariantCulture), 0.1f, 1f);
    }
}
