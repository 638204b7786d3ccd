using System;
using UnityEngine;
using XLua;

/// <summary>
/// The boot object: makes the Lua state, hands the lobby the engine's asset loader and the save folder, and runs the
/// lobby scripts (Assets/Lua/Main.lua). It lives across scene loads, and the Lua state with it.
/// </summary>
public class BootBehaviour : MonoBehaviour
{
    public static LuaEnv luaEnv = null;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (luaEnv != null)
        {
            return;
        }
        luaEnv = new LuaEnv();
        luaEnv.Global.Set("print", new Action<object>(Debug.Log));
        luaEnv.Global.Set("LoadAsset", new Func<string, Type, UnityEngine.Object>(Engine.LoadAsset));
        luaEnv.Global.Set("GameObjectType", typeof(GameObject));
        luaEnv.Global.Set("PersistentDataPath", new Func<string>(() => Application.persistentDataPath));
        luaEnv.DoString("require 'Main'");
    }
}
