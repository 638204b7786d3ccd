/*
 * Exposes LTDescr's members to Lua through xLua. __Register maps each Lua method name to a static
 * wrapper and installs __CreateInstance as the constructor. Each wrapper runs when Lua calls that
 * name: it finds the ObjectTranslator for the state, reads the receiver from stack slot 1 and any
 * argument from slot 2, calls the matching LTDescr method, and pushes the result back. Overloaded
 * wrappers choose a target by argument count and the type in slot 2, testing candidates in a fixed
 * order. Exceptions are caught inside each wrapper and raised as Lua errors, and the returned int
 * is the number of values left for Lua.
 */
using System;
using UnityEngine;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public partial class LTDescrWrap
    {
        /// <summary>
        /// Runs once per Lua state that needs LTDescr. The instance side is opened, filled with
        /// name-to-wrapper bindings and closed, and then the class side is opened and closed with
        /// the constructor. The RegisterFunc calls must stay between BeginObjectRegister and
        /// EndObjectRegister to belong to that registration.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(LTDescr);
            // The 84 passed here equals the number of RegisterFunc calls that follow, so adding or
            // removing a binding changes that count. The other numeric arguments are passed
            // through as written.
            Utils.BeginObjectRegister(type, L, translator, 0, 84, 0, 0, -1);
            // Binds the Lua name under METHOD_IDX to its wrapper, so d:updateNow() in Lua reaches
            // _m_updateNow with d in slot 1.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "updateNow", new XLua.LuaDLL.lua_CSFunction(_m_updateNow));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "updateInternal", new XLua.LuaDLL.lua_CSFunction(_m_updateInternal));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "callOnCompletes", new XLua.LuaDLL.lua_CSFunction(_m_callOnCompletes));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setFromColor", new XLua.LuaDLL.lua_CSFunction(_m_setFromColor));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "pause", new XLua.LuaDLL.lua_CSFunction(_m_pause));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "resume", new XLua.LuaDLL.lua_CSFunction(_m_resume));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setAxis", new XLua.LuaDLL.lua_CSFunction(_m_setAxis));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setDelay", new XLua.LuaDLL.lua_CSFunction(_m_setDelay));
            // One Lua name covers both C# setEase overloads; the overload is chosen inside
            // _m_setEase at call time, not here.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEase", new XLua.LuaDLL.lua_CSFunction(_m_setEase));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseLinear", new XLua.LuaDLL.lua_CSFunction(_m_setEaseLinear));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseSpring", new XLua.LuaDLL.lua_CSFunction(_m_setEaseSpring));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInQuad", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInQuad));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseOutQuad", new XLua.LuaDLL.lua_CSFunction(_m_setEaseOutQuad));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInOutQuad", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInOutQuad));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInCubic", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInCubic));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseOutCubic", new XLua.LuaDLL.lua_CSFunction(_m_setEaseOutCubic));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInOutCubic", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInOutCubic));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInQuart", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInQuart));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseOutQuart", new XLua.LuaDLL.lua_CSFunction(_m_setEaseOutQuart));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInOutQuart", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInOutQuart));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInQuint", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInQuint));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseOutQuint", new XLua.LuaDLL.lua_CSFunction(_m_setEaseOutQuint));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInOutQuint", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInOutQuint));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInSine", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInSine));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseOutSine", new XLua.LuaDLL.lua_CSFunction(_m_setEaseOutSine));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInOutSine", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInOutSine));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInExpo", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInExpo));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseOutExpo", new XLua.LuaDLL.lua_CSFunction(_m_setEaseOutExpo));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInOutExpo", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInOutExpo));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInCirc", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInCirc));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseOutCirc", new XLua.LuaDLL.lua_CSFunction(_m_setEaseOutCirc));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInOutCirc", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInOutCirc));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInBounce", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInBounce));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseOutBounce", new XLua.LuaDLL.lua_CSFunction(_m_setEaseOutBounce));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInOutBounce", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInOutBounce));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInBack", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInBack));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseOutBack", new XLua.LuaDLL.lua_CSFunction(_m_setEaseOutBack));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInOutBack", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInOutBack));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInElastic", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInElastic));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseOutElastic", new XLua.LuaDLL.lua_CSFunction(_m_setEaseOutElastic));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseInOutElastic", new XLua.LuaDLL.lua_CSFunction(_m_setEaseInOutElastic));
            // Each Lua name matches its wrapper's name minus the _m_ prefix. Pairing a name with
            // the wrong wrapper would still compile but route Lua calls to the wrong method.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEasePunch", new XLua.LuaDLL.lua_CSFunction(_m_setEasePunch));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setEaseShake", new XLua.LuaDLL.lua_CSFunction(_m_setEaseShake));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setOvershoot", new XLua.LuaDLL.lua_CSFunction(_m_setOvershoot));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setPeriod", new XLua.LuaDLL.lua_CSFunction(_m_setPeriod));
            // setTo and setFrom are also registered once each; their wrappers do the overload
            // selection.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setTo", new XLua.LuaDLL.lua_CSFunction(_m_setTo));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setFrom", new XLua.LuaDLL.lua_CSFunction(_m_setFrom));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setDiff", new XLua.LuaDLL.lua_CSFunction(_m_setDiff));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setHasInitialized", new XLua.LuaDLL.lua_CSFunction(_m_setHasInitialized));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setId", new XLua.LuaDLL.lua_CSFunction(_m_setId));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setPassed", new XLua.LuaDLL.lua_CSFunction(_m_setPassed));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setTime", new XLua.LuaDLL.lua_CSFunction(_m_setTime));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setSpeed", new XLua.LuaDLL.lua_CSFunction(_m_setSpeed));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setRepeat", new XLua.LuaDLL.lua_CSFunction(_m_setRepeat));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setLoopType", new XLua.LuaDLL.lua_CSFunction(_m_setLoopType));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setUseEstimatedTime", new XLua.LuaDLL.lua_CSFunction(_m_setUseEstimatedTime));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setIgnoreTimeScale", new XLua.LuaDLL.lua_CSFunction(_m_setIgnoreTimeScale));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setUseFrames", new XLua.LuaDLL.lua_CSFunction(_m_setUseFrames));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setUseManualTime", new XLua.LuaDLL.lua_CSFunction(_m_setUseManualTime));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setLoopCount", new XLua.LuaDLL.lua_CSFunction(_m_setLoopCount));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setLoopOnce", new XLua.LuaDLL.lua_CSFunction(_m_setLoopOnce));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setLoopClamp", new XLua.LuaDLL.lua_CSFunction(_m_setLoopClamp));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setLoopPingPong", new XLua.LuaDLL.lua_CSFunction(_m_setLoopPingPong));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setOnComplete", new XLua.LuaDLL.lua_CSFunction(_m_setOnComplete));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setOnCompleteParam", new XLua.LuaDLL.lua_CSFunction(_m_setOnCompleteParam));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setOnUpdate", new XLua.LuaDLL.lua_CSFunction(_m_setOnUpdate));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setOnUpdateRatio", new XLua.LuaDLL.lua_CSFunction(_m_setOnUpdateRatio));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setOnUpdateObject", new XLua.LuaDLL.lua_CSFunction(_m_setOnUpdateObject));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setOnUpdateVector2", new XLua.LuaDLL.lua_CSFunction(_m_setOnUpdateVector2));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setOnUpdateVector3", new XLua.LuaDLL.lua_CSFunction(_m_setOnUpdateVector3));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setOnUpdateColor", new XLua.LuaDLL.lua_CSFunction(_m_setOnUpdateColor));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setOnUpdateParam", new XLua.LuaDLL.lua_CSFunction(_m_setOnUpdateParam));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setOrientToPath", new XLua.LuaDLL.lua_CSFunction(_m_setOrientToPath));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setOrientToPath2d", new XLua.LuaDLL.lua_CSFunction(_m_setOrientToPath2d));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setRect", new XLua.LuaDLL.lua_CSFunction(_m_setRect));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setPath", new XLua.LuaDLL.lua_CSFunction(_m_setPath));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setPoint", new XLua.LuaDLL.lua_CSFunction(_m_setPoint));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setDestroyOnComplete", new XLua.LuaDLL.lua_CSFunction(_m_setDestroyOnComplete));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setAudio", new XLua.LuaDLL.lua_CSFunction(_m_setAudio));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setOnCompleteOnRepeat", new XLua.LuaDLL.lua_CSFunction(_m_setOnCompleteOnRepeat));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setOnCompleteOnStart", new XLua.LuaDLL.lua_CSFunction(_m_setOnCompleteOnStart));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setSprites", new XLua.LuaDLL.lua_CSFunction(_m_setSprites));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setFrameRate", new XLua.LuaDLL.lua_CSFunction(_m_setFrameRate));
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "setOnStart", new XLua.LuaDLL.lua_CSFunction(_m_setOnStart));
            // Closes the instance-method registration that the RegisterFunc calls above were added
            // to.
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            // Class side: __CreateInstance becomes the function Lua calls to build a new LTDescr.
            Utils.BeginClassRegister(type, L, new XLua.LuaDLL.lua_CSFunction(__CreateInstance), 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// Builds a new LTDescr only when exactly one value is on the Lua stack. With any other
        /// count, the try block finishes without returning and control falls through to the
        /// invalid-arguments error below. On success, the new object is the single result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The test is strict equality, so two values on the stack (for example, one extra
                // argument) skip construction.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    LTDescr csRet = new LTDescr();
                    translator.Push(L, csRet);
                    return 1;
                }
            } catch (System.Exception e) {
                // Concatenating the exception calls e.ToString(), so the Lua error text holds the
                // exception type, message and stack trace after the prefix.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            // Reached only when the stack-size test failed, for example with two values on the
            // stack.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to LTDescr constructor!");
        }

        /// <summary>
        /// Wraps updateNow, which takes no arguments. Colon syntax in Lua (d:updateNow()) puts the
        /// receiver d in slot 1, which is the only slot read.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_updateNow(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                // A value that is not an LTDescr makes this cast throw InvalidCastException. A
                // null receiver passes the cast but throws NullReferenceException on the call
                // below, and both end in the catch.
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.updateNow(  );
                translator.Push(L, csRet);
                    
                
                // One result: the LTDescr returned by updateNow, placed on the stack by Push.
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Unlike the builder wrappers, this one returns a plain Lua boolean instead of an object,
        /// so Lua code receives true or false.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_updateInternal(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    bool csRet = __cs_this.updateInternal(  );
                // The bool is pushed directly with lua_pushboolean; the translator is used here
                // only to fetch the receiver.
                LuaDLL.Lua.lua_pushboolean(L, csRet);
                
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Calls callOnCompletes only for its side effects and returns 0, so x =
        /// d:callOnCompletes() in Lua leaves x nil.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_callOnCompletes(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                __cs_this.callOnCompletes(  );
                
                
                
                // Zero results: nothing this wrapper pushed is handed back to Lua.
                return 0;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Reads a UnityEngine.Color from slot 2 into a local with translator.Get before calling
        /// setFromColor; the receiver stays in slot 1.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setFromColor(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                UnityEngine.Color _col;translator.Get(L, 2, out _col);
                    LTDescr csRet = __cs_this.setFromColor( _col );
                translator.Push(L, csRet);
                    
                
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Wraps pause. The wrapper keeps no state of its own, so what pausing means depends
        /// entirely on LTDescr.pause.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_pause(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.pause(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Neither this wrapper nor pause checks the argument count, so d:resume(true) ignores the
        /// extra value and behaves like d:resume().
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_resume(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.resume(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// The Vector3 in slot 2 is copied into the local _axis by translator.Get, and that local
        /// is what setAxis receives.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setAxis(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                UnityEngine.Vector3 _axis;translator.Get(L, 2, out _axis);
                    LTDescr csRet = __cs_this.setAxis( _axis );
                translator.Push(L, csRet);
                    
                
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Passes the delay as a float. lua_tonumber yields 0 for values that are neither numbers
        /// nor numeric strings, so d:setDelay() or d:setDelay({}) calls setDelay(0) instead of
        /// failing.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setDelay(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                // Lua numbers arrive as doubles, and the cast to float rounds them. For example,
                // 0.1 becomes about 0.100000001, and 1e40, beyond float range, becomes positive
                // infinity.
                float _delay = (float)LuaDLL.Lua.lua_tonumber(L, 2);
                    LTDescr csRet = __cs_this.setDelay( _delay );
                translator.Push(L, csRet);
                    
                
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Overloaded entry point: dispatches on slot 2 to setEase(LeanTweenType) or
        /// setEase(AnimationCurve), and raises an error if neither fits.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEase(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
            
            
            // lua_gettop counts the receiver too, so 2 means exactly one argument after it.
            // d:setEase(x, y) gives 3 and matches neither branch.
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
                // The enum test runs first, so a value that both checks accepted would go to the
                // LeanTweenType overload.
                if(__gen_param_count == 2&& translator.Assignable<LeanTweenType>(L, 2))
                {
                    LeanTweenType _easeType;translator.Get(L, 2, out _easeType);
                    
                        LTDescr csRet = __cs_this.setEase( _easeType );
                        translator.Push(L, csRet);
                    
                    
                    
                    return 1;
                }
                // AnimationCurve is a class, so it is fetched with GetObject and a cast instead of
                // the struct-filling Get used for the enum.
                if(__gen_param_count == 2&& translator.Assignable<UnityEngine.AnimationCurve>(L, 2))
                {
                    UnityEngine.AnimationCurve _easeCurve = (UnityEngine.AnimationCurve)translator.GetObject(L, 2, typeof(UnityEngine.AnimationCurve));
                    
                        LTDescr csRet = __cs_this.setEase( _easeCurve );
                        translator.Push(L, csRet);
                    
                    
                    
                    return 1;
                }
                
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            // Reached when neither branch matched. The try block has no return for that case, so
            // control leaves it and raises this error.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to LTDescr.setEase!");
        }
        
        /// <summary>
        /// No-argument ease selector. Because the returned LTDescr is pushed,
        /// d:setEaseLinear():setDelay(1) chains through this wrapper and _m_setDelay.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseLinear(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseLinear(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                // Errors raised inside setEaseLinear surface in Lua with the "c# exception:"
                // prefix instead of escaping as managed exceptions.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Same shape as setEaseLinear: only the receiver is read, and the Lua name alone decides
        /// which ease is applied.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseSpring(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseSpring(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// The translator is looked up from L on every call instead of being kept in a field, so
        /// the wrapper serves whichever Lua state invoked it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInQuad(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInQuad(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Static and marked with MonoPInvokeCallback because native Lua code invokes it through a
        /// lua_CSFunction delegate, the type named in the attribute.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseOutQuad(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseOutQuad(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Returning 1 after Push tells Lua that the one value on top of the stack, the LTDescr, is
        /// the call's result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInOutQuad(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInOutQuad(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Only slot 1 is read. Extra values in slot 2 onward stay on the stack and do not affect
        /// setEaseInCubic.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInCubic(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInCubic(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// No parameter reaches setEaseOutCubic, so the curve is fixed by the registered name this
        /// wrapper sits under.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseOutCubic(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseOutCubic(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// d:setEaseInOutCubic() always lands here because the registration table, not any
        /// argument, picks the wrapper.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInOutCubic(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInOutCubic(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Calling with a dot, as in d.setEaseInQuart(), leaves slot 1 without the receiver that
        /// colon syntax supplies.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInQuart(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInQuart(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Pushes the return value, not slot 1 again, so Lua keeps whatever object setEaseInQuart's
        /// sibling setEaseOutQuart returns.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseOutQuart(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseOutQuart(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// The cast, the setEaseInOutQuart call and Push share one try, so a failure at any of the
        /// three becomes a single Lua error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInOutQuart(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInOutQuart(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Receiver-only wrapper for setEaseInQuint; the result count is 1 whatever the call
        /// returns.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInQuint(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInQuint(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Wraps setEaseOutQuint, following the same find, cast, call and push sequence as the
        /// other ease selectors.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseOutQuint(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseOutQuint(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// The catch converts any exception from setEaseInOutQuint into a Lua error, so the Lua
        /// caller sees an error instead of a returned value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInOutQuint(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInOutQuint(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Selector for setEaseInSine. Arguments after the receiver are accepted but never
        /// inspected.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInSine(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInSine(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Wraps setEaseOutSine; its result can be passed straight into the next colon call in a
        /// Lua chain.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseOutSine(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseOutSine(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Wraps setEaseInOutSine with the receiver in slot 1 as the only input.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInOutSine(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInOutSine(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Selector for setEaseInExpo; nothing is read from the Lua stack except the receiver.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInExpo(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInExpo(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Wraps setEaseOutExpo. The LTDescr it returns is what Lua holds after the call.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseOutExpo(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseOutExpo(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Wraps setEaseInOutExpo; a non-LTDescr receiver is reported through the catch as an
        /// invalid cast.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInOutExpo(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInOutExpo(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Selector for setEaseInCirc, with one result pushed back to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInCirc(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInCirc(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Wraps setEaseOutCirc. Like every ease wrapper here, it has no overload branch and no
        /// argument-count check.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseOutCirc(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseOutCirc(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Wraps setEaseInOutCirc; Lua sees either the returned object or a raised error, never
        /// both.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInOutCirc(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInOutCirc(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Selector for setEaseInBounce; the receiver in slot 1 is the only value consumed.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInBounce(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInBounce(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Wraps setEaseOutBounce, following the same find, cast, call and push order as the other
        /// selectors.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseOutBounce(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseOutBounce(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Wraps setEaseInOutBounce; its returned LTDescr is pushed so further methods can be
        /// called on it from Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInOutBounce(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInOutBounce(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Selector for setEaseInBack. Its overshoot amount, if any, is set separately through
        /// setOvershoot, which has its own wrapper below.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInBack(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInBack(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Wraps setEaseOutBack; no number is taken from the stack here.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseOutBack(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseOutBack(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Wraps setEaseInOutBack and returns its single LTDescr result to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInOutBack(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInOutBack(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Selector for setEaseInElastic; setPeriod, wrapped below, is a separate Lua call.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInElastic(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInElastic(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Wraps setEaseOutElastic, reading only the receiver.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseOutElastic(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseOutElastic(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Wraps setEaseInOutElastic; any exception from it becomes a Lua error carrying the full
        /// exception text.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseInOutElastic(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseInOutElastic(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Selector for setEasePunch, with the receiver from slot 1 and one result pushed.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEasePunch(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEasePunch(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Wraps setEaseShake, the last of the no-argument ease selectors in this class.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setEaseShake(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                    LTDescr csRet = __cs_this.setEaseShake(  );
                translator.Push(L, csRet);
                    
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Reads a float from slot 2. lua_tonumber also converts numeric strings, so
        /// d:setOvershoot("1.5") behaves like d:setOvershoot(1.5).
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setOvershoot(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                // A missing or non-numeric argument becomes 0 instead of an error, because the
                // wrapper does not check slot 2's type.
                float _preOvershoot = (float)LuaDLL.Lua.lua_tonumber(L, 2);
                    LTDescr csRet = __cs_this.setOvershoot( _preOvershoot );
                translator.Push(L, csRet);
                    
                
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Uses the same numeric read as setOvershoot. A boolean argument such as true cannot be
        /// converted and arrives as 0.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setPeriod(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                float _preSetPeriod = (float)LuaDLL.Lua.lua_tonumber(L, 2);
                    LTDescr csRet = __cs_this.setPeriod( _preSetPeriod );
                translator.Push(L, csRet);
                    
                
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Overloaded: slot 2 selects setTo(Vector3) or setTo(Transform), and the invalid-arguments
        /// error is raised when neither applies.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setTo(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
            
            
            // The count includes the receiver, so only d:setTo(x), with exactly one argument, can
            // reach either branch.
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
                // The Vector3 check runs before the Transform check, so if a value were accepted
                // by both, the Vector3 overload would be called.
                if(__gen_param_count == 2&& translator.Assignable<UnityEngine.Vector3>(L, 2))
                {
                    UnityEngine.Vector3 _to;translator.Get(L, 2, out _to);
                    
                        LTDescr csRet = __cs_this.setTo( _to );
                        translator.Push(L, csRet);
                    
                    
                    
                    return 1;
                }
                if(__gen_param_count == 2&& translator.Assignable<UnityEngine.Transform>(L, 2))
                {
                    // Transform is a reference type, so it is fetched with GetObject and cast,
                    // while the Vector3 branch fills a struct with Get.
                    UnityEngine.Transform _toTrans = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
                    
                        LTDescr csRet = __cs_this.setTo( _toTrans );
                        translator.Push(L, csRet);
                    
                    
                    
                    return 1;
                }
                
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            // Reached when the argument count is wrong or slot 2 fits neither overload.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to LTDescr.setTo!");
        }
        
        /// <summary>
        /// Overloaded: a plain Lua number calls setFrom(float), and a Vector3 calls
        /// setFrom(Vector3).
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setFrom(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
            
            
            int __gen_param_count = LuaAPI.lua_gettop(L);
            
                // This test is stricter than lua_tonumber elsewhere: lua_type reports a numeric
                // string as a string, so d:setFrom("3") skips the float branch, while d:setFrom(3)
                // calls setFrom(3f).
                if(__gen_param_count == 2&& (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)))
                {
                    float _from = (float)LuaAPI.lua_tonumber(L, 2);
                    
                        LTDescr csRet = __cs_this.setFrom( _from );
                        translator.Push(L, csRet);
                    
                    
                    
                    return 1;
                }
                // Tested only after the number branch, so a real Lua number never reaches the
                // Vector3 check.
                if(__gen_param_count == 2&& translator.Assignable<UnityEngine.Vector3>(L, 2))
                {
                    UnityEngine.Vector3 _from;translator.Get(L, 2, out _from);
                    
                        LTDescr csRet = __cs_this.setFrom( _from );
                        translator.Push(L, csRet);
                    
                    
                    
                    return 1;
                }
                
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            // Raised for a wrong argument count or for a slot-2 value that is neither a number nor
            // an assignable Vector3.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to LTDescr.setFrom!");
        }
        
        /// <summary>
        /// Reads a Vector3 from slot 2 with translator.Get and passes it to setDiff; there is no
        /// argument-count or type pre-check as in the overloaded wrappers.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setDiff(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                UnityEngine.Vector3 _diff;translator.Get(L, 2, out _diff);
                    LTDescr csRet = __cs_this.setDiff( _diff );
                translator.Push(L, csRet);
                    
                
                
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
        /// <summary>
        /// Passes a bool taken from slot 2 to setHasInitialized.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setHasInitialized(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                LTDescr __cs_this = (LTDescr)translator.FastGetCSObj(L, 1);
                // Lua truthiness applies: only nil and false give false. d:setHasInitialized(0)
                // therefore passes true, and a missing argument passes false.
                bool _has = LuaDLL.Lua.lua_toboolean(L, 2);
                    LTDescr csRet = __cs_this.setHasInitialized( _has );
                translator.Push(L, csRet);
                    
                
                
                // One result, the LTDescr returned by setHasInitialized.
                return 1;
            } catch (System.Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }
        
		
		
		
    }
}
