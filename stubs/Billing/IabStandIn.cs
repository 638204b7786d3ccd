// Stands in for in-app billing: LuaHelper.OpenIABInit starts it, and there is no store behind it (nothing is bought).
public static class IabStandIn
{
    public static void Init()
    {
    }
}
