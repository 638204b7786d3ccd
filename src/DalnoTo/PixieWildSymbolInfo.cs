/*
 * Holds a symbol's type and wild overlay for the sticky wild helpers.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DalnoTo
{
    public class PixieWildSymbolInfo : MonoBehaviour
    {
        public GameObject m_goWild;

        private bool m_bPixieWildFlag;
        private int m_nSymbolID = -1;
        public SymbolType m_symbolType = SymbolType.NullType;

        public void setSymbolID(int nSymbolID)
        {
            m_nSymbolID = nSymbolID;
        }

        /// <summary>
        /// Stores the flag and shows or hides the overlay, if one is assigned.
        /// </summary>
        public void setPixieWild(bool bFlag)
        {
            m_bPixieWildFlag = bFlag;
            if(m_goWild != null)
                m_goWild.SetActive(bFlag);
        }
    }
}
