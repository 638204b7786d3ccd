/*
 * Marks a symbol with one of three wheel colours by showing the matching overlay;
 * OnMardigrasReelStop reads m_enumWheelType to find wheel symbols.
 */
using UnityEngine;

namespace DalnoTo
{
    public class SymbolInfo : MonoBehaviour
    {
        public GameObject m_goYellowWheel = null;
        public GameObject m_goRedWheel = null;
        public GameObject m_goGreenWheel = null;
        public enumMardigrasWheelType m_enumWheelType = enumMardigrasWheelType.enumWheelType_NULL;

        public void setSymbolID(int nSymbolID)
        {
        }

        /// <summary>
        /// The type is cleared first, then the overlays are hidden in red, green, yellow order. It
        /// returns false at the first missing overlay, leaving the later ones as they were.
        /// </summary>
        public bool resetWheelStatus()
        {
            m_enumWheelType = enumMardigrasWheelType.enumWheelType_NULL;

            if (m_goRedWheel != null)
            {
                m_goRedWheel.SetActive(false);
            }
            else
            {
                return false;
            }

            if (m_goGreenWheel != null)
            {
                m_goGreenWheel.SetActive(false);
            }
            else
            {
                return false;
            }

            if (m_goYellowWheel != null)
            {
                m_goYellowWheel.SetActive(false);
            }
            else
            {
                return false;
            }

            return true;
        }

        public void setWheelType(enumMardigrasWheelType enumWheelType)
        {
            // If any overlay is missing, the type stays NULL and no overlay is shown.
            bool bFlag = resetWheelStatus();
            if (!bFlag)
            {
                return;
            }

            m_enumWheelType = enumWheelType;

            if (enumWheelType == enumMardigrasWheelType.enumWheelType_NULL)
            {
                return;
            }

            if (enumWheelType == enumMardigrasWheelType.enumWheelType_RED)
            {
                m_goRedWheel.SetActive(true);
            }

            if (enumWheelType == enumMardigrasWheelType.enumWheelType_GREEN)
            {
                m_goGreenWheel.SetActive(true);
            }

            if (enumWheelType == enumMardigrasWheelType.enumWheelType_YELLOW)
            {
                m_goYellowWheel.SetActive(true);
            }
        }
    }
}
