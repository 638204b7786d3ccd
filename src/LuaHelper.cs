/*
 * Static calls for Lua: start in-app billing and set one entry of any IDictionary.
 */
using System.Collections;

public class LuaHelper
{
    public LuaHelper()
    {
    }

    public static void OpenIABInit()
    {
        IabStandIn.Init();
    }

    public static void SetItemForDict(IDictionary d, object k, object v)
    {
        d[k] = v;
    }
}
