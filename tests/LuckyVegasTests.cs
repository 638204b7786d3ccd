using System.Collections.Generic;
using System.IO;
using DalnoTo;
using Player;
using static FreshLevel;

// LuckyVegas (issue 14): AnyBar/Any7 lines, a jackpot per symbol, pools saved in its data file, free spins.
public class LuckyVegasTests
{
    // ids in Themes/LuckyVegas/LevelInfo: 0-2 the sevens (Any7), 3-5 the bars (AnyBar), 9 Melon, 10 Wild, 11 Scatter
    const int CHERRY = 7, LEMON = 8, MELON = 9;
    const int WILD = 10;
    const int SCATTER = 11;

    static Host Enter(string strSaves)
    {
        string strDir = Path.Combine(Path.GetTempPath(), strSaves);
        if (Directory.Exists(strDir))
        {
            Directory.Delete(strDir, true);
        }
        Host host = new Host(Host.FindProjectRoot(), strDir);
        BootBehaviour.luaEnv.DoString("LevelDataHandler.m_mapThemeData['LuckyVegas'] = nil");
        host.EnterTheme("LuckyVegas", 5);
        return host;
    }

    // every row of reel i shows ids[i]; a scatter reel keeps a little Melon for the second and third rows
    static void SetReels(params int[] ids)
    {
        SlotsGame game = SlotsGame.instance;
        for (int i = 0; i < ids.Length; i++)
        {
            game.choice[i] = new SlotsRandomChoice();
            game.choice[i].Add(ids[i], 1000);
            if (ids[i] == SCATTER)
            {
                game.choice[i].Add(MELON, 1);
            }
        }
    }

    static void Spin(Host host)
    {
        host.Click("ButtonSpin");
        host.Wait(5);
    }

    // collects the win splashes until the jackpot end splash shows
    static void CollectUntilJackpotEnd(Host host)
    {
        for (int i = 0; i < 8 && !host.Screen().Contains("JackpotEnd"); i++)
        {
            foreach (string strSplash in new[] { "FiveOfKind", "BigWin", "BigWin", "EpicWin", "EpicWin" })
            {
                host.Click(strSplash + "/ButtonCollect");
            }
            host.Wait(3);
        }
    }

    [Fact]
    public void MixedSevensAndMixedBarsPayTheAnyRewards()
    {
        Host host = Enter("LuckyVegasTestsAny");
        int nBet = SceneSlotGame.instance.m_nTotalBet;
        SetReels(0, 1, 2, MELON, MELON);
        Spin(host);
        GameResult result = SlotsGame.instance.gameResult;
        Assert.Equal(20, result.Wins.Count);
        Assert.All(result.Wins, w => Assert.Equal(30f * nBet / 20, w.m_fWinGold));

        host.Click("MegaWin/ButtonCollect");
        host.Click("MegaWin/ButtonCollect");
        host.Wait(3);
        SetReels(3, 4, 5, MELON, MELON);
        Spin(host);
        Assert.Equal(20, result.Wins.Count);
        Assert.All(result.Wins, w => Assert.Equal(12f * nBet / 20, w.m_fWinGold));
    }

    [Fact]
    public void FiveMelonsWithNoWildWinTheBetTimesOnePlusThePool()
    {
        Host host = Enter("LuckyVegasTestsJackpot");
        int nBet = SceneSlotGame.instance.m_nTotalBet;
        Spin(host);
        double fPool = LuckyVegasFunc.m_luckyVegasData.fJackPotValues[MELON];
        Assert.True(fPool > 0);

        SetReels(MELON, MELON, MELON, MELON, MELON);
        host.Click("ButtonSpin");
        host.Wait(5);
        GameResult result = SlotsGame.instance.gameResult;
        // each of the 20 lines pays the bet and the pool, grown by the spin and by the line wins so far (90 x line bet each)
        double fWin = 0;
        for (int nLine = 1; nLine <= 20; nLine++)
        {
            fWin += nBet * 1 + fPool + nBet * LuckyVegasLevelUI.SPIN_COEF + nLine * 90.0 * nBet / 20 * LuckyVegasLevelUI.SPIN_COEF;
        }
        Assert.Equal(fWin, result.m_fJackPotBonusWin, 2);
        Assert.Equal((enumJackpotTYPE)(11 + MELON), result.m_enumJackpotType);

        CollectUntilJackpotEnd(host);
        Assert.Contains("JackpotEnd", host.Screen());
        Assert.Equal(0, LuckyVegasFunc.m_luckyVegasData.fJackPotValues[MELON]);
    }

    [Fact]
    public void EveryJackpotLineOfASpinPaysAndShowsOnTheEndSplash()
    {
        Host host = Enter("LuckyVegasTestsJackpots");
        int nBet = SceneSlotGame.instance.m_nTotalBet;
        SlotsGame game = SlotsGame.instance;
        host.Click("ButtonSpin");
        // the reels stop on a row of cherries, one of lemons and one of melons: three jackpot lines
        int[] arrRows = { CHERRY, LEMON, MELON };
        for (int i = 0; i < 5; i++)
        {
            game.Deck.RemoveRange(3 * i, 3);
            game.Deck.InsertRange(3 * i, arrRows);
            game.Reels[i].ApplyResult(arrRows);
        }
        WaitForResult(host);
        double fWin = 0;
        foreach (int nId in arrRows)
        {
            fWin += nBet * LuckyVegasLevelUI.MULTI_VALUES[nId] + LuckyVegasFunc.m_luckyVegasData.fJackPotValues[nId];
        }
        Assert.Equal(fWin, game.gameResult.m_fJackPotBonusWin, 3);
        CollectUntilJackpotEnd(host);
        Assert.Contains("JackpotCherry=CHERRY JACKPOT | JackpotLemon=LEMON JACKPOT | JackpotMelon=MELON JACKPOT", host.Screen());
    }

    [Fact]
    public void AFreeSpinLineOfWildsAloneIsNoJackpot()
    {
        Enter("LuckyVegasTestsWilds");
        List<int> deck = new List<int>(new int[15]).ConvertAll(n => WILD);
        GameResult result = new GameResult { FreeSpinTotalCount = 7, FreeSpinCount = 1 };
        Assert.False(SceneSlotGame.instance.m_uiLuckyVegasLevel.CheckJackPotLine(0, WILD, ref deck, ref result, true));
        Assert.Equal(0, result.m_fJackPotBonusWin);
    }

    [Fact]
    public void PoolsGrowEverySpinAndAreReadBackFromTheDataFile()
    {
        Host host = Enter("LuckyVegasTestsPools");
        int nBet = SceneSlotGame.instance.m_nTotalBet;
        double[] arrBefore = (double[])LuckyVegasFunc.m_luckyVegasData.fJackPotValues.Clone();
        // no line pays: only the spin itself grows the pools
        SetReels(MELON, SCATTER, 0, 3, 6);
        Spin(host);
        double[] arrAfter = (double[])LuckyVegasFunc.m_luckyVegasData.fJackPotValues.Clone();
        for (int i = 0; i < 10; i++)
        {
            Assert.Equal(arrBefore[i] + nBet * LuckyVegasLevelUI.SPIN_COEF, arrAfter[i], 6);
        }

        // a new process: leaving saves the pools, then nothing but the data file holds them
        host = new Host(Host.FindProjectRoot(), Path.Combine(Path.GetTempPath(), "LuckyVegasTestsPools"));
        LuckyVegasFunc.m_luckyVegasData = new LuckyVegasData();
        host.EnterTheme("LuckyVegas", 5);
        Assert.Equal(arrAfter, LuckyVegasFunc.m_luckyVegasData.fJackPotValues);
        Assert.Contains("JackpotRed7=" + (30.0 * nBet + arrAfter[0]).ToString("N0"), host.Screen());
    }

    [Fact]
    public void ThreeScattersGiveSevenFreeSpinsWithTheLastReelWildAndTwoGiveFiveMore()
    {
        Host host = Enter("LuckyVegasTestsFree");
        SetReels(SCATTER, SCATTER, SCATTER, MELON, 0);
        // the scatters make the last reels run longer
        host.Click("ButtonSpin");
        host.Wait(8);
        Assert.Equal(7, SlotsGame.instance.gameResult.NewFreeSpinCount);
        host.Wait(5);
        Assert.True(host.Click("FreeSpinsBegin/ButtonStart"));
        SetReels(SCATTER, SCATTER, MELON, 0, 0);
        host.Wait(8);
        SlotsGame game = SlotsGame.instance;
        Assert.Equal(1, game.gameResult.FreeSpinCount);
        Assert.Equal(7 + 5, game.gameResult.FreeSpinTotalCount);
        for (int row = 0; row < 3; row++)
        {
            Assert.Equal(WILD, game.Deck[3 * 4 + row]);
            Assert.Equal(WILD, game.Reels[4].m_curSymbolIds[row]);
        }
    }
}
