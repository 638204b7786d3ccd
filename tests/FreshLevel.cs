using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DalnoTo;
using Player;
using UnityEngine;

// Entering a level with a data file as a first start, rigging its reels and reading the screen, for the level tests.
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

    /// <summary>A player past the new-player tier on a fresh save of the theme: the 95 tier, the first bet, at least 1,000,000 coins.</summary>
    public static Host EnterPastNewPlayer(string strTheme, int nSeed)
    {
        Host host = new Host(Host.FindProjectRoot(), Path.Combine(Path.GetTempPath(), strTheme + "Tests"));
        BootBehaviour.luaEnv.DoString("LevelDataHandler.m_nTotalSpinNum = math.max(LevelDataHandler.m_nTotalSpinNum, 50) "
            + "LevelDataHandler.m_mapThemeData['" + strTheme + "'] = nil DBHandler.m_fCoin = math.max(DBHandler.m_fCoin, 1000000)");
        host.EnterTheme(strTheme, nSeed);
        return host;
    }

    /// <summary>Deck from symbol names, reel by reel, each reel bottom row first.</summary>
    public static List<int> Deck(params string[] names)
    {
        List<Symbol> listSymbols = SlotsGame.instance.Symbols;
        return new List<string>(names).ConvertAll(strName => listSymbols.FindIndex(s => s.prfab.name == strName));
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

    /// <summary>Each reel draws from {id, weight, id, weight, ...}, filled as ChoiceCommonFunc fills them; returns the old tables.</summary>
    public static SlotsRandomChoice[] Rig(params int[][] arrReels)
    {
        SlotsRandomChoice[] arrOld = SlotsGame.instance.choice;
        SlotsGame.instance.choice = new SlotsRandomChoice[arrReels.Length];
        for (int i = 0; i < arrReels.Length; i++)
        {
            SlotsGame.instance.choice[i] = new SlotsRandomChoice();
            for (int k = 0; k < arrReels[i].Length; k += 2)
            {
                SlotsGame.instance.choice[i].Add(arrReels[i][k], arrReels[i][k + 1]);
            }
        }
        return arrOld;
    }

    /// <summary>A line of the screen print ("coins", "popups", "reel 2"...).</summary>
    public static string Line(Host host, string strStart)
    {
        return host.Screen().Split('\n').First(s => s.StartsWith(strStart));
    }

    public static bool Popup(Host host, string strName)
    {
        return Line(host, "popups").Contains(strName);
    }

    /// <summary>The text of an active text node, or null.</summary>
    public static string Text(Host host, string strNode)
    {
        string strTexts = Line(host, "texts: ").Substring("texts: ".Length);
        string strItem = strTexts.Split(" | ").FirstOrDefault(s => s.StartsWith(strNode + "="));
        return strItem == null ? null : strItem.Substring(strNode.Length + 1);
    }

    /// <summary>Runs the frame loop in steps of 0.1 s until the condition holds or the time is up; returns the condition.</summary>
    public static bool WaitFor(Host host, Func<bool> cond, float fSeconds)
    {
        for (float t = 0; t < fSeconds && !cond(); t += 0.1f)
        {
            host.Wait(0.1f);
        }
        return cond();
    }
}
