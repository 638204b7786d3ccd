// Stands in for XLua's LuaEnv: one Lua state (KeraLua's Lua 5.4), its globals, DoString and require from Assets/Lua.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using KeraLua;
using KLua = KeraLua.Lua;

namespace XLua
{
    public class LuaEnv : IDisposable
    {
        static List<Action<LuaEnv, ObjectTranslator>> s_listIniters = new List<Action<LuaEnv, ObjectTranslator>>();

        internal KLua m_lua;
        internal ConcurrentQueue<int> m_queueReleased = new ConcurrentQueue<int>();
        public ObjectTranslator translator;
        public LuaTable Global;

        public IntPtr L
        {
            get { return m_lua.Handle; }
        }

        // Run for every LuaEnv when it is made (the wraps' registration).
        public static void AddIniter(Action<LuaEnv, ObjectTranslator> initer)
        {
            if (!s_listIniters.Contains(initer))
            {
                s_listIniters.Add(initer);
            }
        }

        public LuaEnv()
        {
            m_lua = new KLua();
            m_lua.Encoding = Encoding.UTF8;
            translator = new ObjectTranslator(this, m_lua);
            ObjectTranslatorPool.Instance.Add(L, translator);
            m_lua.PushGlobalTable();
            Global = new LuaTable(this, translator.MakeRef(m_lua, -1));
            m_lua.Pop(1);
            m_lua.RawGetInteger(LuaRegistry.Index, translator.m_nAddSearcherRef);
            translator.PushFunction(L, Searcher);
            m_lua.PCall(1, 0, 0);
            foreach (Action<LuaEnv, ObjectTranslator> initer in s_listIniters)
            {
                initer(this, translator);
            }
        }

        // package.searchers entry: Assets/Lua/<name>.lua under the host's project root.
        int Searcher(IntPtr L)
        {
            KLua lua = KLua.FromIntPtr(L);
            string name = lua.ToString(1, false);
            // Only this disk path is searched. XLua's own loaders, which read Resources and
            // StreamingAssets and run the loaders added with AddLoader, have no counterpart here.
            string path = Path.Combine(UnityEngine.Engine.ProjectRoot, "Assets", "Lua", name.Replace('.', '/') + ".lua");
            if (!File.Exists(path))
            {
                lua.PushString("\n\tno Assets/Lua/" + name.Replace('.', '/') + ".lua under " + UnityEngine.Engine.ProjectRoot);
                return 1;
            }
            if (lua.LoadBuffer(File.ReadAllBytes(path), "@" + path) != LuaStatus.OK)
            {
                return LuaDLL.Lua.luaL_error(L, "error loading module " + name + ": " + lua.ToString(-1, false));
            }
            lua.PushString(path);
            return 2;
        }

        // Indexes the value on top of the stack by key (metamethods included), leaving the result in its place.
        internal void IndexTop(string key)
        {
            m_lua.RawGetInteger(LuaRegistry.Index, translator.m_nGetRef);
            m_lua.Insert(-2);
            m_lua.PushString(key);
            if (m_lua.PCall(2, 1, 0) != LuaStatus.OK)
            {
                string strError = m_lua.ToString(-1, false);
                m_lua.Pop(1);
                throw new LuaException(strError);
            }
        }

        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            int nTop = m_lua.GetTop();
            m_lua.RawGetInteger(LuaRegistry.Index, translator.m_nTracebackRef);
            LuaStatus status = m_lua.LoadString(chunk, chunkName);
            if (status == LuaStatus.OK)
            {
                if (env != null)
                {
                    translator.Push(L, env);
                    m_lua.SetUpValue(-2, 1);
                }
                status = m_lua.PCall(0, -1, nTop + 1);
            }
            if (status != LuaStatus.OK)
            {
                string strError = m_lua.ToString(-1, false);
                m_lua.SetTop(nTop);
                throw new LuaException(strError);
            }
            object[] aResults = new object[m_lua.GetTop() - nTop - 1];
            for (int i = 0; i < aResults.Length; i++)
            {
                aResults[i] = translator.GetObject(L, nTop + 2 + i, typeof(object));
            }
            m_lua.SetTop(nTop);
            return aResults;
        }

        /// <summary>
        /// This closes the state unconditionally, whereas XLua's Dispose throws
        /// InvalidOperationException while delegates made from Lua functions are still referenced.
        /// </summary>
        public void Dispose()
        {
            if (m_lua == null)
            {
                return;
            }
            IntPtr ptr = L;
            m_lua.Close();
            ObjectTranslatorPool.Instance.Remove(ptr);
            m_lua = null;
            Global = null;
        }
    }
}
