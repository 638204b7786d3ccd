// Stands in for XLua's ObjectTranslator and ObjectTranslatorPool: C# objects as Lua userdata, values converted both ways.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using KeraLua;
using KLua = KeraLua.Lua;

namespace XLua
{
    public class ObjectTranslatorPool
    {
        public static readonly ObjectTranslatorPool Instance = new ObjectTranslatorPool();

        Dictionary<IntPtr, ObjectTranslator> m_mapTranslators = new Dictionary<IntPtr, ObjectTranslator>();

        internal void Add(IntPtr L, ObjectTranslator translator)
        {
            m_mapTranslators[L] = translator;
        }

        internal void Remove(IntPtr L)
        {
            m_mapTranslators.Remove(L);
        }

        public ObjectTranslator Find(IntPtr L)
        {
            ObjectTranslator translator;
            if (!m_mapTranslators.TryGetValue(L, out translator))
            {
                m_mapTranslators.TryGetValue(KLua.FromIntPtr(L).MainThread.Handle, out translator);
            }
            return translator;
        }
    }

    /// <summary>
    /// The boot chunk sets Lua's CS global to an empty plain table, so Lua reaches only what is
    /// stored into it. In XLua, CS.&lt;namespace&gt;.&lt;type&gt; finds any loaded C# type through
    /// reflection.
    /// </summary>
    public class ObjectTranslator
    {
        // Lua side of the bridge: a function raising the error a C# function left with luaL_error (see Trampoline).
        const string BOOT_CHUNK = @"
local sentinel = {}
local rawequal, error, select = rawequal, error, select
local function check(...)
    if rawequal((...), sentinel) then
        error(select(2, ...), 2)
    end
    return ...
end
local function wrap(f)
    return function(...) return check(f(...)) end
end
local function addSearcher(f)
    table.insert(package.searchers, 2, f)
end
local function get(t, k)
    return t[k]
end
local function set(t, k, v)
    t[k] = v
end
CS = {}
return sentinel, wrap, addSearcher, get, set, debug.traceback, setmetatable({}, { __mode = 'v' })";

        static readonly LuaFunction s_fnTrampoline = Trampoline;
        static readonly LuaFunction s_fnCollect = CollectObject;
        static readonly LuaFunction s_fnToString = ObjectToString;
        static readonly Dictionary<Type, Func<LuaFunctionRef, Delegate>> s_mapDelegateMakers = new Dictionary<Type, Func<LuaFunctionRef, Delegate>>();

        internal LuaEnv m_luaEnv;
        internal string m_strError;
        internal int m_nSentinelRef;
        internal int m_nWrapRef;
        internal int m_nAddSearcherRef;
        internal int m_nGetRef;
        internal int m_nSetRef;
        internal int m_nTracebackRef;
        int m_nCacheRef;
        int m_nCommonMetaRef;
        int m_nNextObjectId;
        List<LuaDLL.lua_CSFunction> m_listFunctions = new List<LuaDLL.lua_CSFunction>();
        Dictionary<int, object> m_mapObjects = new Dictionary<int, object>();
        Dictionary<object, int> m_mapObjectIds = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        Dictionary<Type, int> m_mapTypeMetas = new Dictionary<Type, int>();

        internal ObjectTranslator(LuaEnv luaEnv, KLua lua)
        {
            m_luaEnv = luaEnv;
            int nTop = lua.GetTop();
            if (lua.LoadString(BOOT_CHUNK, "xlua_boot") != LuaStatus.OK || lua.PCall(0, 7, 0) != LuaStatus.OK)
            {
                throw new LuaException(lua.ToString(-1, false));
            }
            m_nCacheRef = lua.Ref(LuaRegistry.Index);
            m_nTracebackRef = lua.Ref(LuaRegistry.Index);
            m_nSetRef = lua.Ref(LuaRegistry.Index);
            m_nGetRef = lua.Ref(LuaRegistry.Index);
            m_nAddSearcherRef = lua.Ref(LuaRegistry.Index);
            m_nWrapRef = lua.Ref(LuaRegistry.Index);
            m_nSentinelRef = lua.Ref(LuaRegistry.Index);
            lua.CreateTable(0, 2);
            AddTypeMeta(lua.Handle, null);
            lua.SetTop(nTop);
        }

        // Calls a C# function for Lua; an error it flagged goes back as (sentinel, message) for the Lua wrapper to raise.
        static int Trampoline(IntPtr L)
        {
            KLua lua = KLua.FromIntPtr(L);
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaDLL.lua_CSFunction fn = translator.m_listFunctions[(int)lua.ToInteger(KLua.UpValueIndex(1))];
            int nResults;
            try
            {
                nResults = fn(L);
            }
            catch (Exception e)
            {
                nResults = LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            if (translator.m_strError == null)
            {
                return nResults;
            }
            lua.RawGetInteger(LuaRegistry.Index, translator.m_nSentinelRef);
            lua.PushString(translator.m_strError);
            translator.m_strError = null;
            return 2;
        }

        static int CollectObject(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            int nId = Marshal.ReadInt32(KLua.FromIntPtr(L).ToUserData(1));
            object o;
            if (translator != null && translator.m_mapObjects.Remove(nId, out o))
            {
                int nCurId;
                if (o != null && translator.m_mapObjectIds.TryGetValue(o, out nCurId) && nCurId == nId)
                {
                    translator.m_mapObjectIds.Remove(o);
                }
            }
            return 0;
        }

        static int ObjectToString(IntPtr L)
        {
            KLua lua = KLua.FromIntPtr(L);
            object o = ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
            string str;
            try
            {
                // Only ToString() is pushed, whereas XLua's __tostring for a C# object appends a
                // colon and the object's hash code.
                str = o == null ? "null" : o.ToString();
            }
            catch (Exception)
            {
                str = o.GetType().FullName;
            }
            lua.PushString(str);
            return 1;
        }

        // Takes the metatable on top of the stack as the one for objects of this type (null: any other type).
        internal void AddTypeMeta(IntPtr L, Type type)
        {
            KLua lua = KLua.FromIntPtr(L);
            lua.PushCFunction(s_fnCollect);
            lua.SetField(-2, "__gc");
            lua.PushCFunction(s_fnToString);
            lua.SetField(-2, "__tostring");
            int nRef = lua.Ref(LuaRegistry.Index);
            if (type == null)
            {
                m_nCommonMetaRef = nRef;
            }
            else
            {
                m_mapTypeMetas[type] = nRef;
            }
        }

        int GetTypeMeta(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                int nRef;
                if (m_mapTypeMetas.TryGetValue(t, out nRef))
                {
                    return nRef;
                }
            }
            return m_nCommonMetaRef;
        }

        internal int MakeRef(KLua lua, int idx)
        {
            int nOldRef;
            while (m_luaEnv.m_queueReleased.TryDequeue(out nOldRef))
            {
                lua.Unref(LuaRegistry.Index, nOldRef);
            }
            lua.PushCopy(idx);
            return lua.Ref(LuaRegistry.Index);
        }

        // Pushes a Lua function calling fn; the delegate is kept for the life of the LuaEnv.
        public void PushFunction(IntPtr L, LuaDLL.lua_CSFunction fn)
        {
            KLua lua = KLua.FromIntPtr(L);
            m_listFunctions.Add(fn);
            lua.RawGetInteger(LuaRegistry.Index, m_nWrapRef);
            lua.PushInteger(m_listFunctions.Count - 1);
            lua.PushCClosure(s_fnTrampoline, 1);
            lua.PCall(1, 1, 0);
        }

        void PushDelegate(IntPtr L, Delegate d)
        {
            ParameterInfo[] aParams = d.GetType().GetMethod("Invoke").GetParameters();
            bool bReturns = d.GetType().GetMethod("Invoke").ReturnType != typeof(void);
            PushFunction(L, (IntPtr L2) =>
            {
                object[] aArgs = new object[aParams.Length];
                for (int i = 0; i < aParams.Length; i++)
                {
                    aArgs[i] = GetObject(L2, i + 1, aParams[i].ParameterType);
                }
                object ret;
                try
                {
                    ret = d.DynamicInvoke(aArgs);
                }
                catch (TargetInvocationException e)
                {
                    return LuaDLL.Lua.luaL_error(L2, "c# exception:" + e.InnerException);
                }
                if (!bReturns)
                {
                    return 0;
                }
                Push(L2, ret);
                return 1;
            });
        }

        public void Push(IntPtr L, object o)
        {
            KLua lua = KLua.FromIntPtr(L);
            if (o == null)
            {
                lua.PushNil();
                return;
            }
            if (o is LuaBase)
            {
                lua.RawGetInteger(LuaRegistry.Index, ((LuaBase)o).m_nRef);
                return;
            }
            // A delegate reaches Lua as a new plain Lua function on every push, so type() gives
            // 'function' and the same delegate pushed twice gives two unequal values. XLua pushes
            // a delegate as cached userdata, called through __call and combined with + and -.
            if (o is Delegate)
            {
                PushDelegate(L, (Delegate)o);
                return;
            }
            // Enums reach Lua as plain integers here, whereas XLua pushes an enum value as
            // userdata.
            if (o is Enum)
            {
                lua.PushInteger(Convert.ToInt64(o));
                return;
            }
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.Boolean:
                    lua.PushBoolean((bool)o);
                    return;
                case TypeCode.String:
                    lua.PushString((string)o);
                    return;
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    // A ulong above long.MaxValue makes Convert.ToInt64 throw OverflowException,
                    // whereas XLua pushes such a value with all 64 bits through its uint64
                    // support.
                    lua.PushInteger(Convert.ToInt64(o));
                    return;
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    lua.PushNumber(Convert.ToDouble(o));
                    return;
            }
            PushUserData(lua, o);
        }

        // One userdata per live reference object, so the same object is the same Lua value.
        void PushUserData(KLua lua, object o)
        {
            bool bRef = !o.GetType().IsValueType;
            int nId;
            if (bRef && m_mapObjectIds.TryGetValue(o, out nId))
            {
                lua.RawGetInteger(LuaRegistry.Index, m_nCacheRef);
                if (lua.RawGetInteger(-1, nId) == LuaType.UserData)
                {
                    lua.Remove(-2);
                    return;
                }
                lua.Pop(2);
            }
            nId = ++m_nNextObjectId;
            m_mapObjects[nId] = o;
            if (bRef)
            {
                m_mapObjectIds[o] = nId;
            }
            Marshal.WriteInt32(lua.NewUserData(4), nId);
            lua.RawGetInteger(LuaRegistry.Index, GetTypeMeta(o.GetType()));
            lua.SetMetaTable(-2);
            lua.RawGetInteger(LuaRegistry.Index, m_nCacheRef);
            lua.PushCopy(-2);
            lua.RawSetInteger(-2, nId);
            lua.Pop(1);
        }

        public object FastGetCSObj(IntPtr L, int idx)
        {
            KLua lua = KLua.FromIntPtr(L);
            if (lua.Type(idx) != LuaType.UserData)
            {
                return null;
            }
            object o;
            m_mapObjects.TryGetValue(Marshal.ReadInt32(lua.ToUserData(idx)), out o);
            return o;
        }

        public void Get<T>(IntPtr L, int idx, out T v)
        {
            v = (T)GetObject(L, idx, typeof(T));
        }

        public T GetDelegate<T>(IntPtr L, int idx) where T : class
        {
            return GetObject(L, idx, typeof(T)) as T;
        }

        public bool Assignable<T>(IntPtr L, int idx)
        {
            return Assignable(L, idx, typeof(T));
        }

        static Type GetElementType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return type.GetGenericArguments()[0];
            }
            return null;
        }

        static bool IsStruct(Type type)
        {
            return type.IsValueType && !type.IsPrimitive && !type.IsEnum && type != typeof(decimal);
        }

        static bool IsNumeric(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum)
            {
                return true;
            }
            TypeCode code = Type.GetTypeCode(type);
            return code >= TypeCode.SByte && code <= TypeCode.Decimal;
        }

        public bool Assignable(IntPtr L, int idx, Type type)
        {
            KLua lua = KLua.FromIntPtr(L);
            if (type == typeof(object))
            {
                return true;
            }
            switch (lua.Type(idx))
            {
                case LuaType.None:
                case LuaType.Nil:
                    return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
                case LuaType.Number:
                    return IsNumeric(type);
                case LuaType.String:
                    return type == typeof(string);
                case LuaType.Boolean:
                    return type == typeof(bool);
                case LuaType.Table:
                    return type == typeof(LuaTable) || GetElementType(type) != null || IsStruct(type);
                case LuaType.Function:
                    return typeof(Delegate).IsAssignableFrom(type);
                case LuaType.UserData:
                    return type.IsInstanceOfType(FastGetCSObj(L, idx));
            }
            return false;
        }

        // The Lua value at idx as a C# value of the type; nil or a value that doesn't fit gives default.
        public object GetObject(IntPtr L, int idx, Type type)
        {
            KLua lua = KLua.FromIntPtr(L);
            idx = lua.AbsIndex(idx);
            LuaType luaType = lua.Type(idx);
            if (type == typeof(bool))
            {
                return lua.ToBoolean(idx);
            }
            switch (luaType)
            {
                case LuaType.Number:
                    if (type == typeof(object))
                    {
                        if (!lua.IsInteger(idx))
                        {
                            return lua.ToNumber(idx);
                        }
                        long n = lua.ToInteger(idx);
                        return n >= int.MinValue && n <= int.MaxValue ? (object)(int)n : n;
                    }
                    if (IsNumeric(type))
                    {
                        return ToNumber(lua, idx, Nullable.GetUnderlyingType(type) ?? type);
                    }
                    if (type == typeof(string))
                    {
                        return lua.ToString(idx, false);
                    }
                    break;
                case LuaType.String:
                    if (type == typeof(string) || type == typeof(object))
                    {
                        return lua.ToString(idx, false);
                    }
                    if (IsNumeric(type))
                    {
                        return ToNumber(lua, idx, Nullable.GetUnderlyingType(type) ?? type);
                    }
                    break;
                case LuaType.Boolean:
                    if (type == typeof(object))
                    {
                        return lua.ToBoolean(idx);
                    }
                    break;
                case LuaType.Table:
                    if (type == typeof(LuaTable) || type == typeof(object))
                    {
                        return new LuaTable(m_luaEnv, MakeRef(lua, idx));
                    }
                    if (GetElementType(type) != null)
                    {
                        return ToList(L, lua, idx, type);
                    }
                    if (IsStruct(type))
                    {
                        return ToStruct(L, lua, idx, type);
                    }
                    break;
                case LuaType.Function:
                    if (typeof(Delegate).IsAssignableFrom(type))
                    {
                        return GetDelegateMaker(type)(new LuaFunctionRef(m_luaEnv, MakeRef(lua, idx)));
                    }
                    break;
                case LuaType.UserData:
                    object o = FastGetCSObj(L, idx);
                    if (type.IsInstanceOfType(o))
                    {
                        return o;
                    }
                    break;
            }
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        static object ToNumber(KLua lua, int idx, Type type)
        {
            if (type.IsEnum)
            {
                return Enum.ToObject(type, lua.ToInteger(idx));
            }
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return Convert.ChangeType(lua.ToNumber(idx), type);
            }
            // Convert.ChangeType checks the range, so 300 asked for as a byte throws
            // OverflowException, whereas XLua's casters use plain casts that do not throw.
            return Convert.ChangeType(lua.ToInteger(idx), type);
        }

        object ToList(IntPtr L, KLua lua, int idx, Type type)
        {
            Type typeElement = GetElementType(type);
            int nCount = (int)lua.RawLen(idx);
            IList list = type.IsArray ? Array.CreateInstance(typeElement, nCount) : (IList)Activator.CreateInstance(type);
            for (int i = 0; i < nCount; i++)
            {
                lua.RawGetInteger(idx, i + 1);
                object v = GetObject(L, -1, typeElement);
                lua.Pop(1);
                if (type.IsArray)
                {
                    list[i] = v;
                }
                else
                {
                    list.Add(v);
                }
            }
            return list;
        }

        // A struct (Vector3, Color ...) from a table of its field names.
        object ToStruct(IntPtr L, KLua lua, int idx, Type type)
        {
            object o = Activator.CreateInstance(type);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                lua.PushString(field.Name);
                if (lua.RawGet(idx) != LuaType.Nil)
                {
                    field.SetValue(o, GetObject(L, -1, field.FieldType));
                }
                lua.Pop(1);
            }
            return o;
        }

        // Builds, once per delegate type, a maker of delegates that call a Lua function.
        static Func<LuaFunctionRef, Delegate> GetDelegateMaker(Type type)
        {
            Func<LuaFunctionRef, Delegate> fnMaker;
            if (s_mapDelegateMakers.TryGetValue(type, out fnMaker))
            {
                return fnMaker;
            }
            MethodInfo invoke = type.GetMethod("Invoke");
            ParameterExpression exprFunction = Expression.Parameter(typeof(LuaFunctionRef));
            ParameterExpression[] aParams = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
            Expression exprCall = Expression.Call(exprFunction, typeof(LuaFunctionRef).GetMethod("Call"),
                Expression.NewArrayInit(typeof(object), aParams.Select(p => Expression.Convert(p, typeof(object)))),
                Expression.Constant(invoke.ReturnType, typeof(Type)));
            if (invoke.ReturnType != typeof(void))
            {
                exprCall = Expression.Convert(exprCall, invoke.ReturnType);
            }
            fnMaker = Expression.Lambda<Func<LuaFunctionRef, Delegate>>(Expression.Lambda(type, exprCall, aParams), exprFunction).Compile();
            s_mapDelegateMakers[type] = fnMaker;
            return fnMaker;
        }
    }
}
