// Stands in for in-app billing: it only starts, and answers unpaid (no purchase ever succeeds, nothing can set one).
public static class IabStandIn
{
    static bool m_bStarted;

    public static bool Started
    {
        get { return m_bStarted; }
    }

    public static void Init()
    {
        m_bStarted = true;
    }

    public static bool Purchase(string strProductId)
    {
        return false;
    }
}
