// Stands in for the analytics wrapper (FBHandler): records each event and prints one line per event.
using System;
using System.Collections.Generic;
using System.Text;

public class FBHandler
{
    public static FBHandler instance = new FBHandler();
    // One line per event: its name, then key=value for each parameter as it was when sent.
    public static List<string> m_listEvents = new List<string>();

    public void FBEvent(string strEventName, Dictionary<string, object> dicParams)
    {
        StringBuilder sb = new StringBuilder("FBEvent " + strEventName);
        if (dicParams != null)
        {
            foreach (KeyValuePair<string, object> pair in dicParams)
            {
                sb.Append(" " + pair.Key + "=" + pair.Value);
            }
        }
        string strLine = sb.ToString();
        m_listEvents.Add(strLine);
        Console.WriteLine(strLine);
    }
}
