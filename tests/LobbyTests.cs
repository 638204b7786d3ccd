/*
 * Checks the lobby's coin and per-theme bet bookkeeping in OldLevelCommonFunc without entering a
 * slot level, and checks that a theme name with no folder leaves the player in the current theme.
 */
using System.Collections.Generic;
using System.IO;
using DalnoTo;
using Player;

public class LobbyTests
{
    static void EnterLobbyTheme(string strTheme)
    {
        // The theme key is set first, then both Init calls run; after that, per-theme reads such
        // as the current bet follow the new key.
        BootBehaviour.luaEnv.DoString("Scene.themeKey = '" + strTheme + "'");
        OldLevelCommonFunc.InitLuaDBHandlerFuncs();
        OldLevelCommonFunc.InitLuaParamInfo();
    }

    [Fact]
    public void CoinsAddUpAndTheBetIsSavedPerTheme()
    {
        // The Host is built only to boot the Lua environment and the saves the calls below use.
        new Host(Host.FindProjectRoot(), Path.Combine(Path.GetTempPath(), "LobbyTests"));

        EnterLobbyTheme("LobbyTestA");
        double fCoin = OldLevelCommonFunc.getCoin();
        Assert.True(fCoin > 0);
        OldLevelCommonFunc.addCoin(12345);
        OldLevelCommonFunc.addSpinCoin(500);
        // addSpinCoin adds to the same balance: 12,345 + 500 = 12,845.
        Assert.Equal(fCoin + 12845, OldLevelCommonFunc.getCoin());

        List<int> listBets = OldLevelCommonFunc.getTotalBetList();
        Assert.True(listBets.Count > 2);
        OldLevelCommonFunc.SetCurTotalBet(listBets[2]);
        Assert.Equal(listBets[2], OldLevelCommonFunc.GetCurTotalBet());

        EnterLobbyTheme("LobbyTestB");
        // A theme with no saved bet starts at the first bet in the list.
        Assert.Equal(listBets[0], OldLevelCommonFunc.GetCurTotalBet());

        EnterLobbyTheme("LobbyTestA");
        Assert.Equal(listBets[2], OldLevelCommonFunc.GetCurTotalBet());
    }

    [Fact]
    public void ANameWithNoThemeFolderLeavesThePlayerInItsTheme()
    {
        Host host = new Host(Host.FindProjectRoot(), Path.Combine(Path.GetTempPath(), "LobbyTests"));
        host.EnterTheme("Zeus", 1);
        Assert.Equal("no theme Nowhere", host.Execute("theme Nowhere"));
        Assert.Equal("Zeus", host.m_strTheme);
        Assert.Equal("Zeus", OldLevelCommonFunc.m_strThemeKey);
    }
}
