/*
 * Drives the two demo levels through the Host and checks what the five auto spins from one click
 * leave on the reels, in the level UI and in the coins. Enter builds a Host, gives the player
 * coins and clears the rate-us counters and the theme's saved data through the Lua environment,
 * then enters the theme. Each test clicks the background and moves simulated time forward with
 * Wait, asserting at points where a spin has settled. AllCells checks the reels' shown symbol ids
 * and the game's flat Deck together, so both views must agree.
 */
using System;
using System.IO;
using DalnoTo;
using Player;
using UnityEngine;

// The demo levels FarmTestVideo and TigerDragonTestVideo: no pop-ups, a click anywhere runs five auto spins.
public class TestVideoTests
{
    static Host Enter(string strTheme)
    {
        Host host = new Host(Host.FindProjectRoot(), Path.Combine(Path.GetTempPath(), "TestVideoTests"));
        // a new player on a theme never played (the 140 tier, no saved spins) with coins and no rate-us pop-up due
        BootBehaviour.luaEnv.DoString("DBHandler.m_fCoin = math.max(DBHandler.m_fCoin, 1000000) Util.m_nRatePopBigWinNum = 5 Util.m_nBigWinCount = 0 "
            + "LevelDataHandler.m_nTotalSpinNum = 0 LevelDataHandler.m_mapThemeData['" + strTheme + "'] = nil");
        // The second argument is the seed, as the other theme tests pass it.
        host.EnterTheme(strTheme, 1);
        // A short wait lets the entered scene run its first frames before the tests read
        // SceneSlotGame.instance and SlotsGame.instance.
        host.Wait(0.1f);
        return host;
    }

    static bool AllCells(SlotsGame game, int nSymbol)
    {
        for (int i = 0; i < game.Reels.Count; i++)
        {
            // Each reel is walked over its own m_nReelRow rows, while the Deck index below uses
            // the game-wide RowCount.
            for (int k = 0; k < game.Reels[i].m_nReelRow; k++)
            {
                // Deck is laid out reel by reel: reel i, row k sits at RowCount * i + k, so with 3
                // rows reel 2 row 1 is index 7.
                if (game.Reels[i].m_curSymbolIds[k] != nSymbol || game.Deck[game.RowCount * i + k] != nSymbol)
                {
                    return false;
                }
            }
        }
        return true;
    }

    [Fact]
    public void FarmClickRunsFiveSpinsOfOneSymbolAtBetOne()
    {
        Host host = Enter("FarmTestVideo");
        SlotsGame game = SlotsGame.instance;
        SceneSlotGame scene = SceneSlotGame.instance;
        // A total bet of 1 makes each auto spin cost exactly one coin, which the coin check after
        // the five spins relies on.
        Assert.Equal(1, scene.m_nTotalBet);
        Transform trGameUI = GameObject.Find("LevelInfo").transform.Find("UICanvas/GameUI");
        Assert.False(trGameUI.Find("Top").gameObject.activeSelf);
        Assert.False(trGameUI.Find("Bottom").gameObject.activeSelf);
        Assert.Null(scene.m_uiSplashBigWin);
        double fCoins = OldLevelCommonFunc.getCoin();
        // The jackpot text is read before the click so the first spin can be seen to change it.
        string strJackpot = scene.m_uiFarmTestVideoLevel.m_textJackPotValue.text;

        host.Click("LevelBG");
        host.Wait(4f);
        // Four seconds in, the first settled result fills every cell with symbol 0 and raises the
        // big-win effect and highlight.
        Assert.True(AllCells(game, 0));
        Assert.True(scene.m_uiFarmTestVideoLevel.m_goBigWinEffect.activeSelf);
        Assert.True(scene.m_uiFarmTestVideoLevel.m_goHighLightAni.activeSelf);
        Assert.NotEqual(strJackpot, scene.m_uiFarmTestVideoLevel.m_textJackPotValue.text);
        host.Wait(5f);
        // By nine seconds every cell shows symbol 5.
        Assert.True(AllCells(game, 5));

        host.Wait(20f);
        // Twenty more seconds use up all five auto spins.
        Assert.Equal(0, scene.m_nAutoSpinNum);
        // Five spins at bet 1 cost 5 coins, so equality means the demo's wins added nothing to the
        // balance.
        Assert.Equal(fCoins - 5, OldLevelCommonFunc.getCoin());
        // Screen() ends with a "popups: " section; an empty remainder means no pop-up is open.
        Assert.Equal("", host.Screen().Split("popups: ")[1].Trim());

        // leaving the demo runs SceneSlotGame.OnDestroy to its end: the scene gives it the pop-up parents
        StringWriter log = new StringWriter();
        TextWriter stdout = Console.Out;
        // Console output is captured while another theme is entered, so an exception logged as the
        // demo scene is torn down fails the test.
        Console.SetOut(log);
        host.EnterTheme("GodOfWealth");
        Console.SetOut(stdout);
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void TigerDragonClickRunsFiveSpinsOfDoorsOpeningIntoThreeThenFour()
    {
        Host host = Enter("TigerDragonTestVideo");
        SlotsGame game = SlotsGame.instance;
        SceneSlotGame scene = SceneSlotGame.instance;
        Assert.Null(scene.m_uiSplashBigWin);
        host.Click("LevelBG");
        host.Wait(0.5f);
        // Half a second after the click, every Deck entry is 14 while the reels still run.
        Assert.True(game.Deck.TrueForAll(n => n == 14));
        host.Wait(4.5f);
        Assert.True(AllCells(game, 3));
        Assert.True(scene.m_uiTigerDragonTestVideoLevel.m_goBigWinEffect.activeSelf);
        Assert.False(string.IsNullOrEmpty(scene.m_uiTigerDragonTestVideoLevel.m_textTestVideoJackPotValue.text));
        host.Wait(7f);
        // The later spins settle to 4 in every cell by about 12 seconds.
        Assert.True(AllCells(game, 4));
        host.Wait(25f);
        Assert.Equal(0, scene.m_nAutoSpinNum);
        // After 37 seconds the auto spins are used up and no spin is running.
        Assert.False(game.InSpin);
        Assert.Equal("", host.Screen().Split("popups: ")[1].Trim());
    }

    [Fact]
    public void TigerDragonBigSymbolsStayWholeWhileTheReelsRun()
    {
        Host host = Enter("TigerDragonTestVideo");
        SlotsGame game = SlotsGame.instance;
        host.Click("LevelBG");
        int nParts = 0;
        // 1500 frames of Host.FrameTime sample the reels over the whole run of auto spins.
        for (int f = 0; f < 1500; f++)
        {
            host.Wait(Host.FrameTime);
            foreach (SlotsReel reel in game.Reels)
            {
                // Stopping at k + 1 < Length keeps the row below in range; a listed type in a
                // reel's last row is not checked.
                for (int k = 0; k + 1 < reel.m_curSymbolIds.Length; k++)
                {
                    int nType = (int)game.GetSymbol(reel.m_curSymbolIds[k]).type;
                    // Each of these four type values must have the value one higher in the row
                    // below; 23002 is also a follower of 23001, so a 23001, 23002, 23003 column is
                    // checked twice.
                    if (nType == 23001 || nType == 23002 || nType == 23004 || nType == 23005)
                    {
                        nParts++;
                        Assert.Equal(nType + 1, (int)game.GetSymbol(reel.m_curSymbolIds[k + 1]).type);
                    }
                }
            }
        }
        // A count above zero shows that the loop did meet these symbols and did not pass without
        // checking anything.
        Assert.True(nParts > 0);
    }
}
