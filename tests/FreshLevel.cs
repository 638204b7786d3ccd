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
        GameObject goLevel = (GameObject)Engine.LoadAsset("Assets/Themes/" + strTheme + "/LevelInfo.prefab", typeof(GameObject));
        goLevel.GetComponentInChildren<SlotsGame>().m_SimulationCount = nSimulationCount;
        return EnterAsNewPlayer(host, strTheme, nSeed);
    }

    /// <summary>A new player on a theme never played: the 140 tier, no saved spins.</summary>
    public static Host EnterAsNewPlayer(Host host, string strTheme, int nSeed)
    {
        BootBehaviour.luaEnv.DoString("LevelDataHandler.m_nTotalSpinNum = 0; LevelDataHandler.m_mapThemeData['" + strTheme + "'] = nil");
        host.EnterTheme(strTheme, nSeed);
        host.Wait(0.1f);
        return host;
    }

    /// <summary>The next spin draws only these symbols on the reel: id, weight, id, weight...</summary>
    public static void DrawOnReel(int nReel, params int[] arrIdWeights)
    {
        SlotsRandomChoice choice = SlotsGame.instance.choice[nReel];
        choice.Clear();
        for (int i = 0; i < arrIdWeights.Length; i += 2)
        {
            choice.Add(arrIdWeights[i], arrIdWeights[i + 1]);
        }
    }

    /// <summary>Waits for a spin (the one running, or the next one the game starts itself) to be paid.</summary>
    public static void WaitForResult(Host host)
    {
        SlotsGame game = SlotsGame.instance;
        for (int i = 0; i < 1000 && !game.InSpin; i++)
        {
            host.Wait(Host.FrameTime);
        }
        for (int i = 0; i < 1000 && game.InSpin; i++)
        {
            host.Wait(Host.FrameTime);
        }
    }

    /// <summary>The reel draws only nId, or now and then nFiller.</summary>
    public static void Only(int nReel, int nId, int nFiller = -1)
    {
        if (nFiller >= 0)
        {
            DrawOnReel(nReel, nId, 100, nFiller, 1);
        }
        else
        {
            DrawOnReel(nReel, nId, 100);
        }
    }
}
