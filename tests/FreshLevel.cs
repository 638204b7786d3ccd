using System.IO;
using DalnoTo;
using Player;
using UnityEngine;

// Entering a level with a data file as a first start, and rigging its reels, for the level tests.
static class FreshLevel
{
    /// <summary>A first start: no level data file, a new player on a theme never played (the 140 tier).</summary>
    public static Host Enter(string strTheme, int nSeed, int nSimulationCount, System.Action resetLevelData)
    {
        string strSaves = Path.Combine(Path.GetTempPath(), strTheme + "Tests");
        Host host = new Host(Host.FindProjectRoot(), strSaves);
        foreach (string strFile in Directory.GetFiles(strSaves))
        {
            File.Delete(strFile);
        }
        resetLevelData();
        BootBehaviour.luaEnv.DoString("LevelDataHandler.m_nTotalSpinNum = 0; LevelDataHandler.m_mapThemeData['" + strTheme + "'] = nil");
        GameObject goLevel = (GameObject)Engine.LoadAsset("Assets/Themes/" + strTheme + "/LevelInfo.prefab", typeof(GameObject));
        goLevel.GetComponentInChildren<SlotsGame>().m_SimulationCount = nSimulationCount;
        host.EnterTheme(strTheme, nSeed);
        host.Wait(0.1f);
        return host;
    }

    /// <summary>The reel draws only nId, or now and then nFiller.</summary>
    public static void Only(int nReel, int nId, int nFiller = -1)
    {
        SlotsRandomChoice choice = SlotsGame.instance.choice[nReel];
        choice.Clear();
        choice.Add(nId, 100);
        if (nFiller >= 0)
        {
            choice.Add(nFiller, 1);
        }
    }
}
