/*
 * Checks that Lua reaches a static C# helper and chains LeanTween setters through generated wraps,
 * then steps time to see the completion callback fire once.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;
using XLua.CSObjectWrap;

public class XLuaBridgeTests
{
    [Fact]
    public void LuaCallsLuaHelperAndDrivesAnLTDescrThroughTheWraps()
    {
        // The game registers its wraps when its assembly starts; this test may make the first LuaEnv before that.
        XLuaGenAutoRegister.Init();
        Engine.Reset();
        using (LuaEnv luaEnv = new LuaEnv())
        {
            Dictionary<string, int> mapBets = new Dictionary<string, int>();
            LTDescr ltd = LeanTween.value(0f, 1f, 0.5f);
            luaEnv.Global.Set("dict", mapBets);
            luaEnv.Global.Set("tween", ltd);
            luaEnv.DoString(@"
                CS.LuaHelper.SetItemForDict(dict, 'Farm', 3)
                ends = 0
                local t = tween:setDelay(0.1):setEaseInOutQuad():setLoopOnce():setOnComplete(function() ends = ends + 1 end)
                assert(t == tween)");
            Assert.Equal(3, mapBets["Farm"]);

            // Four steps reach 0.4, short of the 0.1 delay plus 0.5 duration, so the callback must
            // not have run yet.
            for (int i = 0; i < 4; i++)
            {
                Engine.Step(0.1f);
            }
            Assert.Equal(0, luaEnv.Global.Get<int>("ends"));
            // Six more bring the total to 1.0, past 0.6, and setLoopOnce keeps the count at
            // exactly one.
            for (int i = 0; i < 6; i++)
            {
                Engine.Step(0.1f);
            }
            Assert.Equal(1, luaEnv.Global.Get<int>("ends"));

            // A string where the helper expects a number fails on the C# side and surfaces as a
            // LuaException naming the C# exception type.
            LuaException e = Assert.Throws<LuaException>(() => luaEnv.DoString("CS.LuaHelper.SetItemForDict(dict, 'Farm', 'three')"));
            Assert.Contains("c# exception:System.ArgumentException", e.Message);
        }
    }
}
