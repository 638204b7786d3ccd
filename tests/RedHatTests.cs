/*
 * Each test builds a Host on its own temp save folder and resets the theme's Lua data and the
 * static RedHatFunc.m_RedHatData. It then forces the reels with StackReels, spins, waits and
 * checks the deck, the sticky symbols, the RedHat data and the screen text. SlotsGame.instance and
 * m_RedHatData are shared static state, so Enter must run before StackReels and before any read of
 * the data. Deck keys run reel by reel, with RowCount rows each.
 */
using System.Collections.Generic;
using System.IO;
using DalnoTo;
using Player;
using UnityEngine.SceneManagement;

// RedHat (issue 14): 3x5/6x5 layouts, stacked reels, coin meter, sticky wolves, its data file, its Simulation.
public class RedHatTests
{
    // ids in Themes/RedHat/LevelData_3x5 and _6x5: 0 Hunter .. 8 Ten, 9 Wolf (wild, coin), 11 RedHat and 12 Grandma (scatters)
    const int HUNTER = 0;
    const int Q = 4;
    const int J = 5;
    const int TEN = 8;
    const int WOLF = 9;
    const int REDHAT = 11;
    const int GRANDMA = 12;

    static string SaveDir(string strName)
    {
        // Each test passes its own folder name, so saves are not shared between tests.
        return Path.Combine(Path.GetTempPath(), strName);
    }

    static Host Enter(string strSaves)
    {
        // The folder is deleted first, so the theme starts with no save.
        if (Directory.Exists(SaveDir(strSaves)))
        {
            Directory.Delete(SaveDir(strSaves), true);
        }
        Host host = new Host(Host.FindProjectRoot(), SaveDir(strSaves));
        // This drops the Lua entry for RedHat, and the next line replaces the static data, both
        // before EnterTheme loads the theme.
        BootBehaviour.luaEnv.DoString("LevelDataHandler.m_mapThemeData['RedHat'] = nil");
        RedHatFunc.m_RedHatData = new RedHatData();
        // Seed 5 is used by every test that calls Enter.
        host.EnterTheme("RedHat", 5);
        return host;
    }

    // each reel stacks ids[i]; a scatter reel also draws Hunter now and then, so it has a symbol to stop on
    static void StackReels(params int[] ids)
    {
        SlotsGame game = SlotsGame.instance;
        List<int> listIds = new List<int>(ids);
        // All ten group lists refer to one shared list of ids, so a change to one changes them
        // all.
        game.m_listGroup0 = game.m_listGroup1 = game.m_listGroup2 = game.m_listGroup3 = game.m_listGroup4 = listIds;
        game.m_listGroup5 = game.m_listGroup6 = game.m_listGroup7 = game.m_listGroup8 = game.m_listGroup9 = listIds;
        for (int i = 0; i < ids.Length; i++)
        {
            // Only the first ids.Length reels get a new choice, and it weights ids[i] 1.
            game.m_stackedChoice[i] = new SlotsStackedChoice();
            game.m_stackedChoice[i].Add(ids[i], 1);
            if (game.GetSymbol(ids[i]).type == SymbolType.Scatter)
            {
                game.m_stackedChoice[i].Add(HUNTER, 1);
            }
            // Groups are set up for the theme before selection 0 is refreshed.
            game.m_stackedChoice[i].initSymbolGroups("RedHat");
            game.m_stackedChoice[i].refreshCurSelSymbolID(0);
        }
    }

    static int CountInDeck(int nId)
    {
        // Counts how many times nId appears in the current deck.
        return SlotsGame.instance.Deck.FindAll(n => n == nId).Count;
    }

    [Fact]
    public void ScattersOpenFreeSpinsOn6x5WithGrandmothersAsStickyWolves()
    {
        Host host = Enter("RedHatTestsScatter");
        // Grandmas are on reels 0-1, RedHats on 2-3 and Tens on reel 4.
        StackReels(GRANDMA, GRANDMA, REDHAT, REDHAT, TEN);
        host.Click("ButtonSpin");
        host.Wait(8);
        int nGrandmas = CountInDeck(GRANDMA);
        int nScatters = nGrandmas + CountInDeck(REDHAT);
        Assert.True(nScatters >= 4);
        // Each scatter over three adds 5 free spins, so 5 scatters give 10.
        Assert.Equal((nScatters - 3) * 5, SlotsGame.instance.gameResult.NewFreeSpinCount);

        host.Wait(5);
        // Click returns whether the start button was found and clicked.
        Assert.True(host.Click("FreeSpinsBegin/ButtonStart"));
        SlotsGame game = SlotsGame.instance;
        Assert.Equal(6, game.RowCount);
        host.Wait(1.5f);
        int nSticky = 0;
        for (int i = 0; i < game.Reels.Count; i++)
        {
            nSticky += game.Reels[i].m_listStickySymbol.Count;
        }
        // Each grandma leaves two sticky symbols and one key; for example, 3 grandmas give 6
        // sticky symbols and 3 keys.
        Assert.Equal(2 * nGrandmas, nSticky);
        Assert.Equal(nGrandmas, RedHatFunc.m_RedHatData.listStickyWildKey.Count);
    }

    [Fact]
    public void ReelsAreStackedWithOneSymbolOfTheirGroup()
    {
        Enter("RedHatTestsStacked");
        SlotsGame game = SlotsGame.instance;
        int nStacked = 0;
        for (int n = 0; n < 20; n++)
        {
            ChoiceCommonFunc.RefreshReelSymbolID();
            List<int> deck = game.GetDeck(false);
            for (int i = 0; i < 5; i++)
            {
                // A reel is stacked when its keys 3i, 3i+1 and 3i+2 all hold one id.
                if (deck[3 * i] == deck[3 * i + 1] && deck[3 * i] == deck[3 * i + 2])
                {
                    nStacked++;
                }
            }
        }
        // one symbol in all three rows: about 1 reel in 30 without the groups
        Assert.True(nStacked > 30, "stacked reels: " + nStacked);
    }

    [Fact]
    public void CoinsCountOnlyFromTheFourthBetUpAndMayAddBonusFreeSpins()
    {
        Host host = Enter("RedHatTestsCoins");
        // wolves on reels 1, 3 and 5: small wins only, no splash to close
        StackReels(WOLF, J, WOLF, Q, WOLF);
        host.Click("ButtonSpin");
        host.Wait(6);
        // At the starting bet, wolves add nothing to the meter and the screen shows the collect
        // mask.
        Assert.Equal(0, RedHatFunc.m_RedHatData.nCollectedNum);
        Assert.Contains("CollectEnableMask=", host.Screen());

        for (int i = 0; i < 3; i++)
        {
            // Three bet increases remove the mask.
            host.Click("ButtonBetAdd");
        }
        Assert.DoesNotContain("CollectEnableMask=", host.Screen());
        host.Wait(5);
        host.Click("ButtonSpin");
        host.Wait(8);
        int nCoins = CountInDeck(WOLF);
        Assert.True(nCoins > 0);
        // Every wolf on the deck counts as one coin.
        Assert.Equal(nCoins, RedHatFunc.m_RedHatData.nCollectedNum);
        // with seed 5 a coin brings extra spins to bonus 1's 9
        Assert.True(RedHatFunc.m_RedHatData.nCurFreeSpin > 9);
        // The screen shows the same spin count as the data.
        Assert.Contains("BonusFreeSpins=" + RedHatFunc.m_RedHatData.nCurFreeSpin, host.Screen());
    }

    [Fact]
    public void AFullMeterOpensBonusFreeSpinsWithPresetStickyWolvesAtTheAverageBet()
    {
        Host host = Enter("RedHatTestsMeter");
        for (int i = 0; i < 3; i++)
        {
            host.Click("ButtonBetAdd");
        }
        int nBet = SceneSlotGame.instance.m_nTotalBet;
        // one coin short of bonus 1 (90 coins), after 9 spins at 1,000
        RedHatData data = RedHatFunc.m_RedHatData;
        // These values set the meter one coin short and record nine spins totalling 9,000.
        data.nCollectedNum = 89;
        data.nAllSpinNum = 9;
        data.fAllSpinTotalBets = 9000;
        StackReels(WOLF, J, WOLF, Q, WOLF);
        host.Click("ButtonSpin");
        host.Wait(10);
        Assert.Contains("FreeSpinsBonusBegin", host.Screen());
        Assert.True(SlotsGame.instance.gameResult.NewFreeSpinCount >= 9);
        // The full meter sets sticky type 1 and resets the meter to 0.
        Assert.Equal(1, data.nStickyType);
        Assert.Equal(0, data.nCollectedNum);

        Assert.True(host.Click("FreeSpinsBonusBegin/ButtonStart"));
        SlotsGame game = SlotsGame.instance;
        Assert.Equal(6, game.RowCount);
        // bonus 1: wolves on reels 2 and 4, rows 2-3 (keys 8 and 20)
        int nSticky;
        Assert.True(game.Reels[1].isStickyPos(2, out nSticky) && game.Reels[1].isStickyPos(3, out nSticky));
        Assert.True(game.Reels[3].isStickyPos(2, out nSticky) && game.Reels[3].isStickyPos(3, out nSticky));
        // The four overlays are two reels times two rows.
        Assert.Equal(4, game.m_goStickySymbolsDir.transform.childCount);
        // The bet becomes the average of ten spins; if nBet were 5,000, that is (9,000 + 5,000) /
        // 10 = 1,400.
        Assert.Equal((9000 + nBet) / 10, SceneSlotGame.instance.m_nTotalBet);
        Assert.Contains("ValueTotalBetFreeSpin=AVERAGE", host.Screen());
    }

    [Fact]
    public void LeavingInFreeSpinsComesBackOn6x5WithTheStickyWolvesOfTheDataFile()
    {
        Host host = Enter("RedHatTestsResume");
        StackReels(GRANDMA, GRANDMA, REDHAT, REDHAT, TEN);
        host.Click("ButtonSpin");
        host.Wait(13);
        Assert.True(host.Click("FreeSpinsBegin/ButtonStart"));
        host.Wait(1.5f);
        // The keys are copied before the host and data are replaced.
        List<int> listKeys = new List<int>(RedHatFunc.m_RedHatData.listStickyWildKey);
        Assert.NotEmpty(listKeys);

        // leaving saves the data file; a new process knows only the file and the lobby's free spins
        host = new Host(Host.FindProjectRoot(), SaveDir("RedHatTestsResume"));
        // Only the saved file can restore the sticky keys now.
        RedHatFunc.m_RedHatData = new RedHatData();
        host.EnterTheme("RedHat", 5);
        SlotsGame game = SlotsGame.instance;
        Assert.Equal(6, game.RowCount);
        Assert.True(game.gameResult.HasFreeSpin());
        Assert.Equal(listKeys, RedHatFunc.m_RedHatData.listStickyWildKey);
        int nSticky = 0;
        for (int i = 0; i < game.Reels.Count; i++)
        {
            nSticky += game.Reels[i].m_listStickySymbol.Count;
        }
        // Each restored key gives two sticky symbols.
        Assert.Equal(2 * listKeys.Count, nSticky);
    }

    [Fact]
    public void GrandmothersRetriggeringOn6x5TurnIntoStickyWolves()
    {
        Host host = Enter("RedHatTestsRetrigger");
        // Four RedHats open the first free spins.
        StackReels(REDHAT, REDHAT, REDHAT, REDHAT, TEN);
        host.Click("ButtonSpin");
        host.Wait(13);
        Assert.True(host.Click("FreeSpinsBegin/ButtonStart"));
        SlotsGame game = SlotsGame.instance;
        // Restacking during the free spins sets up the retrigger with grandmas.
        StackReels(GRANDMA, GRANDMA, REDHAT, REDHAT, TEN);
        host.Wait(8);
        int nGrandmas = CountInDeck(GRANDMA);
        int nScatters = nGrandmas + CountInDeck(REDHAT);
        Assert.True(nScatters >= 4);
        Assert.Equal((nScatters - 3) * 5, game.gameResult.NewFreeSpinCount);
        host.Wait(10);
        // Each grandma of the retrigger adds two overlays.
        Assert.Equal(2 * nGrandmas, game.m_goStickySymbolsDir.transform.childCount);
    }

    [Fact]
    public void ItsSimulationSwapsTheLayoutsAndEndsOn3x5()
    {
        Host host = new Host(Host.FindProjectRoot(), SaveDir("RedHatTestsSimulation"));
        // The theme is picked through Lua and the scene is loaded directly, without EnterTheme.
        BootBehaviour.luaEnv.DoString("Scene.themeKey = 'RedHat'");
        SceneManager.LoadScene("SceneSlotGame");
        // The count must be set before the first frame, and the seed fixes the draws.
        SlotsGame.instance.m_SimulationCount = 3000;
        UnityEngine.Random.InitState(5);
        host.Wait(Host.FrameTime);

        SlotsGame game = SlotsGame.instance;
        Assert.Equal(3, game.RowCount);
        // A count of 0 means all 3,000 runs finished within that one frame.
        Assert.Equal(0, game.m_SimulationCount);
        Assert.True(game.resultTest.FreeSpinAccumCount > 0);
        Assert.True(game.resultTest.TestSymbols.Exists(item => item.WinGold > 0));
    }
}
