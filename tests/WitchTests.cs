using System.Collections.Generic;
using System.IO;
using DalnoTo;
using Player;
using UnityEngine;
using static FreshLevel;

public class WitchTests
{
    // symbol ids of Assets/Themes/Witch/LevelInfo.json
    const int PUMPKIN = 0, POTION = 1, BROOM = 4, WILD = 5, BALL = 7, BIG_BROOM = 13, BIG3_OTHER = 16;
    const int STACK_SEED = 7, BALL_SEED = 1, GRAND_SEED = 1, POOL_SEED = 1, FREE_SEED = 38, SAVE_SEED = 4;

    static Host Enter(int nSeed)
    {
        string strSaves = Path.Combine(Path.GetTempPath(), "WitchTests");
        if (Directory.Exists(strSaves))
        {
            Directory.Delete(strSaves, true);
        }
        Host host = new Host(Host.FindProjectRoot(), strSaves);
        // a new player on a theme never played: the 140 tier, no saved spins, respins or jackpots
        BootBehaviour.luaEnv.DoString("LevelDataHandler.m_nTotalSpinNum = 0; LevelDataHandler.m_mapThemeData['Witch'] = nil");
        host.EnterTheme("Witch", nSeed);
        host.Wait(0.1f);
        return host;
    }

    // the next spin draws only these symbols on every reel: id, weight, id, weight...
    static void DrawOnly(params int[] arrIdWeights)
    {
        for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
        {
            DrawOnReel(i, arrIdWeights);
        }
    }

    // half the cells magic balls, no line wins: pumpkins and potions on alternate reels
    static void DrawBalls()
    {
        for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
        {
            DrawOnReel(i, BALL, 1, i % 2 == 0 ? PUMPKIN : POTION, 1);
        }
    }

    static void SpinAndSettle(Host host)
    {
        host.Click("ButtonSpin");
        WaitForResult(host);
    }

    // closes the big, mega or epic win splash of a result (skip, then collect)
    static void CollectWins(Host host)
    {
        foreach (string strName in new[] { "BigWin", "MegaWin", "EpicWin" })
        {
            if (Host.FindNode(strName) != null)
            {
                host.Click(strName + "/ButtonCollect");
                host.Click(strName + "/ButtonCollect");
            }
        }
    }

    // the stuck balls as "reel/row=value" (a bonus ball's value is its negative bonus type)
    static List<string> StuckBalls()
    {
        List<string> listBalls = new List<string>();
        SlotsGame game = SlotsGame.instance;
        for (int i = 0; i < game.Reels.Count; i++)
        {
            foreach (StickySymbol sticky in game.Reels[i].m_listStickySymbol)
            {
                WitchMagicBallData data = SymbolObjectPool.m_mapWitchMagicBallInfo[sticky.m_goSymbol].m_MagicBallData;
                int nValue = data.m_nCoinValue > 0 ? data.m_nCoinValue : (int)data.m_enumBallBonusType;
                listBalls.Add(i + "/" + sticky.m_nReelPos + "=" + nValue);
            }
        }
        listBalls.Sort();
        return listBalls;
    }

    // what the stuck balls pay: their coins, a bonus ball its jackpot
    static double StuckValue(List<string> listBalls)
    {
        WitchLevelUI ui = SceneSlotGame.instance.m_uiWitchLevel;
        double fValue = 0;
        foreach (string strBall in listBalls)
        {
            int nValue = int.Parse(strBall.Split('=')[1]);
            fValue += nValue == -1 ? ui.getWitchMiniValue() : nValue == -2 ? ui.getWitchMinorValue() : nValue == -3 ? ui.getWitchMajorValue() : nValue;
        }
        return fValue;
    }

    [Fact]
    public void WitchWildsLandTwoOrThreeHigh()
    {
        Host host = Enter(STACK_SEED);
        SlotsGame game = SlotsGame.instance;
        // single wilds are rare enough that two on one reel come from the stacking rule
        DrawOnly(PUMPKIN, 20, WILD, 1);
        SpinAndSettle(host);
        int nStacked = 0;
        for (int nKey = 0; nKey < game.Deck.Count; nKey++)
        {
            if (nKey % 3 != 2 && game.Deck[nKey] == WILD && game.Deck[nKey + 1] == WILD)
            {
                nStacked++;
            }
        }
        Assert.True(nStacked > 0);
    }

    [Fact]
    public void SixBallsStickAndRespinUntilNoNewBallThenPay()
    {
        Host host = Enter(BALL_SEED);
        SlotsGame game = SlotsGame.instance;
        int nBet = SceneSlotGame.instance.m_nTotalBet;
        DrawBalls();
        SpinAndSettle(host);
        List<string> listBalls = StuckBalls();
        Assert.True(listBalls.Count >= 6);
        Assert.True(game.gameResult.InReSpin());
        foreach (string strBall in listBalls)
        {
            int nValue = int.Parse(strBall.Split('=')[1]);
            Assert.True(nValue < 0 || new List<int> { 1, 2, 3, 4, 5, 10, 20 }.Contains(nValue / nBet), strBall);
        }

        // a respin with no ball counts down, a new ball sets the count back
        DrawOnly(PUMPKIN, 1);
        WaitForResult(host);
        Assert.Equal(1, game.gameResult.ReSpinCount);
        Assert.NotNull(Host.FindNode("RespinTip"));
        DrawOnly(PUMPKIN, 4, BALL, 1);
        WaitForResult(host);
        Assert.Equal(0, game.gameResult.ReSpinCount);
        Assert.True(StuckBalls().Count > listBalls.Count);

        // three respins without a ball end it: every stuck ball pays
        double fCoins = OldLevelCommonFunc.getCoin();
        for (int i = 0; i < 3; i++)
        {
            listBalls = StuckBalls();
            DrawOnly(PUMPKIN, 1);
            WaitForResult(host);
        }
        double fExpected = StuckValue(listBalls);
        Assert.Equal(fExpected, game.gameResult.m_fNonLineBonusWin, 0);
        Assert.Equal(fCoins + fExpected, OldLevelCommonFunc.getCoin(), 0);
        host.Wait(4f);
        CollectWins(host);
        host.Wait(6f);
        Assert.False(game.gameResult.InReSpin());
        Assert.Empty(StuckBalls());
    }

    [Fact]
    public void PastTwelveBallsARespinLeavesWhatIsNoBall()
    {
        Host host = Enter(BALL_SEED);
        DrawBalls();
        SpinAndSettle(host);
        while (StuckBalls().Count < 12)
        {
            DrawOnly(PUMPKIN, 4, BALL, 1);
            WaitForResult(host);
        }
        Assert.True(SlotsGame.instance.gameResult.InReSpin());
        // a respin with no ball: every free cell keeps the potion drawn there
        DrawOnly(POTION, 1);
        WaitForResult(host);
        for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
        {
            for (int j = 0; j < SlotsGame.instance.RowCount; j++)
            {
                Assert.True(SlotsGame.instance.Reels[i].isStickyPos(j, out _) || SlotsGame.instance.Reels[i].m_curSymbolIds[j] == POTION);
            }
        }
    }

    [Fact]
    public void FullScreenOfBallsPaysTheGrandOnceTheBetUnlocksIt()
    {
        Host host = Enter(GRAND_SEED);
        SlotsGame game = SlotsGame.instance;
        WitchLevelUI ui = SceneSlotGame.instance.m_uiWitchLevel;
        Assert.False(ui.m_bUnlockGrandJackpotFlag);
        for (int i = 0; i < 3; i++)
        {
            host.Click("ButtonBetAdd");
        }
        Assert.Equal(10000, SceneSlotGame.instance.m_nTotalBet);
        Assert.True(ui.m_bUnlockGrandJackpotFlag);

        DrawBalls();
        SpinAndSettle(host);
        Assert.InRange(StuckBalls().Count, 6, 11);
        DrawOnly(BALL, 1);
        WaitForResult(host);
        Assert.Equal(15, StuckBalls().Count);
        Assert.Equal(enumJackpotTYPE.enumJackpotType_WitchGrand, game.gameResult.m_enumJackpotType);
        Assert.True(game.gameResult.m_fJackPotBonusWin >= 10000 * 500);
        host.Wait(4f);
        CollectWins(host);
        host.Wait(4f);
        Assert.NotNull(Host.FindNode("JackpotEnd"));
        host.Click("JackpotEnd/ButtonCollect");
        host.Wait(1f);
        Assert.Null(Host.FindNode("JackpotEnd"));
    }

    [Fact]
    public void TheRespinsEndPaysTheStuckBallsOnce()
    {
        Host host = Enter(GRAND_SEED);
        DrawBalls();
        SpinAndSettle(host);
        // a ball in every cell fills the screen and ends the respins; the balls drawn under the stuck ones pay nothing
        DrawOnly(BALL, 1);
        WaitForResult(host);
        Assert.Equal(15, StuckBalls().Count);
        Assert.Equal(StuckValue(StuckBalls()), SlotsGame.instance.gameResult.m_fNonLineBonusWin, 0);
    }

    [Fact]
    public void FourJackpotsGrowWithEverySpinAndFollowTheBet()
    {
        Host host = Enter(POOL_SEED);
        Assert.Contains("MINI=10,000", host.Screen());
        SpinAndSettle(host);
        // bet 1,000: base 10/20/80/500 x bet, plus 1/1.5/2/2.5 % of the bet a spin
        string strScreen = host.Screen();
        Assert.Contains("GRAND=500,025 | MAJOR=80,020 | MINOR=20,015 | MINI=10,010", strScreen);
        Assert.Equal(10, OldLevelCommonFunc.GetMiniValue(), 3);
        host.Wait(4f);
        host.Click("ButtonBetAdd");
        host.Wait(1f);
        Assert.Contains("GRAND=1,000,025 | MAJOR=160,020 | MINOR=40,015 | MINI=20,010", host.Screen());
    }

    [Fact]
    public void FreeSpinsTurnReelsTwoToFourIntoOneBlock()
    {
        Host host = Enter(FREE_SEED);
        SlotsGame game = SlotsGame.instance;
        SpinAndSettle(host);
        Assert.Equal(3, game.GetResultSymbolCount(game.Deck, SymbolType.Scatter));
        Assert.Equal(6, game.gameResult.NewFreeSpinCount);
        host.Wait(10f);
        host.Click("ButtonStart");
        // in every free spin the bottom cell of the second reel holds the block's head, the other
        // eight cells its body
        for (int nSpin = 0; nSpin < 2; nSpin++)
        {
            WaitForResult(host);
            Assert.True(game.gameResult.InFreeSpin());
            Assert.Equal(SymbolType.Big3_1_1, game.GetSymbol(game.Reels[1].m_curSymbolIds[0]).type);
            for (int nKey = 4; nKey < 12; nKey++)
            {
                Assert.Equal(BIG3_OTHER, game.Reels[nKey / 3].m_curSymbolIds[nKey % 3]);
                Assert.Equal(BIG3_OTHER, game.Deck[nKey]);
            }
        }

        // the block pays as nine of its head's symbol: brooms on reel 1 and a broom block make
        // four of a kind (40 x line bet) on each of the 20 lines
        List<int> listDeck = new List<int> { BROOM, BROOM, BROOM, BIG_BROOM, BIG3_OTHER, BIG3_OTHER, BIG3_OTHER, BIG3_OTHER, BIG3_OTHER,
            BIG3_OTHER, BIG3_OTHER, BIG3_OTHER, PUMPKIN, PUMPKIN, PUMPKIN };
        GameResult result = game.CheckSpinWin(listDeck, new GameResult(), true);
        Assert.Equal(20, result.Wins.Count);
        Assert.Equal(40f * SceneSlotGame.instance.m_nTotalBet, result.SpinWin, 1);
    }

    [Fact]
    public void StuckBallsAreSavedAndBackOnEnteringAgain()
    {
        Host host = Enter(SAVE_SEED);
        DrawBalls();
        SpinAndSettle(host);
        List<string> listBalls = StuckBalls();
        Assert.True(listBalls.Count >= 6);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "WitchData.txt")));

        // the scene goes and comes back, the lobby keeps the respins, the file the balls
        host.EnterTheme("Witch", SAVE_SEED);
        host.Wait(0.1f);
        Assert.True(SlotsGame.instance.gameResult.InReSpin());
        Assert.Equal(listBalls, StuckBalls());
        // a bonus ball comes back with no coins of its own, as it was drawn
        Assert.Contains(listBalls, strBall => strBall.Contains("=-"));
        for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
        {
            foreach (StickySymbol sticky in SlotsGame.instance.Reels[i].m_listStickySymbol)
            {
                Assert.True(SymbolObjectPool.m_mapWitchMagicBallInfo[sticky.m_goSymbol].m_MagicBallData.m_nCoinValue >= 0);
            }
        }
    }
}
