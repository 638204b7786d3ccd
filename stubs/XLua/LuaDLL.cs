// Stands in for XLua's LuaDLL: the few Lua C API calls the generated wraps make, handed on to KeraLua.
using System;
using KLua = KeraLua.Lua;

namespace XLua
{
    public enum LuaTypes
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TLIGHTUSERDATA = 2,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}

namespace XLua.LuaDLL
{
    public delegate int lua_CSFunction(IntPtr L);

    public static class Lua
    {
        public static int lua_gettop(IntPtr L)
        {
            return KLua.FromIntPtr(L).GetTop();
        }

        public static bool lua_toboolean(IntPtr L, int idx)
        {
            return KLua.FromIntPtr(L).ToBoolean(idx);
        }

        public static double lua_tonumber(IntPtr L, int idx)
        {
            return KLua.FromIntPtr(L).ToNumber(idx);
        }

        public static LuaTypes lua_type(IntPtr L, int idx)
        {
            return (LuaTypes)(int)KLua.FromIntPtr(L).Type(idx);
        }

        public static void lua_pushboolean(IntPtr L, bool b)
        {
            KLua.FromIntPtr(L).PushBoolean(b);
        }

        // like lua_tointeger: 0 for a number with a fraction
        public static int xlua_tointeger(IntPtr L, int idx)
        {
            return (int)KLua.FromIntPtr(L).ToInteger(idx);
        }

        public static uint xlua_touint(IntPtr L, int idx)
        {
            KLua lua = KLua.FromIntPtr(L);
            return lua.IsInteger(idx) ? (uint)lua.ToInteger(idx) : (uint)(long)lua.ToNumber(idx);
        }

        // No longjmp may cross managed frames: the message is kept and raised in Lua once the C# function has returned.
        public static int luaL_error(IntPtr L, string message)
        {
            ObjectTranslatorPool.Instance.Find(L).m_strError = message;
            return 0;
        }
    }
}
