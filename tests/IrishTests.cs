/*
 * Tests the 3X3_Irish level past the new-player tier. Some tests draw many decks with GetDeck or
 * score decks built from symbol names with CheckSpinWin, without turning the reels. Others spin
 * through the host and read the gem jackpot pools, the win splash and the masks from the screen.
 * The bet decides how many gems may land and which gem masks show, and each theme keeps its own
 * pools.
 */
using System.Collections.Generic;
using DalnoTo;
using Player;
using static FreshLevel;

// 3X3_Irish: two-row big symbols, mixed bar/seven lines, the clover, gem jackpots unlocked by bet, pools per theme.
public class IrishTests
{
    const string THEME = "3X3_Irish";

    // A player past the new-player tier on a fresh Irish save: the 95 tier, the first bet (1,000), empty pools.
    static Host Enter(int nSeed)
    {
        return FreshLevel.EnterPastNewPlayer(THEME, nSeed);
    }

    [Fact]
    public void BigSymbolsFillTwoRowsOverANull()
    {
        Host host = Enter(1);
        SlotsGame game = SlotsGame.instance;
        int nNull = game.GetSymbolIdxByType(SymbolType.NullSymbol);
        int nBigs = 0;
        for (int i = 0; i < 300; i++)
        {
            // GetDeck(false) draws a deck without turning the reels, so 300 draws run quickly.
            List<int> deck = game.GetDeck(false);
            for (int k = 0; k < deck.Count; k++)
            {
                if (game.GetSymbol(deck[k]).m_enumSizeType != SymbolSizeType.Big)
                {
                    continue;
                }
                nBigs++;
                // With 3 rows per reel, k % 3 is the row. A Big cell needs a Null below it unless
                // it is on the last row, and a Null above it unless it is on the first row; for k
                // = 4 (reel 1, row 1), both deck[3] and deck[5] must be Null. The row checks keep
                // k - 1 and k + 1 within the same reel.
                int nRow = k % game.RowCount;
                Assert.True(nRow == 2 || deck[k + 1] == nNull);
                Assert.True(nRow == 0 || deck[k - 1] == nNull);
            }
        }
        Assert.True(nBigs > 50);

        host.Click("ButtonSpin");
        host.Wait(4f);
        for (int k = 0; k < game.Deck.Count; k++)
        {
            // After a real spin each reel shows exactly its deck cells: reel k / 3, row k % 3.
            Assert.Equal(game.Deck[k], game.Reels[k / 3].m_curSymbolIds[k % 3]);
        }
    }

    [Fact]
    public void MixedBarsPayTwoAndMixedSevensFiveLineBets()
    {
        Enter(1);
        // Reel by reel: the top row is three mixed sevens (paying 5) and the middle row is three
        // mixed bars (paying 2); each line pays its reward times the bet of 1,000 over 9 lines.
        List<int> deck = Deck("RedSeven", "Bar1", "Null", "BlueSeven", "Bar2", "Null", "RedSeven", "Bar3", "Null");
        GameResult result = SlotsGame.instance.CheckSpinWin(deck, new GameResult(), false);

        Assert.Equal(2, result.Wins.Count);
        Assert.All(result.Wins, item => Assert.True(item.m_bMixedAnyBar));
        Assert.Equal((2 + 5) * 1000 / 9f, result.SpinWin, 1);
    }

    [Fact]
    public void OneCloverPaysOnEveryLineThroughIt()
    {
        Enter(1);
        List<int> deck = Deck("RedSeven", "Bar1", "Null", "Null", "Clover", "Gem", "Bar2", "BlueSeven", "Null");
        GameResult result = SlotsGame.instance.CheckSpinWin(deck, new GameResult(), false);

        // A lone clover in the centre cell counts on the five lines that pass through it, each
        // paying 1 line bet.
        Assert.Equal(5, result.Wins.Count);
        Assert.All(result.Wins, item => Assert.Equal(deck[4], item.m_nSymbolIdx));
        Assert.Equal(5 * 1000 / 9f, result.SpinWin, 1);

        // a row of three clovers pays 20, two lines through two of them 3 each, four lines through one 1 each
        deck = Deck("Null", "Clover", "Null", "Null", "Clover", "Null", "Null", "Clover", "Null");
        result = SlotsGame.instance.CheckSpinWin(deck, new GameResult(), false);
        Assert.Equal(7, result.Wins.Count);
        Assert.Equal((20 + 2 * 3 + 4) * 1000 / 9f, result.SpinWin, 1);
    }

    [Fact]
    public void FiveGemsPayTheirJackpotShownOnTheFiveGemEndSplash()
    {
        Host host = Enter(80);
        double fCoins = OldLevelCommonFunc.getCoin();
        host.Click("ButtonSpin");
        host.Wait(7f);

        GameResult result = SlotsGame.instance.gameResult;
        Assert.Equal(enumJackpotTYPE.enumJackpotType_IrishGem5, result.m_enumJackpotType);
        // The five-gem jackpot pays 5 bets plus the pool, which stood at 0.06 of the bet: 5,000 +
        // 60 = 5,060, as the splash shows.
        Assert.Equal(1000 * 5 + 1000 * 0.06, result.m_fJackPotBonusWin, 3);
        Assert.NotNull(Host.FindNode("JackpotEnd/JackpotType5"));
        Assert.Null(Host.FindNode("JackpotEnd/JackpotType4"));
        Assert.Contains("TextWinCoins=$5,060", host.Screen());

        host.Click("JackpotEnd/ButtonCollect");
        host.Wait(1f);
        Assert.Null(Host.FindNode("JackpotEnd"));
        Assert.Equal(fCoins - 1000 + result.GameWin, OldLevelCommonFunc.getCoin(), 0);
        // Collecting empties the Gem5 pool, while the screen still shows 5,000 for it.
        Assert.Equal(0, OldLevelCommonFunc.GetGem5Value());
        Assert.Contains("Gem5Value=5,000", host.Screen());
    }

    [Fact]
    public void TheBetUnlocksGemTiersAndMasksTheLockedOnes()
    {
        Host host = Enter(1);
        List<int> deck = Deck("Gem", "Gem", "Gem", "Gem", "Gem", "Gem", "Gem", "Gem", "Gem");
        int nGem = deck[0];

        // At the first bet the Gem8 and Gem9 tiers are masked, and checkJackPotElem cuts a deck of
        // nine gems down to 7.
        Assert.NotNull(Host.FindNode("Gem8Mask"));
        Assert.NotNull(Host.FindNode("Gem9Mask"));
        Assert.Null(Host.FindNode("Gem7Mask"));
        List<int> listCapped = new List<int>(deck);
        LevelCommonFunctions.checkJackPotElem(ref listCapped, false);
        Assert.Equal(7, listCapped.FindAll(n => n == nGem).Count);

        host.Click("ButtonBetAdd");
        host.Click("ButtonBetAdd");
        // Two steps up reach a bet of 5,000, which unmasks Gem8 and allows 8 gems; Gem9 stays
        // masked.
        Assert.Equal(5000, SceneSlotGame.instance.m_nTotalBet);
        Assert.Null(Host.FindNode("Gem8Mask"));
        Assert.NotNull(Host.FindNode("Gem9Mask"));
        listCapped = new List<int>(deck);
        LevelCommonFunctions.checkJackPotElem(ref listCapped, false);
        Assert.Equal(8, listCapped.FindAll(n => n == nGem).Count);
    }

    [Fact]
    public void GemPoolsGrowEverySpinAndAreKeptForTheTheme()
    {
        Host host = Enter(3);
        host.Click("ButtonSpin");
        host.Wait(4f);
        // One spin adds 0.1 of the bet to the Gem9 pool: 100 at a bet of 1,000.
        Assert.Equal(1000 * 0.1, OldLevelCommonFunc.GetGem9Value(), 3);
        Assert.Contains("Gem9Value=2,000,100", host.Screen());

        host.EnterTheme("GodOfWealth");
        // Another theme has its own pools, and Irish gets its 100 back when it is entered again.
        Assert.Equal(0, OldLevelCommonFunc.GetGem9Value());
        host.EnterTheme(THEME);
        host.Wait(0.5f);
        Assert.Equal(1000 * 0.1, OldLevelCommonFunc.GetGem9Value(), 3);
        Assert.Contains("Gem9Value=2,000,100", host.Screen());
    }
}
