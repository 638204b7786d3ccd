/*
 * Drives one prize wheel. Start lays out equal segments from the per-type segment count and
 * first-segment angle and fills the value and weight tables. initParam then turns these into
 * WheelBonusItems with cumulative weights. choiceWheelBonusValue makes a weighted pick and stores
 * the segment's middle angle, which setWheelAngle tweens to after adding whole turns. rotateEnd
 * brings the angle back under 360, counts the stop on a counter shared by all wheels and notifies
 * the level UI.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace DalnoTo
{
//Used In MardigrasWheelInfo
    public class WheelBonusItem
    {
        public int nValue;
        public float fAngleStart;
        public float fAngleEnd;
        /// <summary>
        /// Cumulative upper bound of the weights up to and including this item, not the item's own
        /// weight.
        /// </summary>
        public float fProbability;
        /// <summary>
        /// Midpoint angle of the segment, written each time the item is picked.
        /// </summary>
        public float fCurAngle;
    }
//Used In MardigrasWheelInfo End

    public class MardigrasWheelInfo : MonoBehaviour
    {
        /// <summary>
        /// Holds whichever wheel ran Awake last.
        /// </summary>
        public static MardigrasWheelInfo instance;
        /// <summary>
        /// Twelve, fifteen and eight segments give 30°, 24° and 45° per segment; Start divides 360
        /// by these as integers, which is exact for these counts.
        /// </summary>
        public static Dictionary<enumMardigrasLevelWheelType, int> m_mapWheelSegNums = new Dictionary<enumMardigrasLevelWheelType, int>()
        {
            {enumMardigrasLevelWheelType.enumLevelWheelType_CoinBonus, 12},
            {enumMardigrasLevelWheelType.enumLevelWheelType_FreeSpin, 15},
            {enumMardigrasLevelWheelType.enumLevelWheelType_WinMultiple, 8}
        };
        public GameObject m_goWheel = null;
        private Transform m_wheelTransform = null;
        public enumMardigrasLevelWheelType m_enumLevelWheelType = enumMardigrasLevelWheelType.enumLevelWheelType_NULL;
        public static Dictionary<enumMardigrasLevelWheelType, float> m_mapWheelSegItemStartAngles = new Dictionary<enumMardigrasLevelWheelType, float>()
        {
            {enumMardigrasLevelWheelType.enumLevelWheelType_CoinBonus, 2},
            {enumMardigrasLevelWheelType.enumLevelWheelType_FreeSpin, 0},
            {enumMardigrasLevelWheelType.enumLevelWheelType_WinMultiple, 23}
        };

        /// <summary>
        /// Shared by all wheels: incremented in rotateEnd and set back to 0 by the level UI after
        /// the third stop.
        /// </summary>
        public static int m_nResetWheelPosNum = 0;
        public int m_nWheelSegNum;
        public float m_fWheelAngle0;
        public GameObject m_goWheelMask = null;
        public GameObject m_goWinPSEffect = null;
        public Text[] m_listCoinBonusTexts = null;
        public int[] m_listBonusItemValues;
        public float m_fAngleSeg;
        public float[] m_listItemProbs;
        List<WheelBonusItem> m_listBonusItems = new List<WheelBonusItem>();
        public List<float> m_listAngleStarts = new List<float>(); 
        private float m_fTotalProb = 0;
        /// <summary>
        /// Last target angle, brought back under 360 after each rotation; setWheelAngle adds turns
        /// until the new target passes it.
        /// </summary>
        private float m_fTargetAngle = 0;
        private float m_fAccSpeed = 0.01f;
        private bool m_bInChange = false;

        private float m_fAge;
        private float m_fIncSpeed;
        private float m_fInc;
        private float m_fCurrent;
        private float m_fIncSpeedMaxValue;
        private float m_fIncMaxValue;
        private float m_fMaxRotateAngle;
        private bool m_bMaxSpeedChangeFlag;

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            m_wheelTransform = m_goWheel.transform;

            // The placed tilt on x and y, in Euler degrees, is kept when the start angle is set below.
            float fWheelRotateX = m_wheelTransform.eulerAngles.x;
            float fWheelRotateY = m_wheelTransform.eulerAngles.y;
            
            // For the coin wheel the first segment starts at 2°, so segment i spans 2 + 30i to 32
            // + 30i.
            m_fWheelAngle0 = m_mapWheelSegItemStartAngles[m_enumLevelWheelType];
            int nWheelSegNum = m_mapWheelSegNums[m_enumLevelWheelType];

            m_fAngleSeg = 360 / nWheelSegNum;
            m_nWheelSegNum = nWheelSegNum;

            for (int i = 0; i < nWheelSegNum; i++)
            {
                float fAngleStart = m_fWheelAngle0 + i * m_fAngleSeg;
                m_listAngleStarts.Add(fAngleStart);
            }

            m_wheelTransform.rotation = Quaternion.Euler(new Vector3(fWheelRotateX, fWheelRotateY, m_fWheelAngle0));
            m_fTargetAngle = m_fWheelAngle0;
            m_fCurrent = m_fWheelAngle0;
            m_bInChange = false;

            // The switch fills per-type tables with one value and one weight per segment; the
            // weights sum to 27 for coins, 39 for free spins and 20 for the multiplier.
            for (int i = 0; i < nWheelSegNum; i++)
            {
                switch (m_enumLevelWheelType)
                {
                    case enumMardigrasLevelWheelType.enumLevelWheelType_CoinBonus:
                        m_listBonusItemValues = new int[12] { 3, 7, 2, 4, 8, 3, 2, 6, 2, 5, 10, 4 };
                        m_listItemProbs = new float[12] { 3, 1, 3, 2, 1, 3, 3, 2, 3, 2, 1, 3 };
                        break;

                    case enumMardigrasLevelWheelType.enumLevelWheelType_FreeSpin:
                        m_listBonusItemValues = new int[15] { 8, 5, 20, 6, 5, 6, 10, 8, 7, 5, 6, 10, 7, 5, 15};
                        m_listItemProbs = new float[15] {3, 3, 1, 3, 3, 3, 2, 3, 3, 3, 3, 2, 3, 3, 1};
                        break;

                    case enumMardigrasLevelWheelType.enumLevelWheelType_WinMultiple:
                        m_listBonusItemValues = new int[8] { 3, 6, 2, 10, 3, 4, 2, 5 };
                        m_listItemProbs = new float[8] { 3, 2, 3, 1, 3, 3, 3, 2 };
                        break;

                    default:
                        break;
                }
            }

            // initParam reads the angle starts and tables filled above, so it must come last.
            initParam();
        }

        public void initParam() 
        {
            int nWheelBonusItemSize = m_nWheelSegNum;

            // m_fTotalProb and m_listBonusItems are not cleared here, so the single call from
            // Start defines the wheel.
            for (int i = 0; i < nWheelBonusItemSize; i++)
            {
                float m_fItemProb = m_listItemProbs[i];
                // A segment with near-zero weight gets no item and can never be picked; each item
                // keeps its own segment angles, so skipping one does not shift the others.
                if (m_fItemProb < 0.00001f)
                {
                    continue;
                }

                WheelBonusItem item = new WheelBonusItem();
                item.nValue = m_listBonusItemValues[i];
                item.fAngleStart = m_listAngleStarts[i];
                item.fAngleEnd = item.fAngleStart + m_fAngleSeg;
                // The coin weights 3, 1, 3 give fProbability 3, 4 and 7.
                m_fTotalProb += m_listItemProbs[i];
                item.fProbability = m_fTotalProb;

                m_listBonusItems.Add(item);
            }
        }

        /// <summary>
        /// For example, a coin-wheel roll of 3.5 is not below 3 but is below 4, so it picks item 1
        /// (value 7, 32° to 62°) and stores 47. Null is returned only when no item exists.
        /// </summary>
        public WheelBonusItem choiceWheelBonusValue()
        {
            float fBonusValue = 0;
            // The float overload of Random.Range may return its upper bound; a roll equal to the
            // total still falls in the last item.
            float fProb = UnityEngine.Random.Range(0, m_fTotalProb);
        
            int m_listBonusItemsSize = m_listBonusItems.Count;
            for (int i = 0; i < m_listBonusItemsSize; i++)
            {
                float m_fItemProb = m_listBonusItems[i].fProbability;
                if (fProb < m_fItemProb || i == m_listBonusItemsSize - 1)
                {
                    float fAngleStart = m_listBonusItems[i].fAngleStart;
                    float fAngleEnd = m_listBonusItems[i].fAngleEnd;
                    fBonusValue = (fAngleStart + fAngleEnd) / 2;
                    m_listBonusItems[i].fCurAngle = fBonusValue;
                    return m_listBonusItems[i];
                }
            }

            return null;
        }

        public void resetWheelPos()
        {
            // Snaps to the first-segment angle with zero x and y, without touching m_fCurrent or
            // m_fTargetAngle.
            m_wheelTransform.rotation = Quaternion.Euler(new Vector3(0, 0, m_fWheelAngle0));
        }

        public void setWheelAngle(float fAngle)
        {
            setWheelAngle(fAngle, false);
        }

        public void setWheelAngle(float fAngle, bool bResetFlag)
        {
            // The motion state is reset only when no rotation is running.
            if (!m_bInChange)
            {
                m_bInChange = true;
                m_fAge = 0;
                m_fInc = 0;
                m_fIncSpeed = 0;
                m_fIncSpeedMaxValue = 0;
                m_fIncMaxValue = 0;
                m_bMaxSpeedChangeFlag = false;
            }

            if (!bResetFlag)
            {
                // Whole turns are added until the angle reaches both the previous target and 1800
                // (five turns). For example, 47 after a target of 2 becomes 1847. With bResetFlag
                // the angle is used as given.
                while (fAngle < m_fTargetAngle || fAngle < 1800)
                {
                    fAngle += 360;
                }
            }

            m_fTargetAngle = fAngle;
            m_fMaxRotateAngle = Mathf.Abs(m_fCurrent - m_fTargetAngle);

            // An eight-second ease-out tween about z; rotateEnd runs when it completes.
            LTDescr ltComm = LeanTween.rotate(m_wheelTransform.gameObject, new Vector3(0.0f, 0.0f, m_fTargetAngle), 8.0f).setEase(LeanTweenType.easeOutSine);
            ltComm.setOnComplete(rotateEnd);
        }
    
        void Update()
        {
        }

        private void rotateEnd()
        {
            m_bInChange = false;
            m_bMaxSpeedChangeFlag = false;
            m_fIncSpeed = 0;
            m_fAccSpeed = Mathf.Abs(m_fAccSpeed);
            // 1847 becomes 47, so the next setWheelAngle compares against an angle of at most 360;
            // exactly 360 stays as it is.
            while (m_fTargetAngle > 360)
            {
                m_fTargetAngle -= 360;
            }

            m_fCurrent = m_fTargetAngle;
            m_nResetWheelPosNum++;

            // Passes its wheel type as an int; OnWheelRotateEnd acts only once the counter reaches
            // 3.
            if (SceneSlotGame.instance.m_uiMardigrasLevel.m_level3X3_2WheelResetCallback != null)
            {
                int nWheelLevelIndex = (int)m_enumLevelWheelType;
                SceneSlotGame.instance.m_uiMardigrasLevel.m_level3X3_2WheelResetCallback.Invoke(nWheelLevelIndex);
            }

            // The win particle effect shows for three seconds.
            m_goWinPSEffect.SetActive(true);
            LeanTween.delayedCall(3.0f, () =>
            {
                m_goWinPSEffect.SetActive(false);
            });
        }
    }
}
