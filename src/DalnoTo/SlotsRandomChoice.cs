using System.Collections.Generic;

namespace DalnoTo
{
    /// <summary>
    /// The weighted symbol table of one reel: a point in [0, ValueTotal) picks the id whose
    /// running range holds it.
    /// </summary>
    public class SlotsRandomChoice
    {
        List<int> m_listIDs = new List<int>();
        List<int> m_listValues = new List<int>();
        public int ValueTotal = 0;

        public void Clear()
        {
            m_listIDs.Clear();
            m_listValues.Clear();
            ValueTotal = 0;
        }

        public void Add(int id, int value)
        {
            m_listIDs.Add(id);
            m_listValues.Add(value);
            ValueTotal += value;
        }

        /// <summary>
        /// -1 when the point is outside [0, ValueTotal).
        /// </summary>
        public int Choice(int nPoint)
        {
            if (nPoint < 0 || nPoint >= ValueTotal)
            {
                return -1;
            }
            for (int i = 0; i < m_listValues.Count; i++)
            {
                if (nPoint < m_listValues[i])
                {
                    return m_listIDs[i];
                }
                nPoint -= m_listValues[i];
            }
            return -1;
        }
    }
}
