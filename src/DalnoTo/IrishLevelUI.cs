/*
 * Shows and keeps the six gem jackpot tiers, for 4 to 9 gems, of the Irish level. Each tier's
 * shown value is total bet times its MULTI plus an accumulated pool that grows by total bet times
 * its COEF on every addIrishGemValues call. Outside simulation, pools are read from and written
 * back through OldLevelCommonFunc's Gem getters and setters. InitIrishJackpotParam must run before
 * modifyIrishGemValueByTotalBet, addIrishGemValues or updateSlotsNumber, since it creates the
 * SlotsNumber counters they use. InitIrishJackPotMask covers tiers the current bet has not
 * unlocked.
 */
using UnityEngine;

namespace DalnoTo
{
    public class IrishLevelUI : MonoBehaviour
    {
        /// <summary>
        /// Its level type gates addIrishGemValues and resetIrishGemValues, and it is passed when
        /// querying how many tiers are unlocked.
        /// </summary>
        public SlotsGame m_slotsGame;

        public TMPro.TextMeshPro m_textIrishGem4Value;
        public TMPro.TextMeshPro m_textIrishGem5Value;
        public TMPro.TextMeshPro m_textIrishGem6Value;
        public TMPro.TextMeshPro m_textIrishGem7Value;
        public TMPro.TextMeshPro m_textIrishGem8Value;
        public TMPro.TextMeshPro m_textIrishGem9Value;

        // GEM奖池value值数字滚动方式
        public SlotsNumber m_SlotsNumberIrishGem4Value;
        public SlotsNumber m_SlotsNumberIrishGem5Value;
        public SlotsNumber m_SlotsNumberIrishGem6Value;
        public SlotsNumber m_SlotsNumberIrishGem7Value;
        public SlotsNumber m_SlotsNumberIrishGem8Value;
        public SlotsNumber m_SlotsNumberIrishGem9Value;

        /// <summary>
        /// Base payout per tier as a multiple of the total bet; at a bet of 100 the 4-gem base is
        /// 200 and the 9-gem base is 200000.
        /// </summary>
        public static double GEM4_MULTI = 2;
        public static double GEM5_MULTI = 5;
        public static double GEM6_MULTI = 10;
        public static double GEM7_MULTI = 25;
        public static double GEM8_MULTI = 100;
        public static double GEM9_MULTI = 2000;

        /// <summary>
        /// Pool growth per add call as a fraction of the total bet; at a bet of 100 the 4-gem pool
        /// gains 5 and the 9-gem pool gains 10.
        /// </summary>
        public static double GEM4_COEF = 0.05;
        public static double GEM5_COEF = 0.06;
        public static double GEM6_COEF = 0.07;
        public static double GEM7_COEF = 0.08;
        public static double GEM8_COEF = 0.09;
        public static double GEM9_COEF = 0.1;

        [HideInInspector]
        public double m_fIrishGem4Value = 0.0f;
        [HideInInspector]
        public double m_fIrishGem5Value = 0.0f;
        [HideInInspector]
        public double m_fIrishGem6Value = 0.0f;
        [HideInInspector]
        public double m_fIrishGem7Value = 0.0f;
        [HideInInspector]
        public double m_fIrishGem8Value = 0.0f;
        [HideInInspector]
        public double m_fIrishGem9Value = 0.0f;


        /// <summary>
        /// One mask per tier in 4-to-9 order; InitIrishJackPotMask expects all six entries to be
        /// assigned.
        /// </summary>
        public GameObject[] m_goJackpotMask = new GameObject[6];

        void Awake()
        {
        }

        void Start()
        {
            
        }
        
        // Update is called once per frame
	    void Update () 
        {
	        
	    }

        /// <summary>
        /// The class's own Update is empty, so these counters advance only when this method is
        /// called.
        /// </summary>
        public void updateSlotsNumber()
        {
            m_SlotsNumberIrishGem4Value.Update();
            m_SlotsNumberIrishGem5Value.Update();
            m_SlotsNumberIrishGem6Value.Update();
            m_SlotsNumberIrishGem7Value.Update();
            m_SlotsNumberIrishGem8Value.Update();
            m_SlotsNumberIrishGem9Value.Update();
            
        }

        /// <summary>
        /// The first nUnlockNums tiers are uncovered and the rest masked; with 2 unlocked, the 4-
        /// and 5-gem tiers show and 6 to 9 stay covered. Six or more unlocked uncovers all.
        /// </summary>
        public void InitIrishJackPotMask()
        {
            int nJackpotNums = 6;
            int nBetNum = SceneSlotGame.instance.m_nTotalBet;
            int nUnlockNums = OldLevelCommonFunc.getJackpotUnlockNumByTotalBet((int)m_slotsGame.m_enumLevelType, nBetNum);
            for (int i = 0; i < nJackpotNums; ++i)
            {
                if(i < nUnlockNums)
                {
                    m_goJackpotMask[i].SetActive(false);
                }
                else
                {
                    m_goJackpotMask[i].SetActive(true);
                }
            }
        }

        //初始化Jackpots档位显示参数
        public void InitIrishJackpotParam()
        {
            // All six counters share the "N0" format (thousands separators, no decimals) and the
            // same range and step.
            m_SlotsNumberIrishGem4Value = new SlotsNumber("N0", 0, 100000000000, 0.0, 0.01f);
            m_SlotsNumberIrishGem4Value.AddUIText(m_textIrishGem4Value);

            m_SlotsNumberIrishGem5Value = new SlotsNumber("N0", 0, 100000000000, 0.0, 0.01f);
            m_SlotsNumberIrishGem5Value.AddUIText(m_textIrishGem5Value);

            m_SlotsNumberIrishGem6Value = new SlotsNumber("N0", 0, 100000000000, 0.0, 0.01f);
            m_SlotsNumberIrishGem6Value.AddUIText(m_textIrishGem6Value);

            m_SlotsNumberIrishGem7Value = new SlotsNumber("N0", 0, 100000000000, 0.0, 0.01f);
            m_SlotsNumberIrishGem7Value.AddUIText(m_textIrishGem7Value);

            m_SlotsNumberIrishGem8Value = new SlotsNumber("N0", 0, 100000000000, 0.0, 0.01f);
            m_SlotsNumberIrishGem8Value.AddUIText(m_textIrishGem8Value);

            m_SlotsNumberIrishGem9Value = new SlotsNumber("N0", 0, 100000000000, 0.0, 0.01f);
            m_SlotsNumberIrishGem9Value.AddUIText(m_textIrishGem9Value);
            // Reads stored pools immediately so the new counters start from persisted values.
            modifyIrishGemValueByTotalBet(true);
        }

        /// <summary>
        /// Sets each tier's text directly to the bet-based base so it shows at once. The counter
        /// then ends at that base and gets the pool through ChangeDelta. With bReadDB false, the
        /// in-memory pools are kept, e.g. when only the bet changed.
        /// </summary>
        public void modifyIrishGemValueByTotalBet(bool bReadDB)
        {
            if (bReadDB)
            {
                m_fIrishGem4Value = OldLevelCommonFunc.GetGem4Value();
                m_fIrishGem5Value = OldLevelCommonFunc.GetGem5Value();
                m_fIrishGem6Value = OldLevelCommonFunc.GetGem6Value();
                m_fIrishGem7Value = OldLevelCommonFunc.GetGem7Value();
                m_fIrishGem8Value = OldLevelCommonFunc.GetGem8Value();
                m_fIrishGem9Value = OldLevelCommonFunc.GetGem9Value();
            }

            int nBetNum = SceneSlotGame.instance.m_nTotalBet;


            //4星数字对象
            double dValue = (double)nBetNum * GEM4_MULTI;
            // "N0" rounds to a whole number with group separators, e.g. 2000 becomes "2,000" under
            // a culture using commas.
            string str = dValue.ToString("N0");
            m_textIrishGem4Value.text = str;
            m_SlotsNumberIrishGem4Value.End(dValue);
            m_SlotsNumberIrishGem4Value.ChangeDelta(m_fIrishGem4Value, 0f);

            //5星数字对象
            dValue = (double)nBetNum * GEM5_MULTI;
            str = dValue.ToString("N0");
            m_textIrishGem5Value.text = str;
            m_SlotsNumberIrishGem5Value.End(dValue);
            m_SlotsNumberIrishGem5Value.ChangeDelta(m_fIrishGem5Value, 0f);

            //6星数字对象
            dValue = (double)nBetNum * GEM6_MULTI;
            str = dValue.ToString("N0");
            m_textIrishGem6Value.text = str;
            m_SlotsNumberIrishGem6Value.End(dValue);
            m_SlotsNumberIrishGem6Value.ChangeDelta(m_fIrishGem6Value, 0f);

            //7星数字对象
            dValue = (double)nBetNum * GEM7_MULTI;
            str = dValue.ToString("N0");
            m_textIrishGem7Value.text = str;
            m_SlotsNumberIrishGem7Value.End(dValue);
            m_SlotsNumberIrishGem7Value.ChangeDelta(m_fIrishGem7Value, 0f);

            //8星数字对象
            dValue = (double)nBetNum * GEM8_MULTI;
            str = dValue.ToString("N0");
            m_textIrishGem8Value.text = str;
            m_SlotsNumberIrishGem8Value.End(dValue);
            m_SlotsNumberIrishGem8Value.ChangeDelta(m_fIrishGem8Value, 0f);

            //9星数字对象
            dValue = (double)nBetNum * GEM9_MULTI;
            str = dValue.ToString("N0");
            m_textIrishGem9Value.text = str;
            m_SlotsNumberIrishGem9Value.End(dValue);
            m_SlotsNumberIrishGem9Value.ChangeDelta(m_fIrishGem9Value, 0f);
        }

        /// <summary>
        /// Outside simulation, stored pools are reloaded before adding so increments build on
        /// persisted values, then saved and animated to base plus pool. In simulation, only the
        /// in-memory fields grow, with no storage or display changes.
        /// </summary>
        public void addIrishGemValues(bool bSimulationFlag)
        {
            if (m_slotsGame.m_enumLevelType != enumLEVELTYPE.enumLevelType_3X3_Irish)
            {
                return;
            }

            if (!bSimulationFlag)
            {
                m_fIrishGem4Value = OldLevelCommonFunc.GetGem4Value();
                m_fIrishGem5Value = OldLevelCommonFunc.GetGem5Value();
                m_fIrishGem6Value = OldLevelCommonFunc.GetGem6Value();
                m_fIrishGem7Value = OldLevelCommonFunc.GetGem7Value();
                m_fIrishGem8Value = OldLevelCommonFunc.GetGem8Value();
                m_fIrishGem9Value = OldLevelCommonFunc.GetGem9Value();
            }

            // 赢钱的时候，添加对应宝石的奖池的奖励添加
            int nBetNum = SceneSlotGame.instance.m_nTotalBet;
            m_fIrishGem4Value += nBetNum * GEM4_COEF;
            m_fIrishGem5Value += nBetNum * GEM5_COEF;
            m_fIrishGem6Value += nBetNum * GEM6_COEF;
            m_fIrishGem7Value += nBetNum * GEM7_COEF;
            m_fIrishGem8Value += nBetNum * GEM8_COEF;
            m_fIrishGem9Value += nBetNum * GEM9_COEF;

            if (!bSimulationFlag)
            {
                OldLevelCommonFunc.SetGem4Value(m_fIrishGem4Value);
                OldLevelCommonFunc.SetGem5Value(m_fIrishGem5Value);
                OldLevelCommonFunc.SetGem6Value(m_fIrishGem6Value);
                OldLevelCommonFunc.SetGem7Value(m_fIrishGem7Value);
                OldLevelCommonFunc.SetGem8Value(m_fIrishGem8Value);
                OldLevelCommonFunc.SetGem9Value(m_fIrishGem9Value);

                // 四星
                double value = (nBetNum * GEM4_MULTI) + m_fIrishGem4Value;
                double value5 = (nBetNum * GEM5_MULTI) + m_fIrishGem5Value;
                double value6 = (nBetNum * GEM6_MULTI) + m_fIrishGem6Value;
                double value7 = (nBetNum * GEM7_MULTI) + m_fIrishGem7Value;
                double value8 = (nBetNum * GEM8_MULTI) + m_fIrishGem8Value;
                double value9 = (nBetNum * GEM9_MULTI) + m_fIrishGem9Value;
                m_SlotsNumberIrishGem4Value.ChangeTo(value, 0f);
                m_SlotsNumberIrishGem5Value.ChangeTo(value5, 0f);
                m_SlotsNumberIrishGem6Value.ChangeTo(value6, 0f);
                m_SlotsNumberIrishGem7Value.ChangeTo(value7, 0f);
                m_SlotsNumberIrishGem8Value.ChangeTo(value8, 0f);
                m_SlotsNumberIrishGem9Value.ChangeTo(value9, 0f);
            }
        }

        /// <summary>
        /// Zeroes only the in-memory pools and leaves stored values untouched. A later
        /// non-simulation addIrishGemValues reloads the stored values before adding.
        /// </summary>
        public void resetIrishGemValues()
        {
            if (m_slotsGame.m_enumLevelType != enumLEVELTYPE.enumLevelType_3X3_Irish)
            {
                return;
            }

            m_fIrishGem4Value = 0.0f;
            m_fIrishGem5Value = 0.0f;
            m_fIrishGem6Value = 0.0f;
            m_fIrishGem7Value = 0.0f;
            m_fIrishGem8Value = 0.0f;
            m_fIrishGem9Value = 0.0f;
        }

    }
   
}
