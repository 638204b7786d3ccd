using System.Runtime.CompilerServices;
using XLua;

namespace XLua.CSObjectWrap
{
    // Registers the generated wraps with every LuaEnv; runs when the game assembly loads, before the first LuaEnv.
    public static class XLuaGenAutoRegister
    {
#pragma warning disable CA2255
        [ModuleInitializer]
#pragma warning restore CA2255
        public static void Init()
        {
            LuaEnv.AddIniter(RegisterWraps);
        }

        static void RegisterWraps(LuaEnv luaenv, ObjectTranslator translator)
        {
            LTDescrWrap.__Register(luaenv.L);
            LuaHelperWrap.__Register(luaenv.L);
        }
    }
}
