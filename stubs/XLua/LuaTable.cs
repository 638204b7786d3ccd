// Stands in for XLua's LuaBase, LuaTable and LuaException: Lua tables and functions held from C# by registry reference.
using System;
using KeraLua;
using KLua = KeraLua.Lua;

namespace XLua
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Unlike XLua's LuaBase, this one is not IDisposable, so a registry slot is queued only when
    /// the finalizer runs. XLua also lets a caller dispose it and frees queued slots in
    /// LuaEnv.Tick.
    /// </summary>
    public abstract class LuaBase
    {
        internal LuaEnv m_luaEnv;
        internal int m_nRef;

        internal LuaBase(LuaEnv luaEnv, int nRef)
        {
            m_luaEnv = luaEnv;
            m_nRef = nRef;
        }

        // The registry slot is freed by the Lua thread at its next reference.
        ~LuaBase()
        {
            m_luaEnv.m_queueReleased.Enqueue(m_nRef);
        }
    }

    public class LuaTable : LuaBase
    {
        internal LuaTable(LuaEnv luaEnv, int nRef) : base(luaEnv, nRef)
        {
        }

        public T Get<T>(string key)
        {
            KLua lua = m_luaEnv.m_lua;
            int nTop = lua.GetTop();
            lua.RawGetInteger(LuaRegistry.Index, m_nRef);
            m_luaEnv.IndexTop(key);
            // A nil read as a value type yields that type's default here, whereas XLua's Get
            // throws InvalidCastException.
            T v = (T)m_luaEnv.translator.GetObject(lua.Handle, -1, typeof(T));
            lua.SetTop(nTop);
            return v;
        }

        // A value found by walking the dotted path, e.g. "DBHandler.getCoin".
        public T GetInPath<T>(string path)
        {
            KLua lua = m_luaEnv.m_lua;
            int nTop = lua.GetTop();
            lua.RawGetInteger(LuaRegistry.Index, m_nRef);
            foreach (string key in path.Split('.'))
            {
                if (lua.IsNil(-1))
                {
                    break;
                }
                m_luaEnv.IndexTop(key);
            }
            T v = (T)m_luaEnv.translator.GetObject(lua.Handle, -1, typeof(T));
            lua.SetTop(nTop);
            return v;
        }

        public void Set<TKey, TValue>(TKey key, TValue value)
        {
            KLua lua = m_luaEnv.m_lua;
            int nTop = lua.GetTop();
            lua.RawGetInteger(LuaRegistry.Index, m_luaEnv.translator.m_nSetRef);
            lua.RawGetInteger(LuaRegistry.Index, m_nRef);
            m_luaEnv.translator.Push(lua.Handle, key);
            m_luaEnv.translator.Push(lua.Handle, value);
            LuaStatus status = lua.PCall(3, 0, 0);
            string strError = status == LuaStatus.OK ? null : lua.ToString(-1, false);
            lua.SetTop(nTop);
            if (strError != null)
            {
                throw new LuaException(strError);
            }
        }
    }

    // What a delegate made from a Lua function calls.
    public class LuaFunctionRef : LuaBase
    {
        internal LuaFunctionRef(LuaEnv luaEnv, int nRef) : base(luaEnv, nRef)
        {
        }

        public object Call(object[] aArgs, Type typeReturn)
        {
            KLua lua = m_luaEnv.m_lua;
            ObjectTranslator translator = m_luaEnv.translator;
            int nTop = lua.GetTop();
            lua.RawGetInteger(LuaRegistry.Index, translator.m_nTracebackRef);
            lua.RawGetInteger(LuaRegistry.Index, m_nRef);
            foreach (object o in aArgs)
            {
                translator.Push(lua.Handle, o);
            }
            if (lua.PCall(aArgs.Length, 1, nTop + 1) != LuaStatus.OK)
            {
                string strError = lua.ToString(-1, false);
                lua.SetTop(nTop);
                throw new LuaException(strError);
            }
            object ret = typeReturn == typeof(void) ? null : translator.GetObject(lua.Handle, -1, typeReturn);
            lua.SetTop(nTop);
            return ret;
        }
    }
}
