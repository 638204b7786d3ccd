/*
 * Drives the GodOfWealth slot level end to end through a Player Host, the way a player would: each
 * test calls NewHost to reset the lobby's Lua state, enters the theme with a seed, clicks buttons,
 * lets simulated time pass with Wait, then checks coins, the deck and the text on screen. DeckLine
 * and LinePay work from SlotsGame's deck on their own, so what the screen shows and what the coins
 * do can be checked against an independent reading. The free-spin tests share StartFreeSpins,
 * which rigs one spin to land three scatters. The quit and re-entry tests depend on every host in
 * this class using the same save folder under the temp path.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DalnoTo;
using Player;
using UnityEngine;
using static FreshLevel;

// The jobs of the slot game, played on GodOfWealth through the Player's host.
public class GodOfWealthTests
{
    const string THEME = "GodOfWealth";
    // the level's symbol ids (Assets/Themes/GodOfWealth/LevelInfo.json)
    const int WILD = 0, SCATTER = 1, GOD = 2, K = 7, Q = 8, J = 9, TEN = 10;

    // The lobby lives for the whole run: 10M coins, no saved data for the theme, a new player's tier, counters at 0.
    static Host NewHost(string strLobby = "")
    {
        // Every test in this class, and the rebooted host in the quit test, uses this same save
        // folder name, so a new Host reads whatever the last one saved.
        Host host = new Host(Host.FindProjectRoot(), Path.Combine(Path.GetTempPath(), "GodOfWealthTests"));
        // strLobby is appended last, so it can override any default set before it; for example
        // "DBHandler.m_fCoin = 500" replaces the 10M coins with 500.
        BootBehaviour.luaEnv.DoString("DBHandler.m_fCoin = 10000000; DBHandler.m_bRated = false; LevelDataHandler.m_mapThemeData.GodOfWealth = nil; "
            + "LevelDataHandler.m_nTotalSpinNum = 0; Config.RELEASE_VERSION = true; Util.m_nBigWinCount = 0; Util.m_nRatePopBigWinNum = 5; "
            + "ShopPop.m_nShowCount = 0; RateUsPop.m_nShowCount = 0; " + strLobby);
        return host;
    }

    static double Lua(string strExpr)
    {
        // Prefixes "return" so DoString yields the expression's value, then converts the first
        // returned value to a double; Lua("RateUsPop.m_nShowCount") reads that counter.
        return Convert.ToDouble(BootBehaviour.luaEnv.DoString("return " + strExpr)[0]);
    }

    static double Coins()
    {
        return OldLevelCommonFunc.getCoin();
    }

    static string DeckLine(int nReel)
    {
        SlotsGame game = SlotsGame.instance;
        string[] arrNames = new string[game.RowCount];
        for (int k = 0; k < game.RowCount; k++)
        {
            // The deck is stored reel by reel, at index RowCount * reel + row; with 3 rows, reel 2
            // row 1 is index 7.
            arrNames[k] = game.GetSymbol(game.Deck[game.RowCount * nReel + k]).prfab.name;
        }
        // Gives text such as "reel 2: Wild Wild Wild", in the same form as the screen line of that
        // reel, so the two can be compared as whole strings.
        return "reel " + nReel + ": " + string.Join(" ", arrNames);
    }

    // What the deck pays by the level's lines and rewards: the run from reel 0 of its symbol, wilds standing in.
    static double LinePay(int nBet)
    {
        SlotsGame game = SlotsGame.instance;
        double fWin = 0;
        foreach (DalnoTo.Line line in game.Lines)
        {
            // Slots[0] is used directly as a deck index because reel 0's cells start at index 0;
            // later reels add RowCount times the reel number.
            int nFirst = game.Deck[line.Slots[0]];
            int nHits = 1;
            // Counts consecutive reels from reel 0 that show the first symbol or a WILD, and stops
            // at the first other symbol; nHits starts at 1, so the reward index below is never
            // negative.
            while (nHits < game.Reels.Count && (game.Deck[game.RowCount * nHits + line.Slots[nHits]] == nFirst
                || game.Deck[game.RowCount * nHits + line.Slots[nHits]] == WILD))
            {
                nHits++;
            }
            // The bet is split evenly over the lines; with three K on 20 lines at bet 1000, each
            // line adds m_fRewards[2] = 20 times 1000/20, which makes 20,000 in total.
            fWin += game.GetSymbol(nFirst).m_fRewards[nHits - 1] * nBet / game.Lines.Count;
        }
        return fWin;
    }

    // A spin with a scatter on reels 0, 2 and 4 and no line win, then the begin splash's start.
    static void StartFreeSpins(Host host)
    {
        // One array per reel, reels 0 to 4 in order.
        SlotsRandomChoice[] arrOld = Rig(new[] { SCATTER, 50, TEN, 1 }, new[] { J, 1 }, new[] { SCATTER, 50, TEN, 1 }, new[] { Q, 1 }, new[] { SCATTER, 50, TEN, 1 });
        host.Click("ButtonSpin");
        // Puts back the choices Rig replaced once the spin has started, so only this spin is
        // rigged and the free spins draw from the level's own choices.
        SlotsGame.instance.choice = arrOld;
        Assert.True(WaitFor(host, () => Line(host, "popups").Contains("FreeSpinsBegin"), 20));
        // Three scatters give 10 free spins.
        Assert.Equal(10, OldLevelCommonFunc.getTotalFreeSpinCount());
        host.Click("FreeSpinsBegin/ButtonStart");
    }

    [Fact]
    public void SpinTakesTheBetDrawsTheDeckAndPaysItsLines()
    {
        Host host = NewHost();
        host.EnterTheme(THEME, 11);
        // the seed wins on its first spin; spins that lose before a win are checked the same way
        double fWin = 0;
        // Spins up to 20 times and stops at the first win; every spin on the way is checked the
        // same way.
        for (int n = 0; n < 20 && fWin == 0; n++)
        {
            Assert.True(WaitFor(host, () => SlotsGame.instance.Spinable(), 5));
            double fCoins = Coins();
            host.Click("ButtonSpin");
            // The bet of 1,000 is taken as soon as the button is clicked, before the reels stop.
            Assert.Equal(fCoins - 1000, Coins());
            Assert.True(SlotsGame.instance.InSpin);

            host.Wait(5f);
            for (int i = 0; i < 5; i++)
            {
                Assert.Equal(DeckLine(i), Line(host, "reel " + i));
            }
            fWin = LinePay(1000);
            // After 5 s the balance must equal the balance before the spin, minus the bet, plus
            // LinePay's own count of the line wins.
            Assert.Equal(fCoins - 1000 + fWin, Coins());
        }
        Assert.True(fWin > 0);
        // N0 with the invariant culture matches the screen's format, for example 20000 becomes
        // "20,000".
        Assert.Equal(fWin.ToString("N0", CultureInfo.InvariantCulture), Text(host, "ValueTotalWin"));
    }

    [Fact]
    public void StopEndsTheSpinEarly()
    {
        Host host = NewHost();
        host.EnterTheme(THEME, 3);
        host.Click("ButtonSpin");
        // A second click while the reels turn asks them to stop.
        host.Click("ButtonSpin");
        // a spin left alone runs about 3 s
        host.Wait(0.6f);
        // After 0.6 s the spin must already be over, and the reels must show the final deck.
        Assert.False(SlotsGame.instance.InSpin);
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(DeckLine(i), Line(host, "reel " + i));
        }
    }

    [Fact]
    public void BetButtonsWrapAndTheBetIsSavedForTheTheme()
    {
        Host host = NewHost();
        host.EnterTheme(THEME, 1);
        Assert.Equal("1,000", Text(host, "ValueTotalBet"));
        host.Click("ButtonBetSub");
        // The bet list wraps: going down from the first bet gives the last one, and going up from
        // the last gives the first again.
        Assert.Equal("5,000,000", Text(host, "ValueTotalBet"));
        host.Click("ButtonBetAdd");
        Assert.Equal("1,000", Text(host, "ValueTotalBet"));
        host.Click("ButtonBetAdd");
        Assert.Equal("2,000", Text(host, "ValueTotalBet"));
        host.Click("ButtonMaxBET");
        Assert.Equal("5,000,000", Text(host, "ValueTotalBet"));
        host.Click("ButtonBetSub");
        // One step down from the maximum bet gives 2,000,000.
        Assert.Equal("2,000,000", Text(host, "ValueTotalBet"));

        host.EnterTheme(THEME, 1);
        // Entering the theme again restores the bet saved for it, and the next spin charges that
        // amount.
        Assert.Equal("2,000,000", Text(host, "ValueTotalBet"));
        double fCoins = Coins();
        host.Click("ButtonSpin");
        Assert.Equal(fCoins - 2000000, Coins());
    }

    [Fact]
    public void AutoSpinFiveEndsAfterFive()
    {
        Host host = NewHost();
        host.EnterTheme(THEME, 1);
        // No line win on these reels, so the coin checks below count only the bets taken.
        Rig(new[] { TEN, 1 }, new[] { J, 1 }, new[] { Q, 1 }, new[] { Q, 1 }, new[] { Q, 1 });
        double fCoins = Coins();

        // a long press on the spin button opens the auto-spin counts
        Assert.True(host.Press("ButtonSpin", 1.2f));
        host.Wait(0.1f);
        // After one spin 1,000 coins are gone and the counter shows the 4 spins left; 30 s more
        // lets those four finish.
        Assert.True(host.Click("Button5"));
        host.Wait(3f);
        Assert.Equal(fCoins - 1000, Coins());
        Assert.Equal("4", Text(host, "ValueAutoSpinNum"));

        host.Wait(30f);
        Assert.Equal(fCoins - 5 * 1000, Coins());
        // When the auto spins run out the counter disappears and the spin button is enabled again.
        Assert.Null(Text(host, "ValueAutoSpinNum"));
        Assert.Equal(enumSpinButtonStatus.SpinButtonStatus_SpinEnable, SpinButton.instance.m_enumSpinStatus);
    }

    [Fact]
    public void PayTableOpensPagesAndCloses()
    {
        Host host = NewHost();
        host.EnterTheme(THEME, 1);
        host.Click("Buttonpaytable");
        Assert.Contains("PayTable", Line(host, "popups"));
        Assert.Contains("GOD OF WEALTH 75/300/1500", Text(host, "Page1"));
        host.Click("ButtonNext");
        Assert.Null(Text(host, "Page1"));
        Assert.Contains("Two WILDs in one row", Text(host, "Page2"));
        host.Click("ButtonPrev");
        Assert.NotNull(Text(host, "Page1"));
        host.Click("ButtonBack");
        Assert.DoesNotContain("PayTable", Line(host, "popups"));

        // A spin right after the pay table closes is charged as usual, so the closed popup does
        // not keep the spin button blocked.
        double fCoins = Coins();
        host.Click("ButtonSpin");
        Assert.Equal(fCoins - 1000, Coins());
    }

    [Fact]
    public void BigWinSplashShowsTheWinAndCollects()
    {
        Host host = NewHost();
        host.EnterTheme(THEME, 1);
        // three K on every line: 20 lines x 20 x bet/20 = 20 bets
        Rig(new[] { K, 1 }, new[] { K, 1 }, new[] { K, 1 }, new[] { Q, 1 }, new[] { J, 1 });
        double fCoins = Coins();
        host.Click("ButtonSpin");
        Assert.True(WaitFor(host, () => Line(host, "popups").Contains("BigWin"), 8));

        // The first Collect leaves the splash open with the full win shown; only the second
        // Collect closes it, and then the balance includes the 20,000.
        host.Click("BigWin/ButtonCollect");
        Assert.Equal("20,000", Text(host, "TextWinCoins"));
        Assert.Contains("BigWin", Line(host, "popups"));
        host.Click("BigWin/ButtonCollect");
        Assert.DoesNotContain("BigWin", Line(host, "popups"));
        Assert.Equal(fCoins - 1000 + 20000, Coins());
        Assert.True(WaitFor(host, () => SlotsGame.instance.Spinable(), 5));
    }

    [Fact]
    public void RateUsPopsUpAfterAWinSplashWhenTheLobbySaysItIsTime()
    {
        // the lobby asks for a rating after every big/mega/epic win
        Host host = NewHost("Util.m_nRatePopBigWinNum = 1");
        host.EnterTheme(THEME, 1);
        // God of Wealth everywhere: five of a kind, then an epic win
        Rig(new[] { GOD, 1 }, new[] { GOD, 1 }, new[] { GOD, 1 }, new[] { GOD, 1 }, new[] { GOD, 1 });
        host.Click("ButtonSpin");
        // The five-of-a-kind splash comes first; collecting it brings up the epic win splash.
        Assert.True(WaitFor(host, () => Line(host, "popups").Contains("FiveOfKind"), 8));
        host.Click("FiveOfKind/ButtonCollect");
        Assert.True(WaitFor(host, () => Line(host, "popups").Contains("EpicWin"), 8));
        host.Click("EpicWin/ButtonCollect");
        // The rating popup has not shown yet after the first Collect; it shows only once the
        // second Collect closes the splash.
        Assert.Equal(0, Lua("RateUsPop.m_nShowCount"));
        host.Click("EpicWin/ButtonCollect");
        Assert.Equal(1, Lua("RateUsPop.m_nShowCount"));
    }

    [Fact]
    public void NoCoinsOpensTheShopAndSpinsNothing()
    {
        // 500 coins is less than the first bet of 1,000.
        Host host = NewHost("DBHandler.m_fCoin = 500");
        host.EnterTheme(THEME, 1);
        host.Click("ButtonSpin");
        host.Wait(1f);
        Assert.Equal(1, Lua("ShopPop.m_nShowCount"));
        Assert.False(SlotsGame.instance.InSpin);
        // The shop opened once, the reels did not turn and the 500 coins were left as they were.
        Assert.Equal("coins: 500", Line(host, "coins"));
    }

    [Fact]
    public void ThreeScattersGiveFreeSpinsThatEndAndCollectTheirWin()
    {
        Host host = NewHost();
        host.EnterTheme(THEME, 5);
        StartFreeSpins(host);
        double fCoins = Coins();
        host.Wait(1f);
        // During free spins reel 4 shows three wilds.
        Assert.Equal("reel 4: Wild Wild Wild", Line(host, "reel 4"));

        Assert.True(WaitFor(host, () => Line(host, "popups").Contains("FreeSpinsEnd"), 120));
        double fSession = OldLevelCommonFunc.getFreeSpinTotalWin();
        Assert.True(fSession > 0);
        Assert.Equal(fSession.ToString("N0", CultureInfo.InvariantCulture), Text(host, "TextWinCoins"));
        // While the end splash is up, the session's win has not been added to the balance yet; the
        // collect adds it.
        Assert.Equal(fCoins, Coins());
        host.Click("FreeSpinsEnd/ButtonCollect");
        host.Wait(3f);
        Assert.Equal(fCoins + fSession, Coins());
        Assert.Equal(0, OldLevelCommonFunc.getTotalFreeSpinCount());
        Assert.Equal(enumSpinButtonStatus.SpinButtonStatus_SpinEnable, SpinButton.instance.m_enumSpinStatus);
    }

    [Fact]
    public void TwoWildsInARowTurnTheCellsBetweenThemWild()
    {
        Host host = NewHost();
        host.EnterTheme(THEME, 1);
        Rig(new[] { J, 1 }, new[] { WILD, 1 }, new[] { TEN, 1 }, new[] { WILD, 1 }, new[] { J, 1 });
        double fCoins = Coins();
        host.Click("ButtonSpin");
        host.Wait(5f);
        // The wilds on reels 1 and 3 turn all of reel 2 wild.
        Assert.Equal("reel 2: Wild Wild Wild", Line(host, "reel 2"));
        // J and four wilds: five of a kind on all 20 lines, 150 x bet/20 each
        Assert.Equal(fCoins - 1000 + 150000, Coins());
    }

    [Fact]
    public void SimulationLogsTheReturnRate()
    {
        Host host = NewHost();
        GameObject goLevel = (GameObject)Engine.LoadAsset("Assets/Themes/GodOfWealth/LevelInfo.prefab", typeof(GameObject));
        // The count is set on the loaded prefab before the theme is entered, so the level built
        // from it runs a 5,000-spin simulation while it loads.
        goLevel.GetComponentInChildren<SlotsGame>().m_SimulationCount = 5000;
        TextWriter writerOld = Console.Out;
        StringWriter writer = new StringWriter();
        // The simulation writes to Console; the output goes to a buffer, and the finally block
        // puts the old writer back even if entering fails.
        Console.SetOut(writer);
        try
        {
            host.EnterTheme(THEME, 1);
        }
        finally
        {
            Console.SetOut(writerOld);
        }
        Match m = Regex.Match(writer.ToString(), "-----Simulation returnRate-----: ([0-9.]+)  SpinNum: 5000");
        Assert.True(m.Success);
        Assert.InRange(double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), 0.5, 2.0);
    }

    [Fact]
    public void EnteringTheThemeAgainResumesItsFreeSpins()
    {
        Host host = NewHost();
        host.EnterTheme(THEME, 5);
        StartFreeSpins(host);
        // Waits until two free spins are done and the reels are still, so the state kept on
        // re-entry is a settled one.
        Assert.True(WaitFor(host, () => SlotsGame.instance.gameResult.FreeSpinCount == 2 && !SlotsGame.instance.InSpin, 20));
        int nTotal = SlotsGame.instance.gameResult.FreeSpinTotalCount;

        host.EnterTheme(THEME, 5);
        Assert.Equal(nTotal, SlotsGame.instance.gameResult.FreeSpinTotalCount);
        Assert.Equal(2, SlotsGame.instance.gameResult.FreeSpinCount);
        Assert.Equal("reel 4: Wild Wild Wild", Line(host, "reel 4"));
        // Shows spins left over the total; with 10 free spins and 2 played it reads "8/10".
        Assert.Equal((nTotal - 2) + "/" + nTotal, Text(host, "ValueFreeSpinNum"));
        // The free spins go on by themselves after the re-entry.
        Assert.True(WaitFor(host, () => SlotsGame.instance.gameResult.FreeSpinCount == 3, 10));
    }

    [Fact]
    public void QuittingDuringFreeSpinsResumesThemAndTheCoinsOnTheNextBoot()
    {
        Host host = NewHost();
        host.EnterTheme(THEME, 5);
        StartFreeSpins(host);
        Assert.True(WaitFor(host, () => SlotsGame.instance.gameResult.FreeSpinCount == 2 && !SlotsGame.instance.InSpin, 20));
        int nTotal = SlotsGame.instance.gameResult.FreeSpinTotalCount;
        double fCoins = Coins(), fSession = OldLevelCommonFunc.getFreeSpinTotalWin();

        // Quitting and building a new Host on the same save folder acts as a reboot; coins, the
        // session win and the free-spin counts must come back from the saves.
        host.Quit();
        host = new Host(Host.FindProjectRoot(), Path.Combine(Path.GetTempPath(), "GodOfWealthTests"));
        host.EnterTheme(THEME, 5);
        Assert.Equal(fCoins, Coins());
        Assert.Equal(fSession, OldLevelCommonFunc.getFreeSpinTotalWin());
        Assert.Equal(nTotal, SlotsGame.instance.gameResult.FreeSpinTotalCount);
        Assert.Equal(2, SlotsGame.instance.gameResult.FreeSpinCount);
    }
}
