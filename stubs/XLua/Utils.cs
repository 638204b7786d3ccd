// Stands in for XLua's Utils: what the generated wraps call to register a type's methods and its CS.<TypeName> class table.
using System;
using KeraLua;
using KLua = KeraLua.Lua;

namespace XLua
{
    public static class Utils
    {
        public const int OBJ_META_IDX = -4;
        public const int METHOD_IDX = -3;
        public const int GETTER_IDX = -2;
        public const int SETTER_IDX = -1;

        public const int CLS_IDX = -4;
        public const int CLS_META_IDX = -3;
        public const int CLS_GETTER_IDX = -2;
        public const int CLS_SETTER_IDX = -1;

        // Leaves meta, methods, getters, setters on the stack.
        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count,
            int getter_count, int setter_count, int type_id = -1)
        {
            KLua lua = KLua.FromIntPtr(L);
            lua.CreateTable(0, meta_count + 3);
            lua.CreateTable(0, method_count);
            lua.CreateTable(0, getter_count);
            lua.CreateTable(0, setter_count);
        }

        // The methods become the objects' __index; no wrap here registers getters, setters or indexers.
        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, LuaDLL.lua_CSFunction csIndexer,
            LuaDLL.lua_CSFunction csNewIndexer, Type base_type, LuaDLL.lua_CSFunction arrayIndexer, LuaDLL.lua_CSFunction arrayNewIndexer)
        {
            KLua lua = KLua.FromIntPtr(L);
            lua.PushCopy(METHOD_IDX);
            lua.SetField(OBJ_META_IDX - 1, "__index");
            // Getters, setters, indexers and base_type go unused and their tables are popped here,
            // unlike XLua, which builds the object's __index and __newindex from them.
            lua.Pop(3);
            translator.AddTypeMeta(L, type);
        }

        // Leaves the class table, its metatable, getters, setters on the stack.
        public static void BeginClassRegister(Type type, IntPtr L, LuaDLL.lua_CSFunction creator, int class_field_count,
            int static_getter_count, int static_setter_count)
        {
            KLua lua = KLua.FromIntPtr(L);
            lua.CreateTable(0, class_field_count);
            lua.CreateTable(0, 1);
            if (creator != null)
            {
                ObjectTranslatorPool.Instance.Find(L).PushFunction(L, creator);
                lua.SetField(-2, "__call");
            }
            lua.CreateTable(0, static_getter_count);
            lua.CreateTable(0, static_setter_count);
        }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            KLua lua = KLua.FromIntPtr(L);
            // Static getters and setters are dropped here, unlike XLua, which makes them the
            // class's __index and __newindex.
            lua.Pop(2);
            lua.SetMetaTable(-2);
            int nCls = lua.GetTop();
            // CS.<namespace>.<TypeName> = class table
            lua.GetGlobal("CS");
            string[] aNames = type.FullName.Split('.', '+');
            for (int i = 0; i < aNames.Length - 1; i++)
            {
                if (lua.GetField(-1, aNames[i]) != LuaType.Table)
                {
                    lua.Pop(1);
                    lua.NewTable();
                    lua.PushCopy(-1);
                    lua.SetField(-3, aNames[i]);
                }
                lua.Remove(-2);
            }
            lua.PushCopy(nCls);
            lua.SetField(-2, aNames[aNames.Length - 1]);
            lua.SetTop(nCls - 1);
        }

        public static void RegisterFunc(IntPtr L, int idx, string name, LuaDLL.lua_CSFunction func)
        {
            KLua lua = KLua.FromIntPtr(L);
            idx = lua.AbsIndex(idx);
            ObjectTranslatorPool.Instance.Find(L).PushFunction(L, func);
            lua.SetField(idx, name);
        }
    }
}
