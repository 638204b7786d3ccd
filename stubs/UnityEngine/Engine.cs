// Stand-in for the Unity player loop: the host API (Engine) plus Time, Input, Debug, Application, Camera,
// RectTransformUtility and Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Each Step runs a pointer click, then pending Start calls, Update, due coroutines and queued
    /// destroys, in that order. Send is only given Awake, OnEnable, OnDisable, Start, Update and
    /// OnDestroy, so FixedUpdate, LateUpdate and OnGUI never run, unlike in Unity's player loop.
    /// </summary>
    public static class Engine
    {
        public static string ProjectRoot = ".";

        private static List<GameObject> s_listRoots = new List<GameObject>();
        private static List<Object> s_listDestroy = new List<Object>();
        private static List<Coroutine> s_listCoroutines = new List<Coroutine>();
        private static Dictionary<(Type, string), MethodInfo> s_mapMethods = new Dictionary<(Type, string), MethodInfo>();
        internal static int s_nBuilding;
        internal static GameObject s_goPointed;
        private static bool s_bDownPending;
        private static bool s_bUpPending;

        public static void Reset()
        {
            // OnDestroy may create objects (a tween ticker): take those too
            for (int i = 0; i < 10 && Roots().Count > 0; i++)
            {
                foreach (GameObject go in Roots())
                {
                    DestroyNow(go);
                }
            }
            foreach (GameObject go in Roots())
            {
                MarkDestroyed(go.m_transform);
            }
            s_listRoots.Clear();
            s_listDestroy.Clear();
            s_listCoroutines.Clear();
            ViewLoader.ClearAssets();
            Time.s_dTime = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            s_goPointed = null;
            s_bDownPending = false;
            s_bUpPending = false;
            Input.s_bDown = false;
            Input.s_bUp = false;
            Input.s_bHeld = false;
            Input.mousePosition = Vector3.zero;
        }

        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            Time.s_dTime += dt;
            Time.frameCount++;
            Input.s_bDown = s_bDownPending;
            Input.s_bUp = s_bUpPending;
            s_bDownPending = false;
            s_bUpPending = false;
            // The event system runs before the scripts: a release over a Button fires its onClick first
            if (Input.s_bUp && s_goPointed != null)
            {
                for (Transform tr = s_goPointed.transform; tr != null; tr = tr.parent)
                {
                    UI.Button btn = tr.GetComponent<UI.Button>();
                    if (btn != null)
                    {
                        if (btn.isActiveAndEnabled && btn.interactable)
                        {
                            try
                            {
                                btn.onClick.Invoke();
                            }
                            catch (Exception e)
                            {
                                Debug.LogException(e);
                            }
                        }
                        break;
                    }
                }
            }
            for (bool bAny = true; bAny;)
            {
                bAny = false;
                foreach (Behaviour b in RunningBehaviours())
                {
                    if (!b.m_bStarted && b.m_bAwoken && b.enabled && !b.m_bDestroyed && b.m_go.IsRunning)
                    {
                        b.m_bStarted = true;
                        bAny = true;
                        Send(b, "Start");
                    }
                }
            }
            foreach (Behaviour b in RunningBehaviours())
            {
                if (b.m_bStarted && b.enabled && !b.m_bDestroyed && b.m_go.IsRunning)
                {
                    Send(b, "Update");
                }
            }
            foreach (Coroutine co in s_listCoroutines.ToArray())
            {
                if (!co.m_bDone && Time.frameCount > co.m_nYieldFrame && Time.s_dTime >= co.m_dResumeAt - 1e-6)
                {
                    Advance(co);
                }
            }
            s_listCoroutines.RemoveAll(co => co.m_bDone);
            FlushDestroys();
            Input.s_bDown = false;
            Input.s_bUp = false;
        }

        public static List<GameObject> Roots()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in s_listRoots)
            {
                if (!go.m_bDestroyed)
                {
                    list.Add(go);
                }
            }
            return list;
        }

        public static Object LoadAsset(string assetPath, Type type)
        {
            return ViewLoader.LoadAsset(assetPath, type);
        }

        public static void PointerDown(GameObject target)
        {
            s_goPointed = target;
            s_bDownPending = true;
            Input.s_bHeld = true;
            // mousePosition is the target's world position rather than screen pixels as in Unity;
            // Camera.ScreenToWorldPoint returns its input unchanged, so the two agree.
            Input.mousePosition = target.transform.position;
        }

        public static void PointerUp()
        {
            s_bUpPending = true;
            Input.s_bHeld = false;
        }

        // --- hierarchy bookkeeping

        internal static void RegisterNew(GameObject go)
        {
            if (s_nBuilding > 0)
            {
                go.m_bAsset = true;
                return;
            }
            s_listRoots.Add(go);
        }

        internal static void AddRoot(GameObject go)
        {
            if (!go.m_bAsset && !s_listRoots.Contains(go))
            {
                s_listRoots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_listRoots.Remove(go);
        }

        // a built tree joins the world: registered as a root, then Awake/OnEnable
        internal static void GoLive(GameObject root, bool bWake)
        {
            root.m_bAsset = false;
            AddRoot(root);
            if (bWake)
            {
                OnRunningChanged(root, false);
            }
        }

        private static List<Behaviour> RunningBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject root in Roots())
            {
                CollectBehaviours(root.m_transform, list, false);
            }
            return list;
        }

        private static void CollectBehaviours(Transform tr, List<Behaviour> list, bool bAll)
        {
            if (!bAll && !tr.m_go.m_bActiveSelf)
            {
                return;
            }
            foreach (Component comp in tr.m_go.m_listComponents)
            {
                if (comp is Behaviour)
                {
                    list.Add((Behaviour)comp);
                }
            }
            foreach (Transform child in tr.m_listChildren)
            {
                CollectBehaviours(child, list, bAll);
            }
        }

        // after activeSelf or the parent changed: wake what became running, disable what stopped
        internal static void OnRunningChanged(GameObject go, bool bWas)
        {
            bool bNow = go.IsRunning;
            if (bNow == bWas)
            {
                return;
            }
            List<Behaviour> list = new List<Behaviour>();
            CollectBehaviours(go.m_transform, list, !bNow);
            foreach (Behaviour b in list)
            {
                if (b.m_bDestroyed || (object)b.m_go == null)
                {
                    continue;
                }
                if (bNow)
                {
                    if (b.m_go.IsRunning)
                    {
                        Wake(b);
                    }
                }
                else
                {
                    if (b.m_bOnEnabled)
                    {
                        b.m_bOnEnabled = false;
                        Send(b, "OnDisable");
                    }
                    StopCoroutines(b);
                }
            }
        }

        internal static void Wake(Component comp)
        {
            Behaviour b = comp as Behaviour;
            if (b == null)
            {
                return;
            }
            if (!b.m_bAwoken)
            {
                b.m_bAwoken = true;
                Send(b, "Awake");
            }
            Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            if (b.enabled && !b.m_bOnEnabled && !b.m_bDestroyed && b.m_go.IsRunning)
            {
                b.m_bOnEnabled = true;
                Send(b, "OnEnable");
            }
        }

        internal static void Disable(Behaviour b)
        {
            if (b.m_bOnEnabled)
            {
                b.m_bOnEnabled = false;
                Send(b, "OnDisable");
            }
        }

        // calls a message method (any visibility, no parameters) if the type has one; exceptions are logged
        private static void Send(Behaviour b, string strMsg)
        {
            Type type = b.GetType();
            (Type, string) key = (type, strMsg);
            MethodInfo mi;
            if (!s_mapMethods.TryGetValue(key, out mi))
            {
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && mi == null; t = t.BaseType)
                {
                    mi = t.GetMethod(strMsg, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_mapMethods[key] = mi;
            }
            if (mi == null)
            {
                return;
            }
            try
            {
                mi.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        // --- destroy

        internal static void QueueDestroy(Object obj)
        {
            if (!s_listDestroy.Contains(obj))
            {
                s_listDestroy.Add(obj);
            }
        }

        private static void FlushDestroys()
        {
            while (s_listDestroy.Count > 0)
            {
                Object obj = s_listDestroy[0];
                s_listDestroy.RemoveAt(0);
                if (obj is GameObject)
                {
                    DestroyNow((GameObject)obj);
                }
                else if (obj is Component && !obj.m_bDestroyed)
                {
                    DestroyComponent((Component)obj);
                }
                else
                {
                    obj.m_bDestroyed = true;
                }
            }
        }

        internal static void DestroyNow(GameObject go)
        {
            if (go.m_bDestroyed)
            {
                return;
            }
            List<Behaviour> list = new List<Behaviour>();
            CollectBehaviours(go.m_transform, list, true);
            foreach (Behaviour b in list)
            {
                Disable(b);
            }
            foreach (Behaviour b in list)
            {
                StopCoroutines(b);
                if (b.m_bAwoken && !b.m_bDestroyed)
                {
                    Send(b, "OnDestroy");
                }
            }
            if ((object)go.m_transform.m_trParent != null)
            {
                go.m_transform.m_trParent.m_listChildren.Remove(go.m_transform);
                go.m_transform.m_trParent = null;
            }
            s_listRoots.Remove(go);
            MarkDestroyed(go.m_transform);
        }

        private static void MarkDestroyed(Transform tr)
        {
            tr.m_go.m_bDestroyed = true;
            foreach (Component comp in tr.m_go.m_listComponents)
            {
                comp.m_bDestroyed = true;
            }
            foreach (Transform child in tr.m_listChildren)
            {
                MarkDestroyed(child);
            }
        }

        private static void DestroyComponent(Component comp)
        {
            Behaviour b = comp as Behaviour;
            if (b != null)
            {
                Disable(b);
                StopCoroutines(b);
                if (b.m_bAwoken)
                {
                    Send(b, "OnDestroy");
                }
            }
            comp.m_go.m_listComponents.Remove(comp);
            comp.m_bDestroyed = true;
        }

        // destroys the live roots not kept by DontDestroyOnLoad (SceneManager.LoadScene)
        internal static void DestroyScene()
        {
            foreach (GameObject go in Roots())
            {
                if (!go.m_bDontDestroy)
                {
                    DestroyNow(go);
                }
            }
        }

        // --- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.m_owner = owner;
            co.m_it = routine;
            s_listCoroutines.Add(co);
            Advance(co);
            return co;
        }

        private static void Advance(Coroutine co)
        {
            bool bMore = false;
            try
            {
                bMore = co.m_it.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            if (!bMore || co.m_bDone)
            {
                co.m_bDone = true;
                return;
            }
            // Only WaitForSeconds delays by time: every other yielded value, including a
            // Coroutine, a nested IEnumerator or WaitForEndOfFrame, resumes on the next frame,
            // whereas Unity waits for a yielded Coroutine or IEnumerator to finish.
            WaitForSeconds wait = co.m_it.Current as WaitForSeconds;
            co.m_nYieldFrame = Time.frameCount;
            co.m_dResumeAt = wait != null ? Time.s_dTime + wait.m_fSeconds : 0;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in s_listCoroutines)
            {
                if ((object)co.m_owner == owner && co.m_it == routine)
                {
                    co.m_bDone = true;
                }
            }
        }

        private static void StopCoroutines(Behaviour owner)
        {
            foreach (Coroutine co in s_listCoroutines)
            {
                if ((object)co.m_owner == owner)
                {
                    co.m_bDone = true;
                }
            }
        }
    }

    public static class Time
    {
        internal static double s_dTime;

        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)s_dTime; } }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        internal static bool s_bDown;
        internal static bool s_bUp;
        internal static bool s_bHeld;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 is ever reported; Unity also reports the right and middle buttons, 1
            // and 2.
            return button == 0 && s_bDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_bUp;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_bHeld;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Out.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Out.WriteLine("Error: " + message);
        }

        // one line: the exception and its innermost frames
        public static void LogException(Exception exception)
        {
            string strTrace = exception.StackTrace ?? "";
            string[] arrLines = strTrace.Split('\n');
            string strWhere = "";
            for (int i = 0, nShown = 0; i < arrLines.Length && nShown < 3; i++)
            {
                if (!arrLines[i].Contains("System.Reflection.") && !arrLines[i].Contains("InvokeStub_"))
                {
                    strWhere += " | " + arrLines[i].Trim();
                    nShown++;
                }
            }
            Console.Out.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message + strWhere);
        }
    }

    public static class Application
    {
        public static string persistentDataPath = ".";

        public static void Quit()
        {
            // This only logs a line, whereas Unity's Quit ends the player.
            Debug.Log("Application.Quit");
        }
    }

    public sealed class Camera : Behaviour
    {
        // the first running enabled Camera, or null
        public static Camera main
        {
            get
            {
                // No tag is checked: Unity returns only an enabled camera tagged MainCamera, while
                // here the first enabled camera found under a live root counts.
                foreach (GameObject root in Engine.Roots())
                {
                    Camera cam = root.GetComponentInChildren<Camera>();
                    if (cam != null && cam.enabled)
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        // screen and world coincide headless
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public static class RectTransformUtility
    {
        // true when the pointed object (Engine.PointerDown) is rect's object or below it
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            // screenPoint and cam are unused, while Unity tests the point against the rectangle's
            // area as seen through cam.
            for (GameObject go = Engine.s_goPointed; go != null; go = go.transform.parent != null ? go.transform.parent.gameObject : null)
            {
                if (go == rect.gameObject)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public static class Resources
    {
        // only reached from uncalled code; assets come through Engine.LoadAsset
        public static Object Load(string path, Type systemTypeInstance)
        {
            // This returns null for every path, unlike Unity, which loads the asset stored at that
            // path in a Resources folder.
            return null;
        }
    }
}
