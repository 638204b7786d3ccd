// The host: what Unity's player does for the slot scene, headless. It runs the frame loop with a fixed time step,
// loads the boot object (BootBehaviour: LuaEnv and the lobby), enters a theme and turns typed lines into input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using DalnoTo;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    public class Host
    {
        public const float FrameTime = 0.02f;
        public string m_strTheme;

        public Host(string strProjectRoot, string strSaveDir)
        {
            Engine.Reset();
            Engine.ProjectRoot = strProjectRoot;
            Directory.CreateDirectory(strSaveDir);
            Application.persistentDataPath = strSaveDir;
            if (BootBehaviour.luaEnv == null)
            {
                new GameObject("BootBehaviour").AddComponent<BootBehaviour>();
            }
        }

        /// <summary>Finds the folder that holds Assets/, from the current folder upwards.</summary>
        public static string FindProjectRoot()
        {
            string strDir = Directory.GetCurrentDirectory();
            while (strDir != null && !Directory.Exists(Path.Combine(strDir, "Assets", "Lua")))
            {
                strDir = Path.GetDirectoryName(strDir);
            }
            return strDir ?? Directory.GetCurrentDirectory();
        }

        /// <summary>A theme is a folder of Assets/Themes.</summary>
        public static bool HasTheme(string strTheme)
        {
            return Directory.Exists(Path.Combine(Engine.ProjectRoot, "Assets", "Themes", strTheme));
        }

        /// <summary>Enters a theme: the lobby's Scene.themeKey, then the slot scene; a seed makes the run repeatable.</summary>
        public void EnterTheme(string strTheme, int nSeed = -1)
        {
            m_strTheme = strTheme;
            BootBehaviour.luaEnv.DoString("Scene.themeKey = '" + strTheme.Replace("'", "") + "'");
            SceneManager.LoadScene("SceneSlotGame");
            if (nSeed >= 0)
            {
                UnityEngine.Random.InitState(nSeed);
            }
            Wait(FrameTime);
        }

        /// <summary>Quits as Unity's player does: the scene is destroyed (OnDestroy hands the end to the lobby), then Lua closes.</summary>
        public void Quit()
        {
            Engine.Reset();
            BootBehaviour.luaEnv.Dispose();
            BootBehaviour.luaEnv = null;
        }

        public void Wait(float fSeconds)
        {
            int nFrames = Math.Max(1, (int)Math.Round(fSeconds / FrameTime));
            for (int i = 0; i < nFrames; i++)
            {
                Engine.Step(FrameTime);
            }
        }

        /// <summary>A click on a named node: the pointer goes down over it for a frame, then up.</summary>
        public bool Click(string strName)
        {
            return Press(strName, FrameTime);
        }

        /// <summary>A press on a named node held for some seconds (a long press opens the auto-spin picker).</summary>
        public bool Press(string strName, float fSeconds)
        {
            GameObject go = FindNode(strName);
            if (go == null)
            {
                return false;
            }
            Engine.PointerDown(go);
            Wait(fSeconds);
            Engine.PointerUp();
            Engine.Step(FrameTime);
            return true;
        }

        /// <summary>The first active node whose name (or path suffix) matches, searched depth first over the live roots.</summary>
        public static GameObject FindNode(string strName)
        {
            foreach (GameObject root in Engine.Roots())
            {
                GameObject go = FindIn(root.transform, strName);
                if (go != null)
                {
                    return go;
                }
            }
            return null;
        }

        static GameObject FindIn(Transform tr, string strName)
        {
            if (!tr.gameObject.activeInHierarchy)
            {
                return null;
            }
            if (tr.name == strName || (strName.Contains("/") && PathOf(tr).EndsWith("/" + strName)))
            {
                return tr.gameObject;
            }
            for (int i = 0; i < tr.childCount; i++)
            {
                GameObject go = FindIn(tr.GetChild(i), strName);
                if (go != null)
                {
                    return go;
                }
            }
            return null;
        }

        static string PathOf(Transform tr)
        {
            return tr.parent == null ? "/" + tr.name : PathOf(tr.parent) + "/" + tr.name;
        }

        /// <summary>What the screen shows: each reel's symbols, the active texts, the sized sprites (the Arab gem meter), the open pop-ups.</summary>
        public string Screen()
        {
            StringBuilder sb = new StringBuilder();
            SlotsGame game = SlotsGame.instance;
            if (game != null)
            {
                for (int i = 0; i < game.Reels.Count; i++)
                {
                    SlotsReel reel = game.Reels[i];
                    List<string> listNames = new List<string>();
                    for (int k = 0; reel.m_curSymbolIds != null && k < reel.m_nReelRow && k < reel.m_curSymbolIds.Length; k++)
                    {
                        Symbol symbol = game.GetSymbol(reel.m_curSymbolIds[k]);
                        listNames.Add(symbol == null ? "?" : (symbol.prfab != null ? symbol.prfab.name : symbol.type.ToString()));
                    }
                    sb.Append("reel ").Append(i).Append(": ").Append(string.Join(" ", listNames)).Append('\n');
                }
            }
            if (BootBehaviour.luaEnv != null)
            {
                sb.Append("coins: ").Append(BootBehaviour.luaEnv.Global.GetInPath<double>("DBHandler.m_fCoin").ToString("N0", CultureInfo.InvariantCulture)).Append('\n');
            }
            List<string> listTexts = new List<string>();
            List<string> listPopups = new List<string>();
            List<string> listBars = new List<string>();
            foreach (GameObject root in Engine.Roots())
            {
                Collect(root.transform, listTexts, listPopups, listBars);
            }
            sb.Append("texts: ").Append(string.Join(" | ", listTexts)).Append('\n');
            if (listBars.Count > 0)
            {
                sb.Append("bars: ").Append(string.Join(" | ", listBars)).Append('\n');
            }
            sb.Append("popups: ").Append(string.Join(", ", listPopups)).Append('\n');
            return sb.ToString();
        }

        static void Collect(Transform tr, List<string> listTexts, List<string> listPopups, List<string> listBars)
        {
            if (!tr.gameObject.activeInHierarchy)
            {
                return;
            }
            TMP_Text tmp = tr.GetComponent<TMP_Text>();
            Text text = tr.GetComponent<Text>();
            string strText = tmp != null ? tmp.text : (text != null ? text.text : null);
            if (!string.IsNullOrEmpty(strText))
            {
                listTexts.Add(tr.name + "=" + strText);
            }
            if (tr.GetComponent<UISplash>() != null || tr.GetComponent<UIPayTable>() != null || tr.GetComponent<FreeSpinWildSel>() != null)
            {
                listPopups.Add(tr.name);
            }
            // a sprite drawn at a width the code sets (the Arab gem meter)
            SpriteRenderer bar = tr.GetComponent<SpriteRenderer>();
            if (bar != null && bar.size.x > 0)
            {
                listBars.Add(tr.name + "=" + bar.size.x.ToString("0.#", CultureInfo.InvariantCulture));
            }
            for (int i = 0; i < tr.childCount; i++)
            {
                Collect(tr.GetChild(i), listTexts, listPopups, listBars);
            }
        }

        /// <summary>Runs one typed command; returns what it prints, or null on quit.</summary>
        public string Execute(string strLine)
        {
            string[] words = strLine.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return "";
            }
            switch (words[0])
            {
                case "click":
                    return Click(words.Length > 1 ? words[1] : "") ? "ok" : "no node " + (words.Length > 1 ? words[1] : "");
                case "press":
                    return Press(words.Length > 1 ? words[1] : "", words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 1f) ? "ok" : "no node " + (words.Length > 1 ? words[1] : "");
                case "wait":
                    Wait(words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 1f);
                    return "ok";
                case "show":
                    return Screen();
                case "theme":
                    if (words.Length > 1 && !HasTheme(words[1]))
                    {
                        return "no theme " + words[1];
                    }
                    EnterTheme(words.Length > 1 ? words[1] : m_strTheme, words.Length > 2 ? int.Parse(words[2]) : -1);
                    return "ok";
                case "quit":
                    return null;
                default:
                    return "unknown command " + words[0] + " (click NAME, press NAME SECONDS, wait SECONDS, show, theme NAME [SEED], quit)";
            }
        }
    }
}
