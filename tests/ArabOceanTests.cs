/*
 * Plays the Arab and Ocean themes through the Player's host. Each test makes a host, sets Lua
 * globals of player and theme data to fixed values and enters a theme with a seed. It then rigs
 * the reels' draws through FreshLevel.Rig or the stacked choices and checks pop-ups, screen lines,
 * coins and the jackpot pools read from the level UI. The pick-game tests go through PlayPickGame
 * and PaidPool, which compare the pools before and after the game. Two tests set free-spin counts
 * in Lua before entering, so the level resumes free spins and starts spins by itself.
 */
using System;
using System.IO;
using System.Linq;
using DalnoTo;
using Player;
using UnityEngine;
using static FreshLevel;

// Arab and Ocean (issue 10), played through the Player's host.
public class ArabOceanTests
{
    // Ocean's symbol ids (Assets/Themes/Ocean/LevelInfo.json)
    const int TEN = 0, J = 1, K = 3, WILD = 9, SCATTER = 12, BONUS = 13;

    static Host NewHost()
    {
        // The saves folder is shared by these tests and is not emptied; instead the Lua line below
        // sets coins, counters and both themes' data to fixed values.
        Host host = new Host(Host.FindProjectRoot(), Path.Combine(Path.GetTempPath(), "ArabOceanTests"));
        BootBehaviour.luaEnv.DoString("DBHandler.m_fCoin = 100000000; DBHandler.m_bRated = false; LevelDataHandler.m_nTotalSpinNum = 0; "
            + "LevelDataHandler.m_mapThemeData.Arab = nil; LevelDataHandler.m_mapThemeData.Ocean = nil; Config.RELEASE_VERSION = true; "
            + "Util.m_nBigWinCount = 0; Util.m_nRatePopBigWinNum = 1000; ShopPop.m_nShowCount = 0; RateUsPop.m_nShowCount = 0");
        return host;
    }

    // Spins until the pop-up shows (up to nSpins spins).
    static void SpinUntil(Host host, string strPopup, int nSpins)
    {
        for (int n = 0; n < nSpins && !Popup(host, strPopup); n++)
        {
            // Each round waits up to 20 s for the game to accept a spin or for the pop-up to show,
            // and the spin button is clicked only when the pop-up has not come.
            Assert.True(WaitFor(host, () => SlotsGame.instance.Spinable() || Popup(host, strPopup), 20));
            if (!Popup(host, strPopup))
            {
                host.Click("ButtonSpin");
                WaitFor(host, () => SlotsGame.instance.Spinable() || Popup(host, strPopup), 20);
            }
        }
        Assert.True(Popup(host, strPopup));
    }

    // The begin splash's start, picks "<strItem>1".. until the tip says "... WON", then the end splash's collect;
    // returns the coins the bonus game paid.
    static double PlayPickGame(Host host, string strItem)
    {
        double fCoins = OldLevelCommonFunc.getCoin();
        host.Click("BonusGameBegin/ButtonStart");
        host.Wait(1f);
        // Text returns null while the tip is hidden, hence the empty string; at most 12 items are
        // picked.
        for (int i = 1; i <= 12 && !(Text(host, "TextTip") ?? "").EndsWith("WON"); i++)
        {
            Assert.True(host.Click(strItem + i));
            host.Wait(0.5f);
        }
        Assert.EndsWith("WON", Text(host, "TextTip"));
        Assert.True(WaitFor(host, () => Popup(host, "BonusGameEnd"), 10));
        host.Click("BonusGameEnd/ButtonCollect");
        host.Wait(3f);
        Assert.False(Popup(host, "BonusGameEnd"));
        // This is the coin difference across the whole game, from the start button to collect.
        return OldLevelCommonFunc.getCoin() - fCoins;
    }

    static double[] OceanPools()
    {
        OceanLevelUI ui = SceneSlotGame.instance.m_uiOceanLevel;
        // The order is mini, minor, major, grand, matching the factors 5, 20, 100, 1000 in the
        // Ocean test.
        return new[] { ui.m_fOceanMiniValue, ui.m_fOceanMinorValue, ui.m_fOceanMajorValue, ui.m_fOceanGrandValue };
    }

    static double[] ArabPools()
    {
        ArabLevelUI ui = SceneSlotGame.instance.m_uiArabLevel;
        // The order is minor, major, grand, matching the factors 2, 5, 50 in the Arab test.
        return new double[] { ui.m_fArabMinorValue, ui.m_fArabMajorValue, ui.m_fArabGrandValue };
    }

    // The pool the bonus game paid is back at 0, the others are as they were; returns its index.
    static int PaidPool(double[] arrBefore, double[] arrAfter)
    {
        // For example, before {10, 20, 30, 40} and after {10, 0, 30, 40} give {1}; two changed
        // pools, or a changed pool not at 0, fail.
        int[] arrReset = Enumerable.Range(0, arrBefore.Length).Where(i => arrAfter[i] != arrBefore[i]).ToArray();
        Assert.Single(arrReset);
        Assert.Equal(0, arrAfter[arrReset[0]]);
        return arrReset[0];
    }

    [Fact]
    public void OceanBonusSymbolsOpenThePickGameThatPaysOnePoolAndKeepsTheOthers()
    {
        Host host = NewHost();
        host.EnterTheme("Ocean", 1);
        // bonus symbols on reels 0-2
        Rig(new[] { BONUS, 1 }, new[] { BONUS, 1 }, new[] { BONUS, 1 }, new[] { K, 1 }, new[] { J, 1 });
        host.Click("ButtonSpin");
        Assert.True(WaitFor(host, () => Popup(host, "BonusGameBegin"), 20));
        double[] arrBefore = OceanPools();

        double fWin = PlayPickGame(host, "PickShell");
        double[] arrAfter = OceanPools();
        int nPool = PaidPool(arrBefore, arrAfter);
        // If pool 1 paid, the win is 1000 × 20 plus what that pool held; precision 0 rounds both
        // sides to whole coins.
        Assert.Equal(1000 * new[] { 5, 20, 100, 1000 }[nPool] + arrBefore[nPool], fWin, 0);

        host.EnterTheme("Ocean", 1);
        // Entering again reads the pools from the saved data, which must equal the values left
        // after the game.
        Assert.Equal(arrAfter, OceanPools());
    }

    [Fact]
    public void OceanWildOnTheMiddleReelFillsTheReel()
    {
        Host host = NewHost();
        host.EnterTheme("Ocean", 1);
        // Reel 2 draws K four times as often as the wild, so up to 10 spins are tried until a wild
        // lands.
        Rig(new[] { TEN, 1 }, new[] { J, 1 }, new[] { K, 4, WILD, 1 }, new[] { J, 1 }, new[] { TEN, 1 });
        bool bWild = false;
        for (int n = 0; n < 10 && !bWild; n++)
        {
            host.Click("ButtonSpin");
            Assert.True(WaitFor(host, () => SlotsGame.instance.Spinable(), 20));
            string strReel = Line(host, "reel 2");
            bWild = strReel.Contains("Wild");
            // Any wild on reel 2 must show as all three rows wild; the reel's line is the failure
            // message.
            Assert.True(strReel == "reel 2: Wild Wild Wild" || !bWild, strReel);
        }
        Assert.True(bWild);
    }

    [Fact]
    public void OceanThreeScattersGiveFifteenFreeSpins()
    {
        Host host = NewHost();
        host.EnterTheme("Ocean", 1);
        // one scatter a reel is kept (the others are redrawn): on reels 0, 1 and 3
        Rig(new[] { SCATTER, 10, TEN, 1 }, new[] { SCATTER, 10, TEN, 1 }, new[] { K, 1 }, new[] { SCATTER, 10, TEN, 1 }, new[] { J, 1 });
        host.Click("ButtonSpin");
        Assert.True(WaitFor(host, () => Popup(host, "FreeSpinsBegin"), 20));
        Assert.Equal(15, OldLevelCommonFunc.getFreeSpinCount());
    }

    [Fact]
    public void OceanFreeSpinWildsMayDoubleOrTripleTheWays()
    {
        Host host = NewHost();
        // a player who left Ocean in the middle of free spins
        BootBehaviour.luaEnv.DoString("local d = LevelDataHandler:themeData('Ocean'); d.m_nFreeSpinCount = 10; d.m_nTotalFreeSpinCount = 15");
        host.EnterTheme("Ocean", 3);
        SlotsGame game = SlotsGame.instance;
        Rig(new[] { TEN, 1 }, new[] { WILD, 1 }, new[] { TEN, 1 }, new[] { J, 1 }, new[] { J, 1 });
        float fMultiple = 1;
        for (int n = 0; n < 10 && fMultiple == 1; n++)
        {
            // The resumed free spins start by themselves, so each round waits for a spin to begin
            // and then to end instead of clicking.
            Assert.True(WaitFor(host, () => game.InSpin, 10f));
            Assert.True(WaitFor(host, () => !game.InSpin, 20f));
            // With three rows to a reel, Deck[3] to Deck[5] are reel 1.
            SymbolType[] arrReel1 = Enumerable.Range(0, 3).Select(j => game.GetSymbol(game.Deck[3 + j]).type).ToArray();
            if (game.GetSymbol(game.Deck[0]).type != SymbolType.Normal)
            {
                continue; // the spin drawn before the rigging
            }
            // For example, Wild2X, Wild, Wild3X give 1 × 2 × 1 × 3 = 6; every other symbol counts
            // as 1.
            fMultiple = arrReel1.Aggregate(1f, (f, t) => f * (t == SymbolType.Wild2X ? 2 : t == SymbolType.Wild3X ? 3 : 1));
            // TEN x3: 3 x 3 x 3 ways, 45 per way at 1/100 of the bet
            Assert.Equal(45 * 27 * SceneSlotGame.instance.m_nTotalBet / 100f * fMultiple, game.gameResult.SpinWin, 1);
        }
        // Ten spins must bring at least one reel 1 with a 2X or 3X wild.
        Assert.NotEqual(1, fMultiple);
    }

    [Fact]
    public void ArabFullGemMeterOpensThePickGameThatPaysByMaxBetAndPool()
    {
        Host host = NewHost();
        host.EnterTheme("Arab", 2);
        // The first entry creates Arab's theme data; the second entry reads the meter value of 499
        // set here.
        BootBehaviour.luaEnv.DoString("LevelDataHandler.m_mapThemeData.Arab.m_nCollectNum = 499");
        host.EnterTheme("Arab", 2);
        SpinUntil(host, "BonusGameBegin", 40);
        double[] arrBefore = ArabPools();

        double fWin = PlayPickGame(host, "PickGem");
        int nPool = PaidPool(arrBefore, ArabPools());
        // This is the same check as Ocean's with 5,000,000 as the base: the major pool, for
        // example, pays 5,000,000 × 5 plus what it held.
        Assert.Equal(5000000 * new[] { 2, 5, 50 }[nPool] + arrBefore[nPool], fWin, 0);
        // The meter starts from 0 again after the game.
        Assert.Equal(0, OldLevelCommonFunc.GetCollectNum());
    }

    [Fact]
    public void ArabGemMeterIsKeptForTheTheme()
    {
        Host host = NewHost();
        host.EnterTheme("Arab", 2);
        for (int n = 0; n < 20 && OldLevelCommonFunc.GetCollectNum() == 0; n++)
        {
            host.Click("ButtonSpin");
            Assert.True(WaitFor(host, () => SlotsGame.instance.Spinable(), 20));
        }
        int nGems = OldLevelCommonFunc.GetCollectNum();
        Assert.InRange(nGems, 1, 499);
        // The meter sprite's size is kept so it can be compared after the round trip through
        // Ocean.
        Vector2 size = SceneSlotGame.instance.m_uiArabLevel.m_SpriteRenderArabGemProgress.size;

        host.EnterTheme("Ocean", 1);
        host.EnterTheme("Arab", 2);
        host.Wait(1f);
        Assert.Equal(nGems, OldLevelCommonFunc.GetCollectNum());
        Assert.Equal(size, SceneSlotGame.instance.m_uiArabLevel.m_SpriteRenderArabGemProgress.size);
    }

    [Fact]
    public void ArabTwelveScattersGiveTenFreeSpins()
    {
        const int ARAB_J = 0, ARAB_SCATTER = 9;
        Host host = NewHost();
        host.EnterTheme("Arab", 4);
        host.Wait(1f);
        // every stacked group draws the scatter on reels 0-2 (12 cells) and J on reels 3-4
        SlotsGame game = SlotsGame.instance;
        // Every public field of SlotsGame whose name starts with m_listGroup gets only the scatter
        // and J, so no group draws another symbol.
        foreach (System.Reflection.FieldInfo field in typeof(SlotsGame).GetFields().Where(f => f.Name.StartsWith("m_listGroup")))
        {
            field.SetValue(game, new System.Collections.Generic.List<int> { ARAB_SCATTER, ARAB_J });
        }
        for (int i = 0; i < game.Reels.Count; i++)
        {
            game.m_stackedChoice[i] = new SlotsStackedChoice();
            // Reels 0 to 2 stack the scatter and reels 3 and 4 the J; with four rows that makes 12
            // scatter cells.
            game.m_stackedChoice[i].Add(i < 3 ? ARAB_SCATTER : ARAB_J, 1);
            game.m_stackedChoice[i].initSymbolGroups("Arab");
        }
        host.Click("ButtonSpin");
        Assert.True(WaitFor(host, () => Popup(host, "FreeSpinsBegin"), 20));
        Assert.Equal(12, game.Deck.Count(id => id == ARAB_SCATTER));
        Assert.Equal(10, OldLevelCommonFunc.getFreeSpinCount());
    }

    [Fact]
    public void ArabFreeSpinsPlayWithTheMiddleReelWild()
    {
        Host host = NewHost();
        // a player who left Arab in the middle of free spins
        BootBehaviour.luaEnv.DoString("local d = LevelDataHandler:themeData('Arab'); d.m_nFreeSpinCount = 3; d.m_nTotalFreeSpinCount = 10");
        host.EnterTheme("Arab", 5);
        SlotsGame game = SlotsGame.instance;
        Assert.True(WaitFor(host, () => game.InSpin, 10f));
        Assert.True(WaitFor(host, () => !game.InSpin, 10f));
        int nWild = game.GetSymbolIdxByType(SymbolType.Wild);
        for (int j = 0; j < game.RowCount; j++)
        {
            // RowCount * 2 + j is row j of reel 2, which is indices 8 to 11 with four rows.
            Assert.Equal(nWild, game.Deck[game.RowCount * 2 + j]);
        }
        Assert.Equal("reel 2: Wild Wild Wild Wild", Line(host, "reel 2:"));
    }
}
