/*
 * Exposes LTDescr setter methods to Lua scripts, each as a static callback with the Lua C-function
 * signature. Each callback finds the ObjectTranslator for the Lua state, reads the receiver from
 * stack slot 1 and the arguments from slot 2 onward, calls the C# method, pushes the LTDescr it
 * returns and returns 1 as the result count. Methods with several C# overloads test the stack size
 * and the argument types in a fixed order and run the first branch that fits. When no branch fits
 * they raise an "invalid arguments" Lua error. C# exceptions raised inside each try are caught and
 * turned into Lua errors carrying the exception text.
 */
namespace XLua.CSObjectWrap
{
    using XLua;
    using System;
    using LuaAPI = XLua.LuaDLL.Lua;

    public partial class LTDescrWrap
    {
        /// <summary>
        /// Marks the static method as a native callback so ahead-of-time compiled builds can hand
        /// it to Lua as a function pointer; every wrapper here carries it and has to stay static. L
        /// is the Lua state, and the returned int is how many values on the Lua stack are results
        /// for the caller.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setId(System.IntPtr L)
        {
            // All work sits inside try. Failures in the translator lookup, the receiver cast,
            // argument reads or setId itself are all reported to Lua by the catch, not let out of
            // the callback.
            try
            {
                // Looks up the translator tied to this Lua state; every later conversion between
                // Lua stack values and C# objects in this call goes through it.
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 is the receiver: with colon syntax such as d:setId(a, b), d is here and
                // a, b sit in slots 2 and 3. If the fetched object is some other type the cast
                // throws InvalidCastException; if it is null, the call below throws instead. The
                // catch reports either one.
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Slots 2 and 3 are read as unsigned 32-bit values with no type or count check,
                // unlike the overloaded wrappers further down, which inspect lua_gettop and
                // lua_type first.
                System.UInt32 _id = (System.UInt32)LuaAPI.xlua_touint(L, 2);
                System.UInt32 _global_counter = (System.UInt32)LuaAPI.xlua_touint(L, 3);
                
                    // Arguments go to setId in stack order: slot 2 becomes the id, slot 3 the
                    // global counter.
                    LTDescr gen_ret = gen_to_be_invoked.setId( _id, _global_counter );
                    // Whatever setId returns is pushed as the one Lua result, which is what the
                    // return value of 1 below reports.
                    translator.Push(L, gen_ret);
                    
                
                
                
                // The count must equal the number of values pushed in this call; 1 makes Lua hand
                // exactly the pushed LTDescr back to the script.
                return 1;
            }
            catch (System.Exception gen_e)
            {
                // String concatenation calls the exception's ToString, so the Lua error text
                // carries its type, message and stack trace after the "c# exception:" prefix.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setPassed(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // lua_tonumber yields a double that is narrowed to float here, so a Lua 0.1
                // becomes the nearest float, about 0.100000001. A value Lua cannot convert to a
                // number reads as 0 instead of raising an error.
                float ratioPassed = (float)LuaAPI.lua_tonumber(L, 2);
                
                    // No range check is made in this wrapper; a ratio below 0 or above 1 is
                    // forwarded to setPassed unchanged.
                    LTDescr gen_ret = gen_to_be_invoked.setPassed( ratioPassed );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setTime(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Same double-to-float narrowing as in setPassed. Negative or zero times are
                // passed on without any check here.
                float time = (float)LuaAPI.lua_tonumber(L, 2);
                
                    LTDescr gen_ret = gen_to_be_invoked.setTime( time );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setSpeed(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Narrowed to float like the other numeric setters. A non-numeric Lua value
                // silently becomes a speed of 0 rather than an error.
                float speed = (float)LuaAPI.lua_tonumber(L, 2);
                
                    LTDescr gen_ret = gen_to_be_invoked.setSpeed( speed );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setRepeat(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // xlua_tointeger reads slot 2 as an int with no lua_type test, so whether the
                // repeat count is sensible is left to setRepeat.
                int repeat = LuaAPI.xlua_tointeger(L, 2);
                
                    LTDescr gen_ret = gen_to_be_invoked.setRepeat( repeat );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setLoopType(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // The enum is read through the translator's Get with an out parameter, not a
                // LuaAPI number call, so the translator does the conversion from the Lua value to
                // LeanTweenType.
                LeanTweenType loopType;translator.Get(L, 2, out loopType);
                
                    LTDescr gen_ret = gen_to_be_invoked.setLoopType( loopType );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setUseEstimatedTime(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // lua_toboolean follows Lua truthiness. Only nil and false give false, so a Lua 0
                // or an empty string gives true, and an omitted argument reads as nil and gives
                // false.
                bool useEstimatedTime = LuaAPI.lua_toboolean(L, 2);
                
                    LTDescr gen_ret = gen_to_be_invoked.setUseEstimatedTime( useEstimatedTime );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setIgnoreTimeScale(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Same truthiness rule: d:setIgnoreTimeScale(0) turns the flag on, because 0 is
                // true in Lua.
                System.Boolean _useUnScaledTime = LuaAPI.lua_toboolean(L, 2);
                
                    LTDescr gen_ret = gen_to_be_invoked.setIgnoreTimeScale( _useUnScaledTime );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setUseFrames(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Any value other than nil or false sets useFrames to true; calling with no
                // argument sets it to false.
                bool useFrames = LuaAPI.lua_toboolean(L, 2);
                
                    LTDescr gen_ret = gen_to_be_invoked.setUseFrames( useFrames );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setUseManualTime(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Same truthiness rule. An omitted argument passes false, so a bare
                // d:setUseManualTime() switches the flag off, not on.
                bool useManualTime = LuaAPI.lua_toboolean(L, 2);
                
                    LTDescr gen_ret = gen_to_be_invoked.setUseManualTime( useManualTime );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setLoopCount(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // The loop count is read as an int with no type or count check and forwarded as
                // is; its meaning for zero or negative counts is up to setLoopCount.
                int loopCount = LuaAPI.xlua_tointeger(L, 2);
                
                    LTDescr gen_ret = gen_to_be_invoked.setLoopCount( loopCount );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setLoopOnce(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // No argument slots are read, and lua_gettop is not checked, so any extra Lua
                // arguments after the receiver are ignored.
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
            
                    LTDescr gen_ret = gen_to_be_invoked.setLoopOnce(  );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setLoopClamp(System.IntPtr L)
        {
            try
            {
    			// The receiver is fetched before any overload test, so a receiver of the wrong
    			// type fails through the catch even when no branch would have matched.
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
            	
            	
                
                    {
                        // lua_gettop counts every stack value including the receiver, so 1 means a
                        // call like d:setLoopClamp() with nothing after it, which selects the
                        // parameterless overload.
                        if(LuaAPI.lua_gettop(L) == 1)
                        {
                            
                            LTDescr gen_ret = gen_to_be_invoked.setLoopClamp(  );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                    {
                        // One extra argument must have Lua type number: d:setLoopClamp(3) matches,
                        // but d:setLoopClamp("3") has type string, skips this branch and ends at
                        // the invalid-arguments error, even though Lua could convert it.
                        if(LuaAPI.lua_gettop(L) == 2 && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
                        {
                            // The type test above guarantees slot 2 is a number before it is read
                            // as an int.
                            int _loops = LuaAPI.xlua_tointeger(L, 2);
                            
                            LTDescr gen_ret = gen_to_be_invoked.setLoopClamp( _loops );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached only when neither branch returned and nothing threw, for example with three
            // or more stack values or a non-number second value. The message names the method so
            // the Lua caller can tell which call failed.
            return LuaAPI.luaL_error(L, "invalid arguments to LTDescr.setLoopClamp!");
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setLoopPingPong(System.IntPtr L)
        {
            try
            {
    			// Same structure as setLoopClamp: receiver first, then a zero-argument form and a
    			// one-number form, each picked by the exact stack size.
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
            	
            	
                
                    {
                        // A stack size of 1 means only the receiver was passed, which selects the
                        // parameterless overload.
                        if(LuaAPI.lua_gettop(L) == 1)
                        {
                            
                            LTDescr gen_ret = gen_to_be_invoked.setLoopPingPong(  );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                    {
                        // The second value must be of Lua type number; a numeric string fails this
                        // test and falls through to the error below.
                        if(LuaAPI.lua_gettop(L) == 2 && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
                        {
                            int _loops = LuaAPI.xlua_tointeger(L, 2);
                            
                            LTDescr gen_ret = gen_to_be_invoked.setLoopPingPong( _loops );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Any other stack size or argument type ends here with an error naming
            // setLoopPingPong.
            return LuaAPI.luaL_error(L, "invalid arguments to LTDescr.setLoopPingPong!");
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setOnComplete(System.IntPtr L)
        {
            try
            {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
            	
            	
                
                    {
                        // Branches are tried top to bottom, and the first whose stack size and
                        // Assignable test both pass wins. A value assignable to both System.Action
                        // and System.Action<object> always takes this parameterless form, so
                        // reordering the blocks changes which overload runs.
                        if(LuaAPI.lua_gettop(L) == 2 && translator.Assignable<System.Action>(L, 2))
                        {
                            // Converts slot 2 through the translator into a System.Action for the
                            // parameterless setOnComplete overload.
                            System.Action callback = translator.GetDelegate<System.Action>(L, 2);
                            
                            LTDescr gen_ret = gen_to_be_invoked.setOnComplete( callback );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                    {
                        // Same stack size as the branch above. Only the Assignable test for a
                        // one-argument delegate tells the two apart.
                        if(LuaAPI.lua_gettop(L) == 2 && translator.Assignable<System.Action<object>>(L, 2))
                        {
                            System.Action<object> callback = translator.GetDelegate<System.Action<object>>(L, 2);
                            
                            LTDescr gen_ret = gen_to_be_invoked.setOnComplete( callback );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                    {
                        // Three stack values: callback in slot 2, parameter in slot 3. The
                        // Assignable<object> test on slot 3 accepts any Lua value the translator
                        // can map to object.
                        if(LuaAPI.lua_gettop(L) == 3 && translator.Assignable<System.Action<object>>(L, 2) && translator.Assignable<object>(L, 3))
                        {
                            System.Action<object> callback = translator.GetDelegate<System.Action<object>>(L, 2);
                            // The parameter is read as System.Object, so it goes to setOnComplete
                            // without conversion to any narrower type.
                            System.Object onCompleteParam = translator.GetObject(L, 3, typeof(System.Object));
                            
                            LTDescr gen_ret = gen_to_be_invoked.setOnComplete( callback, onCompleteParam );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached when the stack holds neither two nor three values, or when slot 2 fits none
            // of the delegate types tested above.
            return LuaAPI.luaL_error(L, "invalid arguments to LTDescr.setOnComplete!");
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setOnCompleteParam(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Slot 2 is read as a plain object with no Assignable or stack-size check, unlike
                // the three-value setOnComplete branch.
                System.Object onCompleteParam = translator.GetObject(L, 2, typeof(System.Object));
                
                    LTDescr gen_ret = gen_to_be_invoked.setOnCompleteParam( onCompleteParam );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setOnUpdate(System.IntPtr L)
        {
            try
            {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
            	
            	
                
                    {
                        // Eleven branches are tested in order. For two stack values the delegate
                        // types tried are Action<float>, Action<Color>, Action<Color,object>,
                        // Action<float,object>, Action<Vector3,object>, Action<Vector2> and
                        // Action<Vector3>, and the first assignable one is used.
                        if(LuaAPI.lua_gettop(L) == 2 && translator.Assignable<System.Action<float>>(L, 2))
                        {
                            System.Action<float> callOnUpdate = translator.GetDelegate<System.Action<float>>(L, 2);
                            
                            LTDescr gen_ret = gen_to_be_invoked.setOnUpdate( callOnUpdate );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                    {
                        // Only reached when slot 2 is not assignable to Action<float>, so a value
                        // fitting both goes to the float callback above.
                        if(LuaAPI.lua_gettop(L) == 2 && translator.Assignable<System.Action<UnityEngine.Color>>(L, 2))
                        {
                            System.Action<UnityEngine.Color> callOnUpdate = translator.GetDelegate<System.Action<UnityEngine.Color>>(L, 2);
                            
                            LTDescr gen_ret = gen_to_be_invoked.setOnUpdate( callOnUpdate );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                    {
                        // Colour callback that also receives an object. It is called with only the
                        // delegate, so no update parameter is supplied in this branch.
                        if(LuaAPI.lua_gettop(L) == 2 && translator.Assignable<System.Action<UnityEngine.Color,object>>(L, 2))
                        {
                            System.Action<UnityEngine.Color,object> callOnUpdate = translator.GetDelegate<System.Action<UnityEngine.Color,object>>(L, 2);
                            
                            LTDescr gen_ret = gen_to_be_invoked.setOnUpdate( callOnUpdate );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                    {
                        // Example: d:setOnUpdate(fn, p) leaves three stack values, so every
                        // earlier branch fails on lua_gettop and this is the first one tested. If
                        // fn fits Action<float,object>, fn and p are used here and the later
                        // three-value branches are never reached.
                        if(LuaAPI.lua_gettop(L) == 3 && translator.Assignable<System.Action<float,object>>(L, 2) && translator.Assignable<object>(L, 3))
                        {
                            System.Action<float,object> callOnUpdate = translator.GetDelegate<System.Action<float,object>>(L, 2);
                            // The update parameter in slot 3 is read as a plain object and passed
                            // through unchanged.
                            System.Object onUpdateParam = translator.GetObject(L, 3, typeof(System.Object));
                            
                            LTDescr gen_ret = gen_to_be_invoked.setOnUpdate( callOnUpdate, onUpdateParam );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                    {
                        // Two-value form of the same delegate type. No parameter is on the stack,
                        // so null is passed explicitly as the update parameter.
                        if(LuaAPI.lua_gettop(L) == 2 && translator.Assignable<System.Action<float,object>>(L, 2))
                        {
                            System.Action<float,object> callOnUpdate = translator.GetDelegate<System.Action<float,object>>(L, 2);
                            
                            LTDescr gen_ret = gen_to_be_invoked.setOnUpdate( callOnUpdate, null );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                    {
                        // Three-value form for a Vector3-and-object callback. It is only tried
                        // when slot 2 was not assignable to Action<float,object>.
                        if(LuaAPI.lua_gettop(L) == 3 && translator.Assignable<System.Action<UnityEngine.Vector3,object>>(L, 2) && translator.Assignable<object>(L, 3))
                        {
                            System.Action<UnityEngine.Vector3,object> callOnUpdate = translator.GetDelegate<System.Action<UnityEngine.Vector3,object>>(L, 2);
                            System.Object onUpdateParam = translator.GetObject(L, 3, typeof(System.Object));
                            
                            LTDescr gen_ret = gen_to_be_invoked.setOnUpdate( callOnUpdate, onUpdateParam );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                    {
                        // Two-value Vector3-and-object form; as with the float form, null stands
                        // in for the absent update parameter.
                        if(LuaAPI.lua_gettop(L) == 2 && translator.Assignable<System.Action<UnityEngine.Vector3,object>>(L, 2))
                        {
                            System.Action<UnityEngine.Vector3,object> callOnUpdate = translator.GetDelegate<System.Action<UnityEngine.Vector3,object>>(L, 2);
                            
                            LTDescr gen_ret = gen_to_be_invoked.setOnUpdate( callOnUpdate, null );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                    {
                        // The delegate takes only a Vector2, while the slot 3 value is still
                        // passed beside it as the update parameter.
                        if(LuaAPI.lua_gettop(L) == 3 && translator.Assignable<System.Action<UnityEngine.Vector2>>(L, 2) && translator.Assignable<object>(L, 3))
                        {
                            System.Action<UnityEngine.Vector2> callOnUpdate = translator.GetDelegate<System.Action<UnityEngine.Vector2>>(L, 2);
                            System.Object onUpdateParam = translator.GetObject(L, 3, typeof(System.Object));
                            
                            LTDescr gen_ret = gen_to_be_invoked.setOnUpdate( callOnUpdate, onUpdateParam );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                    {
                        // Two-value Vector2 form. It passes null for the parameter, while the
                        // three-value Vector2 branch above passes the slot 3 value.
                        if(LuaAPI.lua_gettop(L) == 2 && translator.Assignable<System.Action<UnityEngine.Vector2>>(L, 2))
                        {
                            System.Action<UnityEngine.Vector2> callOnUpdate = translator.GetDelegate<System.Action<UnityEngine.Vector2>>(L, 2);
                            
                            LTDescr gen_ret = gen_to_be_invoked.setOnUpdate( callOnUpdate, null );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                    {
                        // Three-value Vector3 form: the delegate takes only the vector, and the
                        // slot 3 value is still passed as the update parameter.
                        if(LuaAPI.lua_gettop(L) == 3 && translator.Assignable<System.Action<UnityEngine.Vector3>>(L, 2) && translator.Assignable<object>(L, 3))
                        {
                            System.Action<UnityEngine.Vector3> callOnUpdate = translator.GetDelegate<System.Action<UnityEngine.Vector3>>(L, 2);
                            System.Object onUpdateParam = translator.GetObject(L, 3, typeof(System.Object));
                            
                            LTDescr gen_ret = gen_to_be_invoked.setOnUpdate( callOnUpdate, onUpdateParam );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                    {
                        // Last branch tested. A two-value call whose callback fits none of the
                        // earlier delegate types but fits Action<Vector3> lands here, with null as
                        // the parameter.
                        if(LuaAPI.lua_gettop(L) == 2 && translator.Assignable<System.Action<UnityEngine.Vector3>>(L, 2))
                        {
                            System.Action<UnityEngine.Vector3> callOnUpdate = translator.GetDelegate<System.Action<UnityEngine.Vector3>>(L, 2);
                            
                            LTDescr gen_ret = gen_to_be_invoked.setOnUpdate( callOnUpdate, null );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached when the stack size is not 2 or 3, or when slot 2 fits none of the eleven
            // delegate tests.
            return LuaAPI.luaL_error(L, "invalid arguments to LTDescr.setOnUpdate!");
        }
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setOnUpdateRatio(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Slot 2 is converted straight to Action<float,float>, with no Assignable or
                // stack-size test, so this wrapper has one fixed signature.
                System.Action<float,float> callOnUpdateRatio = translator.GetDelegate<System.Action<float,float>>(L, 2);
                
                    LTDescr gen_ret = gen_to_be_invoked.setOnUpdateRatio( callOnUpdateRatio );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setOnUpdateObject(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Single fixed signature: slot 2 is converted to Action<float,object> without
                // checking the stack size or the argument type first.
                System.Action<float,object> callOnUpdate = translator.GetDelegate<System.Action<float,object>>(L, 2);
                
                    LTDescr gen_ret = gen_to_be_invoked.setOnUpdateObject( callOnUpdate );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setOnUpdateVector2(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Slot 2 is converted to Action<Vector2> directly; unlike setOnUpdate, there is no
                // overload choice and no update parameter.
                System.Action<UnityEngine.Vector2> callOnUpdateVector2 = translator.GetDelegate<System.Action<UnityEngine.Vector2>>(L, 2);
                
                    LTDescr gen_ret = gen_to_be_invoked.setOnUpdateVector2( callOnUpdateVector2 );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setOnUpdateVector3(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Slot 2 is converted to Action<Vector3> directly, with no overload dispatch.
                System.Action<UnityEngine.Vector3> callOnUpdateVector3 = translator.GetDelegate<System.Action<UnityEngine.Vector3>>(L, 2);
                
                    LTDescr gen_ret = gen_to_be_invoked.setOnUpdateVector3( callOnUpdateVector3 );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setOnUpdateColor(System.IntPtr L)
        {
            try
            {
    			// Two overloads share one stack size, so only the Assignable tests below tell them
    			// apart.
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
            	
            	
                
                    {
                        // Both branches call setOnUpdateColor with one argument. The compiler
                        // binds each call from the static type of callOnUpdate, so at run time the
                        // Assignable test decides between the Color callback and the
                        // Color-with-object callback.
                        if(LuaAPI.lua_gettop(L) == 2 && translator.Assignable<System.Action<UnityEngine.Color>>(L, 2))
                        {
                            System.Action<UnityEngine.Color> callOnUpdate = translator.GetDelegate<System.Action<UnityEngine.Color>>(L, 2);
                            
                            LTDescr gen_ret = gen_to_be_invoked.setOnUpdateColor( callOnUpdate );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                    {
                        // Tried only when slot 2 is not assignable to Action<Color>, so a value
                        // fitting both uses the plain Color overload.
                        if(LuaAPI.lua_gettop(L) == 2 && translator.Assignable<System.Action<UnityEngine.Color,object>>(L, 2))
                        {
                            System.Action<UnityEngine.Color,object> callOnUpdate = translator.GetDelegate<System.Action<UnityEngine.Color,object>>(L, 2);
                            
                            LTDescr gen_ret = gen_to_be_invoked.setOnUpdateColor( callOnUpdate );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached for any stack size other than 2, or when slot 2 fits neither colour delegate
            // type.
            return LuaAPI.luaL_error(L, "invalid arguments to LTDescr.setOnUpdateColor!");
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setOnUpdateParam(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Read as object with no type restriction; the value is handed to setOnUpdateParam
                // unchanged.
                System.Object onUpdateParam = translator.GetObject(L, 2, typeof(System.Object));
                
                    LTDescr gen_ret = gen_to_be_invoked.setOnUpdateParam( onUpdateParam );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setOrientToPath(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Lua truthiness applies: only nil, false or an omitted argument turn orientation
                // off.
                bool doesOrient = LuaAPI.lua_toboolean(L, 2);
                
                    LTDescr gen_ret = gen_to_be_invoked.setOrientToPath( doesOrient );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setOrientToPath2d(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Same truthiness rule as setOrientToPath: a Lua 0 turns 2D orientation on.
                bool doesOrient2d = LuaAPI.lua_toboolean(L, 2);
                
                    LTDescr gen_ret = gen_to_be_invoked.setOrientToPath2d( doesOrient2d );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setRect(System.IntPtr L)
        {
            try
            {
    			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
            	
            	
                
                    {
                        // Three one-argument overloads are tried in order: LTRect, then the
                        // UnityEngine.Rect struct, then RectTransform. A value that passes more
                        // than one Assignable test goes to the first.
                        if(LuaAPI.lua_gettop(L) == 2 && translator.Assignable<LTRect>(L, 2))
                        {
                            // Reference type, so it is fetched with GetObject and cast; the
                            // Assignable test above has already accepted slot 2 for this type.
                            LTRect rect = (LTRect)translator.GetObject(L, 2, typeof(LTRect));
                            
                            LTDescr gen_ret = gen_to_be_invoked.setRect( rect );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                    {
                        if(LuaAPI.lua_gettop(L) == 2 && translator.Assignable<UnityEngine.Rect>(L, 2))
                        {
                            // Rect is a struct, so it is read through Get with an out parameter
                            // instead of GetObject plus a cast.
                            UnityEngine.Rect to;translator.Get(L, 2, out to);
                            
                            LTDescr gen_ret = gen_to_be_invoked.setRect( to );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                    {
                        if(LuaAPI.lua_gettop(L) == 2 && translator.Assignable<UnityEngine.RectTransform>(L, 2))
                        {
                            // Only reached when slot 2 is neither an LTRect nor a Rect, so this
                            // branch handles UI transforms last.
                            UnityEngine.RectTransform rectTransform = (UnityEngine.RectTransform)translator.GetObject(L, 2, typeof(UnityEngine.RectTransform));
                            
                            LTDescr gen_ret = gen_to_be_invoked.setRect( rectTransform );
                            translator.Push(L, gen_ret);
                            return 1;
                        }
                        
                    }
                    
                
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to LTDescr.setRect!");
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setPath(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // If slot 2 holds an object of another type, the cast throws InvalidCastException,
                // which the catch turns into a Lua error.
                LTBezierPath path = (LTBezierPath)translator.GetObject(L, 2, typeof(LTBezierPath));
                
                    LTDescr gen_ret = gen_to_be_invoked.setPath( path );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setPoint(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Vector3 is a struct, so it is read with an out parameter instead of GetObject
                // plus a cast.
                UnityEngine.Vector3 point;translator.Get(L, 2, out point);
                
                    LTDescr gen_ret = gen_to_be_invoked.setPoint( point );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setDestroyOnComplete(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Truthiness rule: an omitted argument passes false, so d:setDestroyOnComplete()
                // switches destruction off.
                bool doesDestroy = LuaAPI.lua_toboolean(L, 2);
                
                    LTDescr gen_ret = gen_to_be_invoked.setDestroyOnComplete( doesDestroy );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setAudio(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Read as object with no type restriction; whatever setAudio does with the value
                // is decided in setAudio.
                System.Object audio = translator.GetObject(L, 2, typeof(System.Object));
                
                    LTDescr gen_ret = gen_to_be_invoked.setAudio( audio );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setOnCompleteOnRepeat(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Any value other than nil or false turns the flag on.
                bool isOn = LuaAPI.lua_toboolean(L, 2);
                
                    LTDescr gen_ret = gen_to_be_invoked.setOnCompleteOnRepeat( isOn );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setOnCompleteOnStart(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Same truthiness rule as setOnCompleteOnRepeat; an omitted argument passes false.
                bool isOn = LuaAPI.lua_toboolean(L, 2);
                
                    LTDescr gen_ret = gen_to_be_invoked.setOnCompleteOnStart( isOn );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setSprites(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // The array is fetched as Sprite[] and cast; a value of another type makes the
                // cast throw into the catch.
                UnityEngine.Sprite[] sprites = (UnityEngine.Sprite[])translator.GetObject(L, 2, typeof(UnityEngine.Sprite[]));
                
                    LTDescr gen_ret = gen_to_be_invoked.setSprites( sprites );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setFrameRate(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Narrowed from double to float. A non-numeric Lua value becomes 0, and that 0 is
                // forwarded to setFrameRate unchanged.
                float frameRate = (float)LuaAPI.lua_tonumber(L, 2);
                
                    LTDescr gen_ret = gen_to_be_invoked.setFrameRate( frameRate );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_setOnStart(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                LTDescr gen_to_be_invoked = (LTDescr)translator.FastGetCSObj(L, 1);
                // Slot 2 is converted to a parameterless System.Action with no Assignable or
                // stack-size test, unlike the multi-form setOnComplete wrapper.
                System.Action onStart = translator.GetDelegate<System.Action>(L, 2);
                
                    LTDescr gen_ret = gen_to_be_invoked.setOnStart( onStart );
                    translator.Push(L, gen_ret);
                    
                
                
                
                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
    }
}
