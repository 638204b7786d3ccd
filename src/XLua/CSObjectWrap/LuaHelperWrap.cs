/*
 * Exposes the LuaHelper class to Lua scripts through xLua. __Register installs a constructor
 * callback and two static functions on the class table, and no instance members. Each callback
 * reads its arguments from the Lua stack, calls LuaHelper, and turns any C# exception into a Lua
 * error rather than letting it cross the native boundary.
 */
using System;
using System.Collections.Generic;
using XLua;

namespace XLua.CSObjectWrap
{
    public class LuaHelperWrap
    {
        public LuaHelperWrap()
        {
        }

        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(LuaHelper);
            // The zero counts mean no instance methods, getters or setters are registered, so the
            // object-side begin/end pair sets up empty metadata.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            Utils.BeginClassRegister(type, L, new XLua.LuaDLL.lua_CSFunction(__CreateInstance), 3, 0, 0);
			Utils.RegisterFunc(L, -4, "OpenIABInit", new XLua.LuaDLL.lua_CSFunction(_m_OpenIABInit_xlua_st_));
			Utils.RegisterFunc(L, -4, "SetItemForDict", new XLua.LuaDLL.lua_CSFunction(_m_SetItemForDict_xlua_st_));
			Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                int paramCount = XLua.LuaDLL.Lua.lua_gettop(L);
                // Exactly one Lua argument is accepted; any other count skips this block and
                // reaches the invalid-arguments error below.
                if (paramCount == 1)
                {
                    LuaHelper helper = new LuaHelper();
                    translator.Push(L, helper);
                    // Returning 1 tells Lua that one value, the new wrapped object, was pushed.
                    return 1;
                }
            }
            catch (Exception x)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + x);
            }
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to LuaHelper constructor!");
        }

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_OpenIABInit_xlua_st_(IntPtr L)
        {
            try
            {
                LuaHelper.OpenIABInit();
                // The static call takes no Lua arguments and leaves no results, so zero is
                // returned.
                return 0;
            }
            catch (Exception x)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + x);
            }
        }

		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int _m_SetItemForDict_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Stack slots 1, 2 and 3 hold the dictionary, key and value in that order; a
                // failed cast throws and is reported as a Lua error.
                System.Collections.IDictionary dict = (System.Collections.IDictionary)translator.GetObject(L, 1, typeof(System.Collections.IDictionary));
                object key = (object)translator.GetObject(L, 2, typeof(object));
                object value = (object)translator.GetObject(L, 3, typeof(object));
                LuaHelper.SetItemForDict(dict, key, value);
                return 0;
            }
            catch (Exception x)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + x);
            }
        }
    }
}
