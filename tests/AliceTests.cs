/*
 * Plays the Alice theme through the Player's host. Each test enters a fresh level with a seed and
 * rigs what each reel draws through FreshLevel.Only. It then clicks buttons, advances game time
 * and checks the screen print, AliceFunc.m_AliceData and the state of SlotsGame.instance. The
 * free-spin tests first run TriggerAndPick, which sets m_AliceData.nFreeSpinType from the pick.
 * All tests share these static instances, so Enter replaces m_AliceData before each level loads.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DalnoTo;
using Player;
using UnityEngine;
using static FreshLevel;

public class AliceTests
{
    // symbol ids of Assets/Themes/Alice/LevelInfo.json
    const int TEN = 0, J = 1, Q = 2, SCATTER = 10, CAT = 11, ALICE1 = 12;

    /// <summary>
    /// This is the folder FreshLevel.Enter builds from the theme name plus "Tests", so the restart
    /// test reads the saves the earlier host wrote there.
    /// </summary>
    static readonly string s_strSaves = Path.Combine(Path.GetTempPath(), "AliceTests");

    static Host Enter(int nSeed, int nSimulationCount = 0)
    {
        // The lambda runs after the saves are deleted and before the level loads, so a pick or
        // sticky keys left by an earlier test do not carry over.
        return FreshLevel.Enter("Alice", nSeed, nSimulationCount, () => AliceFunc.m_AliceData = new AliceData());
    }

    // a scatter on reels 1, 3 and 5 (the other cells Ten, J and Q: no line), then the pick on the middle scatter
    static void TriggerAndPick(Host host)
    {
        // The weights are 100 against 1 for the filler, so the scatter takes almost every cell.
        Only(0, SCATTER, TEN);
        Only(2, SCATTER, J);
        Only(4, SCATTER, Q);
        host.Click("ButtonSpin");
        host.Wait(8f);
        Assert.Contains("TextPickScatter=PICK A SCATTER", host.Screen());
        host.Click("Pick1");
        host.Wait(2.5f);
        Assert.Contains("popups: FreeSpinsBegin", host.Screen());
    }

    static bool IsCatReel(int nReel)
    {
        // The deck lists cells reel by reel, five to a reel here, so reel 2 is indices 10 to 14;
        // the result is true only when every one of them is the cat.
        return SlotsGame.instance.Deck.GetRange(5 * nReel, 5).All(n => n == CAT);
    }

    static void WaitFor(Host host, System.Func<bool> done)
    {
        // This polls at most 40 times at 0.5 s, which is 20 s of game time; a timeout returns
        // quietly and leaves the failure to the caller's asserts.
        for (int i = 0; i < 40 && !done(); i++)
        {
            host.Wait(0.5f);
        }
    }

    // waits for the end of free spin n (its win check done)
    static void WaitFreeSpin(Host host, int n)
    {
        WaitFor(host, () => SlotsGame.instance.gameResult.FreeSpinCount >= n && !SlotsGame.instance.InSpin);
        host.Wait(1.5f);
    }

    [Fact]
    public void TheCatTurnsWholeReelsWild()
    {
        Host host = Enter(68);
        host.Click("ButtonSpin");
        host.Wait(8f);
        int nCatReels = Enumerable.Range(0, 5).Count(IsCatReel);
        Assert.InRange(nCatReels, 1, 4);
        // Index i divided by 5 gives the cell's reel (cell 12 is on reel 2), so a cat on any reel
        // that is not all cats fails the test.
        Assert.DoesNotContain(CAT, SlotsGame.instance.Deck.Where((n, i) => !IsCatReel(i / 5)));
    }

    [Fact]
    public void APickOnAScatterCanTripleTheFreeSpinWins()
    {
        Host host = Enter(2);
        TriggerAndPick(host);
        Assert.Equal(0, AliceFunc.m_AliceData.nFreeSpinType);
        Assert.Equal(9, SlotsGame.instance.gameResult.FreeSpinTotalCount);
        // 3 Tens on every line
        Only(0, TEN);
        Only(1, TEN);
        Only(2, TEN);
        Only(3, J);
        Only(4, Q);
        host.Click("ButtonStart");
        WaitFreeSpin(host, 1);
        GameResult result = SlotsGame.instance.gameResult;
        Assert.Equal(30, result.Wins.Count);
        // Precision 0 compares after rounding to whole numbers; 30 line wins summing to S must
        // give a spin win of 3 S.
        Assert.Equal(3 * result.Wins.Sum(w => w.m_fWinGold), result.SpinWin, 0);
        Assert.Contains("X3Logo=FREE SPIN WINS X3", host.Screen());
    }

    // starts the free spins with Alice standing on reel 2 (no scatter, no line), then a plain reel 2
    static void StartWithAliceOnReelTwo(Host host)
    {
        Only(0, TEN);
        Only(1, ALICE1);
        Only(2, J);
        Only(3, Q);
        Only(4, Q);
        host.Click("ButtonStart");
        // Reel 1 is rigged again only once the first free spin has counted, so Alice can land on
        // that spin alone.
        WaitFor(host, () => SlotsGame.instance.gameResult.FreeSpinCount > 0);
        Only(1, TEN);
    }

    [Fact]
    public void StickyAliceFreeSpinsHoldHerReelWild()
    {
        Host host = Enter(4);
        TriggerAndPick(host);
        Assert.Equal(1, AliceFunc.m_AliceData.nFreeSpinType);
        Assert.Equal(7, SlotsGame.instance.gameResult.FreeSpinTotalCount);
        StartWithAliceOnReelTwo(host);
        WaitFreeSpin(host, 1);
        SlotsReel reel = SlotsGame.instance.Reels[1];
        // Exactly one sticky key is expected, of value 5.
        Assert.Equal(new List<int> { 5 }, AliceFunc.m_AliceData.listStickyAliceKey);
        Assert.Equal(5, reel.m_listStickySymbol.Count);

        // the next spin leaves her reel standing and pays it as wild
        WaitFreeSpin(host, 2);
        Assert.Equal(5, reel.m_listStickySymbol.Count);
        // Five objects under the sticky folder after the second spin show that her reel's symbols
        // were not placed a second time.
        Assert.Equal(5, SlotsGame.instance.m_goStickySymbolsDir.transform.childCount);
        Assert.All(SlotsGame.instance.gameResult.Wins, w => Assert.True(w.m_nHits >= 2));
    }

    [Fact]
    public void CatFreeSpinsBringTheCatOnEverySpin()
    {
        Host host = Enter(1);
        TriggerAndPick(host);
        Assert.Equal(2, AliceFunc.m_AliceData.nFreeSpinType);
        Assert.Equal(5, SlotsGame.instance.gameResult.FreeSpinTotalCount);
        Only(0, TEN);
        Only(2, J);
        Only(4, Q);
        host.Click("ButtonStart");
        for (int n = 1; n <= 2; n++)
        {
            WaitFreeSpin(host, n);
            // Each of the first two free spins needs at least one reel that is all cats.
            Assert.Contains(true, Enumerable.Range(0, 5).Select(IsCatReel));
        }
    }

    [Fact]
    public void TwoScattersInFreeSpinsShowFreeSpinsAgainWithThePick()
    {
        Host host = Enter(13);
        TriggerAndPick(host);
        Assert.Equal(1, AliceFunc.m_AliceData.nFreeSpinType);
        // the scatters of reels 1 and 5 stay in the free spins
        host.Click("ButtonStart");
        WaitFreeSpin(host, 1);
        Assert.Equal(14, SlotsGame.instance.gameResult.FreeSpinTotalCount);
        WaitFor(host, () => host.Screen().Contains("FreeSpinsAgain"));
        string strScreen = host.Screen();
        Assert.Contains("popups: FreeSpinsAgain", strScreen);
        Assert.Contains("AliceFeatureTip=", strScreen);
        Assert.DoesNotContain("CatFeatureTip=", strScreen);
        Assert.Equal(1, AliceFunc.m_AliceData.nFreeSpinType);
    }

    [Fact]
    public void ThePickAndTheStickyReelsComeBackFromTheDataFile()
    {
        Host host = Enter(4);
        TriggerAndPick(host);
        StartWithAliceOnReelTwo(host);
        WaitFreeSpin(host, 1);

        // the game starts again from its saves
        host = new Host(Host.FindProjectRoot(), s_strSaves);
        // The new host starts from the files in the same folder and m_AliceData is emptied, so
        // what the asserts see can only come from the saves.
        AliceFunc.m_AliceData = new AliceData();
        host.EnterTheme("Alice", 4);
        host.Wait(0.1f);
        Assert.Equal(1, AliceFunc.m_AliceData.nFreeSpinType);
        Assert.Equal(new List<int> { 5 }, AliceFunc.m_AliceData.listStickyAliceKey);
        Assert.Equal(5, SlotsGame.instance.Reels[1].m_listStickySymbol.Count);
        Assert.True(SlotsGame.instance.gameResult.InFreeSpin());
    }

    [Fact]
    public void TheLevelDataRunsTheSimulation()
    {
        TextWriter output = System.Console.Out;
        StringWriter log = new StringWriter();
        // The simulation's report goes to Console; the finally puts the old writer back even if
        // Enter throws, so later tests print normally.
        System.Console.SetOut(log);
        try
        {
            Enter(5, 3000);
        }
        finally
        {
            System.Console.SetOut(output);
        }
        string strLine = log.ToString().Split('\n').First(s => s.StartsWith("-----Simulation returnRate-----: "));
        // Splitting "-----Simulation returnRate-----: 0.95" on spaces leaves the number at index
        // 2; the invariant culture reads the point as a decimal.
        float fRate = float.Parse(strLine.Split(' ')[2], System.Globalization.CultureInfo.InvariantCulture);
        Assert.InRange(fRate, 0.2f, 4f);
        Assert.Contains(log.ToString().Split('\n'), s => s.StartsWith("---CatFeatureSpinNum----") && s != "---CatFeatureSpinNum----0");
        // the simulation plays at a bet of 1 and saves nothing
        Assert.Equal(-1, AliceFunc.m_AliceData.nFreeSpinType);
        Assert.Equal(OldLevelCommonFunc.getTotalBetList()[0], SceneSlotGame.instance.m_nTotalBet);
        Assert.True(SlotsGame.instance.Reels.All(r => r.m_listStickySymbol.Count == 0));
    }
}
