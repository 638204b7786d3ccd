using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DalnoTo;
using Player;

// Farm, India, Pharaoh, Zeus, LittleAnimals and WildAfrica: the features of their own on SlotsGame's
// shared path (free spins by the table itself are GodOfWealthTests'). Symbol ids are those of
// Assets/Themes/<theme>/LevelInfo.json.
public class SharedPathLevelsTests
{
    static Host Enter(string strTheme, int nSeed, int nFreeSpinsLeft = 0)
    {
        Host host = new Host(Host.FindProjectRoot(), Path.Combine(Path.GetTempPath(), "SharedPathLevelsTests"));
        // a new player on a theme never played (the 140 tier), or one who left in the middle of free spins
        BootBehaviour.luaEnv.DoString("LevelDataHandler.m_nTotalSpinNum = 0; LevelDataHandler.m_mapThemeData['" + strTheme + "'] = nil; "
            + "local d = LevelDataHandler:themeData('" + strTheme + "'); d.m_nFreeSpinCount = " + nFreeSpinsLeft
            + "; d.m_nTotalFreeSpinCount = " + (nFreeSpinsLeft > 0 ? 10 : 0));
        host.EnterTheme(strTheme, nSeed);
        host.Wait(0.1f);
        return host;
    }

    static List<int> Cells(int nCount, int nSymbol)
    {
        return Enumerable.Repeat(nSymbol, nCount).ToList();
    }

    static void SetRange(List<int> deck, int nFirst, int nCount, int nSymbol)
    {
        for (int i = nFirst; i < nFirst + nCount; i++)
        {
            deck[i] = nSymbol;
        }
    }

    static void WaitFor(Host host, Func<bool> condition)
    {
        for (int i = 0; i < 1000 && !condition(); i++)
        {
            host.Wait(Host.FrameTime);
        }
    }

    /// <summary>Free spins resumed from the lobby play by themselves.</summary>
    static void PlayFreeSpin(Host host, SlotsGame game)
    {
        WaitFor(host, () => game.InSpin);
        WaitFor(host, () => !game.InSpin);
    }

    static int Bet()
    {
        return SceneSlotGame.instance.m_nTotalBet;
    }

    const int FARM_FARMER = 0, FARM_K = 6, FARM_J = 8, FARM_WILD = 9;

    [Fact]
    public void FarmWildsInFreeSpinsStickUntilTheSessionEnds()
    {
        Host host = Enter("Farm", 54, 3);
        SlotsGame game = SlotsGame.instance;
        PlayFreeSpin(host, game);
        // the Wild3X drawn on reel 3 row 1 becomes an overlay; the cell under it turns into one of symbols 0-3
        StickySymbol sticky = Assert.Single(game.Reels[3].m_listStickySymbol);
        Assert.Equal(SymbolType.Wild3X, sticky.m_symbolType);
        Assert.Equal(1, sticky.m_nReelPos);
        Assert.True(sticky.m_goSymbol.activeInHierarchy);
        Assert.Same(game.m_goStickySymbolsDir.transform, sticky.m_goSymbol.transform.parent);
        Assert.InRange(game.Deck[3 * 3 + 1], 0, 3);

        // lines through it pay as through a Wild3X: Farmers on reels 0-2 make four of a kind, times 3
        List<int> deck = Cells(15, FARM_FARMER);
        SetRange(deck, 9, 3, FARM_J);
        SetRange(deck, 12, 3, FARM_K);
        GameResult result = game.CheckSpinWin(deck, new GameResult(), true);
        WinItem win = result.Wins.First(w => w.m_nHits == 4);
        Assert.Equal(game.GetSymbol(FARM_FARMER).m_fRewards[3] * Bet() / game.Lines.Count * 3, win.m_fWinGold, 2);

        PlayFreeSpin(host, game);
        PlayFreeSpin(host, game);
        WaitFor(host, () => Host.FindNode("FreeSpinsEnd") != null);
        Assert.Contains(sticky, game.Reels[3].m_listStickySymbol);
        Assert.True(sticky.m_goSymbol.activeInHierarchy);
        Assert.Contains("FreeSpinsEnd", host.Screen());

        // the spin after the session clears them
        host.Click("FreeSpinsEnd/ButtonCollect");
        host.Wait(1f);
        host.Click("ButtonSpin");
        Assert.All(game.Reels, reel => Assert.Empty(reel.m_listStickySymbol));
        Assert.False(sticky.m_goSymbol.activeInHierarchy);
    }

    static int[] CountFarmWilds(SlotsGame game, int nDecks)
    {
        int[] arrWilds = new int[game.Reels.Count];
        for (int n = 0; n < nDecks; n++)
        {
            List<int> deck = game.GetDeck(false);
            for (int k = 0; k < deck.Count; k++)
            {
                arrWilds[k / game.RowCount] += game.GetSymbol(deck[k]).IsWild() ? 1 : 0;
            }
        }
        return arrWilds;
    }

    [Fact]
    public void FarmKeepsMostNewWildsOffReelsZeroAndOneAndAllOffStickyReels()
    {
        Enter("Farm", 1);
        SlotsGame game = SlotsGame.instance;
        for (int i = 0; i < game.Reels.Count; i++)
        {
            game.choice[i] = new SlotsRandomChoice();
            game.choice[i].Add(FARM_WILD, 9);
            game.choice[i].Add(FARM_FARMER, 1);
        }
        // of 90 cells a reel, 90% drawn wild: reel 0 keeps about 9% of them, reel 1 about 39%
        int[] arrWilds = CountFarmWilds(game, 30);
        Assert.True(arrWilds[0] < 20 && arrWilds[1] > 15 && arrWilds[1] < 60 && arrWilds[2] > 70, string.Join(",", arrWilds));

        List<int> deck = Cells(15, FARM_FARMER);
        deck[9] = FARM_WILD;
        FarmFunc.CheckStickyWildFarm(ref deck, true);
        arrWilds = CountFarmWilds(game, 30);
        Assert.Equal(0, arrWilds[3]);
        Assert.True(arrWilds[2] > 70 && arrWilds[4] > 70, string.Join(",", arrWilds));
    }

    const int INDIA_WILD_DOUBLE = 1, INDIA_ELEPHANT_DOUBLE = 3, INDIA_Q_DOUBLE = 9, INDIA_TIGER = 11;

    [Fact]
    public void IndiaFreeSpinsDrawDoublesThatCountTwoInARun()
    {
        Host host = Enter("India", 1, 5);
        SlotsGame game = SlotsGame.instance;
        WaitFor(host, () => game.InSpin);
        // WildDouble, Scatter and the NormalDouble twins only
        Assert.All(game.Deck, nSymbol => Assert.InRange(nSymbol, INDIA_WILD_DOUBLE, INDIA_Q_DOUBLE));

        // three reels of Elephant doubles are a run of six on each of the 20 lines
        List<int> deck = Cells(15, INDIA_TIGER);
        SetRange(deck, 0, 9, INDIA_ELEPHANT_DOUBLE);
        GameResult result = game.CheckSpinWin(deck, new GameResult(), true);
        Assert.Equal(20, result.Wins.Count);
        Assert.All(result.Wins, w => Assert.Equal(6, w.m_nHits));
        Assert.Equal(game.GetSymbol(INDIA_ELEPHANT_DOUBLE).m_fRewards[5] * Bet(), result.SpinWin, 1);
    }

    const int PHARAOH_JACKPOT = 11;

    [Fact]
    public void PharaohBetUnlocksMiniMajorMegaAndTheSplashNamesIt()
    {
        Host host = Enter("Pharaoh", 1);
        SlotsGame game = SlotsGame.instance;
        for (int i = 0; i < game.Reels.Count; i++)
        {
            game.choice[i] = new SlotsRandomChoice();
            game.choice[i].Add(PHARAOH_JACKPOT, 1);
        }
        string[] arrJackpots = { "JackpotMini=MINI", "JackpotMajor=MAJOR", "JackpotMega=MEGA" };
        for (int k = 0; k < 3; k++)
        {
            // bets 1,000, 5,000 and 20,000 pass 600, 3,000 and 18,000: k+1 jackpots unlocked, k+3 symbols kept
            host.Click("ButtonSpin");
            Assert.Equal(k + 3, game.GetResultSymbolCount(game.Deck, SymbolType.JackpotSymbols));
            WaitFor(host, () => Host.FindNode("JackpotEnd") != null);
            string strScreen = host.Screen();
            Assert.Contains("popups: JackpotEnd", strScreen);
            Assert.Contains(arrJackpots[k], strScreen);
            Assert.DoesNotContain(arrJackpots[(k + 1) % 3], strScreen);
            host.Click("JackpotEnd/ButtonCollect");
            host.Wait(1f);
            host.Click("ButtonBetAdd");
            host.Click("ButtonBetAdd");
        }
    }

    const int ZEUS_J = 7, ZEUS_1 = 8;

    [Fact]
    public void ZeusFourHighWildsFromReelZeroCountAsScatters()
    {
        Host host = Enter("Zeus", 87);
        SlotsGame game = SlotsGame.instance;
        host.Click("ButtonSpin");
        WaitFor(host, () => Host.FindNode("FreeSpinsBegin") != null);
        // the Zeus_1 drawn on top of reels 0 and 1 fills each down to Zeus_4; two give 10 free spins
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(new[] { ZEUS_1, ZEUS_1 + 1, ZEUS_1 + 2, ZEUS_1 + 3 }, game.Reels[i].m_curSymbolIds.Take(4));
        }
        Assert.Equal(10, game.gameResult.FreeSpinTotalCount);
        Assert.Contains("popups: FreeSpinsBegin", host.Screen());

        int[] arrFreeSpins = { 0, 0, 10, 30, 60, 100, 150 };
        for (int n = 0; n <= 6; n++)
        {
            List<int> deck = Cells(24, ZEUS_J);
            for (int i = 0; i < n; i++)
            {
                deck[4 * i] = ZEUS_1;
            }
            Assert.Equal(arrFreeSpins[n], game.CheckSpinWin(deck, new GameResult(), true).NewFreeSpinCount);
        }
        // from reel 0 only
        List<int> deckFromReel1 = Cells(24, ZEUS_J);
        SetRange(deckFromReel1, 4, 1, ZEUS_1);
        SetRange(deckFromReel1, 8, 1, ZEUS_1);
        Assert.Equal(0, game.CheckSpinWin(deckFromReel1, new GameResult(), true).NewFreeSpinCount);
    }

    [Fact]
    public void ZeusFreeSpinsCollectWhatTheirEndSplashShows()
    {
        Host host = Enter("Zeus", 87);
        host.Click("ButtonSpin");
        Assert.True(FreshLevel.WaitFor(host, () => Host.FindNode("FreeSpinsBegin") != null, 20));
        host.Click("FreeSpinsBegin/ButtonStart");
        // line wins of a bet over 30 lines leave fractions of a coin
        Assert.True(FreshLevel.WaitFor(host, () => Host.FindNode("FreeSpinsEnd") != null, 300));
        double fShown = double.Parse(FreshLevel.Text(host, "TextWinCoins"), NumberStyles.Number, CultureInfo.InvariantCulture);
        double fCoins = OldLevelCommonFunc.getCoin();
        host.Click("FreeSpinsEnd/ButtonCollect");
        Assert.Equal(fCoins + fShown, OldLevelCommonFunc.getCoin());
    }

    const int LA_PANDA = 0, LA_A = 5, LA_K = 6, LA_Q = 7, LA_J = 8, LA_WILD = 9, LA_SCATTER = 10;

    [Fact]
    public void LittleAnimalsPayWaysAndCountScattersOnAnyCell()
    {
        Enter("LittleAnimals", 1);
        SlotsGame game = SlotsGame.instance;
        // reel by reel, row 0 first: Panda 2 x 2 x 1 ways over three reels; K one way through the wilds
        List<int> deck = new List<int> { LA_PANDA, LA_PANDA, LA_K, LA_PANDA, LA_WILD, LA_Q, LA_WILD, LA_A, LA_J };
        deck.AddRange(Cells(6, LA_SCATTER));
        GameResult result = game.CheckSpinWin(deck, new GameResult(), true);
        Assert.Equal(2, result.m_NoPayLineWinItems.Count);
        Assert.Equal(4, result.m_NoPayLineWinItems[LA_PANDA].nWays);
        float fExpected = (game.GetSymbol(LA_PANDA).m_fRewards[2] * 4 + game.GetSymbol(LA_K).m_fRewards[2]) * Bet() / 100f;
        Assert.Equal(fExpected, result.SpinWin, 1);
        // 6 scatters give 10 free spins, 10 and more 30
        Assert.Equal(10, result.NewFreeSpinCount);
        SetRange(deck, 0, 6, LA_SCATTER);
        Assert.Equal(30, game.CheckSpinWin(deck, new GameResult(), true).NewFreeSpinCount);
    }

    const int WA_GONGNIU = 0, WA_A = 5, WA_TEN = 9, WA_WILD2X = 11, WA_WILD3X = 12, WA_SCATTER = 13;

    [Fact]
    public void WildAfricaPaysSixReelWaysTimesTheWildMultipliersAndScattersGive10To250()
    {
        Enter("WildAfrica", 1);
        SlotsGame game = SlotsGame.instance;
        // gongniu 4 x 2 x 1 ways over reels 0-2, through one Wild2X and one Wild3X
        List<int> deck = Cells(24, WA_SCATTER);
        SetRange(deck, 0, 4, WA_GONGNIU);
        deck[4] = WA_GONGNIU;
        deck[5] = WA_WILD2X;
        SetRange(deck, 6, 2, WA_TEN);
        deck[8] = WA_WILD3X;
        SetRange(deck, 9, 3, WA_A);
        GameResult result = game.CheckSpinWin(deck, new GameResult(), true);
        Assert.Equal(8, Assert.Single(result.m_NoPayLineWinItems).Value.nWays);
        Assert.Equal(game.GetSymbol(WA_GONGNIU).m_fRewards[2] * 8 * Bet() / 100f * 2 * 3, result.SpinWin, 1);
        Assert.Equal(20, result.NewFreeSpinCount);

        int[,] arrFreeSpins = { { 9, 0 }, { 10, 10 }, { 18, 50 }, { 19, 100 }, { 20, 250 } };
        for (int k = 0; k < arrFreeSpins.GetLength(0); k++)
        {
            List<int> deckScatters = Cells(24, WA_TEN);
            SetRange(deckScatters, 0, arrFreeSpins[k, 0], WA_SCATTER);
            Assert.Equal(arrFreeSpins[k, 1], game.CheckSpinWin(deckScatters, new GameResult(), true).NewFreeSpinCount);
        }
    }

    [Fact]
    public void WildAfricaReelsStackTheirGroupsSymbol()
    {
        Enter("WildAfrica", 1);
        SlotsGame game = SlotsGame.instance;
        // one symbol on all 4 rows: about 1 reel in 800 drawn cell by cell, 1 in 20 with the groups
        int nStacks = 0;
        for (int n = 0; n < 50; n++)
        {
            List<int> deck = game.GetDeck(false);
            for (int i = 0; i < game.Reels.Count; i++)
            {
                nStacks += deck.GetRange(4 * i, 4).Distinct().Count() == 1 ? 1 : 0;
            }
        }
        Assert.True(nStacks >= 6, nStacks.ToString());
    }

    [Fact]
    public void WildAfricaDampsHugeGongniuWinsOnReelsThreeToFive()
    {
        Enter("WildAfrica", 1);
        SlotsGame game = SlotsGame.instance;
        // reels weighted 1000 to 1 for gongniu, grouped as the level groups them
        for (int i = 0; i < game.Reels.Count; i++)
        {
            game.m_stackedChoice[i] = new SlotsStackedChoice();
            for (int nSymbol = 0; nSymbol < game.Symbols.Count; nSymbol++)
            {
                game.m_stackedChoice[i].Add(nSymbol, nSymbol == WA_GONGNIU ? 1000 : 1);
            }
            game.m_stackedChoice[i].initSymbolGroups("WildAfrica");
        }
        // six reels of gongniu: 30-50% of those on reels 3-5 are drawn again
        int nFront = 0, nBack = 0;
        for (int n = 0; n < 20; n++)
        {
            List<int> deck = game.GetDeck(false);
            nFront += deck.Take(12).Count(nSymbol => nSymbol == WA_GONGNIU);
            nBack += deck.Skip(12).Count(nSymbol => nSymbol == WA_GONGNIU);
        }
        Assert.True(nBack < nFront * 0.8f, nFront + " " + nBack);
    }
}
