/*
 * Decides what a Witch magic ball shows, either a jackpot tier or a coin value that is a random
 * multiple of totalBet, and sets up its visuals. WitchMagicBallData draws from a weighted
 * multiplier table. WitchMagicBallSymbolInfo picks a tier or a coin, limits big values in respin
 * results through WitchFunc's shared counter, and then calls ShowMagicBallInfo. initMagicBallParam
 * runs once until resetMagicBallInfo clears its guard.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DalnoTo
{
    /// <summary>
    /// magical ball的bonus金额；按COINVALUECOEF随机出totalBet的倍率
    /// </summary>
    public class WitchMagicBallData
    {
        /// <summary>
        /// Zero means no coin value; ShowMagicBallInfo then shows the bonus tier if one is set.
        /// </summary>
        public int m_nCoinValue = 0;
        public string m_strBallBonusName = string.Empty;
        public enumWitchBallBonusType m_enumBallBonusType = enumWitchBallBonusType.enumBonusType_NULL;

        /// <summary>
        /// Weighted by repetition over 49 entries, so a draw gives 1 with 20/49, 2 with 10/49, 3
        /// with 7/49, 4 with 5/49, 5 with 4/49, 10 with 2/49 and 20 with 1/49.
        /// </summary>
        public static List<float> COINVALUECOEF = new List<float> {
                                                1,1,1,1,1,1,1,1,1,1,
                                                1,1,1,1,1,1,1,1,1,1,
                                                2,2,2,2,2,2,2,2,2,2,
                                                3,3,3,3,3,3,3,
                                                4,4,4,4,4,
                                                5,5,5,5,
                                                10,10,
                                                20
        };

        public WitchMagicBallData()
        {
        }

        /// <summary>
        /// Draws one multiplier and stores multiplier times bet, truncated to int: multiplier 3
        /// with totalBet 250 gives 750.
        /// </summary>
        public int initCoinValue(int nTotalBet)
        {
            int nCoinCoefCount = COINVALUECOEF.Count;
            int nRandomIdx = Random.Range(0, nCoinCoefCount);
            float fCoinCoef = COINVALUECOEF[nRandomIdx];
            m_nCoinValue = (int)(fCoinCoef * (float)nTotalBet);
            return m_nCoinValue;
        }

        /// <summary>
        /// Same draw with a bet of 1, so it returns the bare multiplier as an int.
        /// </summary>
        public int getMagicBallCoinValue_simulFunc()
        {
            int nCoinCoefCount = COINVALUECOEF.Count;
            int nRandomIdx = Random.Range(0, nCoinCoefCount);
            float fCoinCoef = COINVALUECOEF[nRandomIdx];
            m_nCoinValue = (int)(fCoinCoef * (float)1);
            return m_nCoinValue;
        }
    }


    public class WitchMagicBallSymbolInfo : MonoBehaviour
    {
        public TMPro.TextMeshPro m_textCoinValue;
        public GameObject m_goCoinValue;
        public GameObject m_goMajor;
        public GameObject m_goMinor;
        public GameObject m_goMini;

        public WitchMagicBallData m_MagicBallData = new WitchMagicBallData();
        [HideInInspector]
        public bool m_bHasInitParam = false;

        #region Unity Native function
        void Awake()
        {
        }

        // Use this for initialization
        void Start()
        {
        }
        #endregion

        /// <summary>
        /// 随机决定魔球是MAJOR/MINOR/MINI bonus还是金额，ReSpin结果中限制大额魔球的数量
        /// </summary>
        /// <param name="bResultDeck"></param>
        public void initMagicBallParam(bool bResultDeck = false)
        {
            // The m_bHasInitParam guard means a ball is drawn only once; resetMagicBallInfo clears
            // the guard.
            if (m_bHasInitParam)
            {
                return;
            }
            m_bHasInitParam = true;

            int nTotalBet = SceneSlotGame.instance.m_nTotalBet;
            m_MagicBallData.m_enumBallBonusType = enumWitchBallBonusType.enumBonusType_NULL;

            // 输出bonus or 随机金额
            const int nExecFlag = 100;
            // Cumulative thresholds over a roll of 0 to 99: 0 gives MAJOR, 1 gives MINOR, 2 or 3
            // give MINI, and 4 and up give a coin value. In free respin only 0 and 1 give MINI,
            // and everything else gives a coin.
            int nMajorFlag = 1;
            int nMinorFlag = 2;
            int nMiniFlag = 4;
            if(WitchFunc.m_bFreeReSpinFlag)
            {
                nMajorFlag = 0;
                nMinorFlag = 0;
                nMiniFlag = 2;
            }

            float temp_iMagicBallCoefficient = 0;
            int nRandomExecFlag = Random.Range(0, nExecFlag);
            // A tier leaves m_nCoinValue untouched, so it must already be 0 (fresh, or after
            // resetMagicBallInfo) for the tier to be shown.
            if (nRandomExecFlag < nMajorFlag)
            {
                m_MagicBallData.m_enumBallBonusType = enumWitchBallBonusType.enumBonusType_MAJOR;
                m_MagicBallData.m_strBallBonusName = "MAJOR";
            }
            else if (nRandomExecFlag < nMinorFlag)
            {
                m_MagicBallData.m_enumBallBonusType = enumWitchBallBonusType.enumBonusType_MINOR;
                m_MagicBallData.m_strBallBonusName = "MINOR";
            }
            else if (nRandomExecFlag < nMiniFlag)
            {
                m_MagicBallData.m_enumBallBonusType = enumWitchBallBonusType.enumBonusType_MINI;
                m_MagicBallData.m_strBallBonusName = "MINI";
            }
            else
            {
                int nBetCoinVal = m_MagicBallData.initCoinValue(nTotalBet);
                // Multiplier recovered from the truncated coin value, and it stays 0 for a tier:
                // totalBet 100 with multiplier 10 gives 1000 / 100 = 10.
                temp_iMagicBallCoefficient = (float)nBetCoinVal / (float)nTotalBet;
            }

            // 最后根据是否需要强制结果替换bigValue bonus
            bool bInReSpinFlag = SlotsGame.instance.gameResult.InReSpin();
            // Applies only to result decks during respin. A tier or a multiplier of 10 or more
            // counts as big value; the shared WitchFunc counter lets the first two through and
            // replaces each later one with a fresh coin draw 70 times in 100.
            if (bResultDeck && bInReSpinFlag)
            {
                // ReSpin中，bonus或10倍以上的金额视为BigValue
                if (nRandomExecFlag < nMiniFlag || temp_iMagicBallCoefficient >= 10)
                {
                    WitchFunc.m_nBigValueMagicBalls++;
                    if (WitchFunc.m_nBigValueMagicBalls > 2) // 前2个正常显示
                    {
                        int nRandExecBigValue = Random.Range(0, 100); // 70%的执行概率
                        if (nRandExecBigValue < 70)
                        {
                            m_MagicBallData.m_enumBallBonusType = enumWitchBallBonusType.enumBonusType_NULL;
                            m_MagicBallData.m_strBallBonusName = string.Empty;
                            m_MagicBallData.initCoinValue(nTotalBet);
                        }
                    }
                }
                // In free respin a coin of 10 or more times the bet is drawn again once; the new
                // draw can still land on 10 or 20.
                if (WitchFunc.m_bFreeReSpinFlag && temp_iMagicBallCoefficient >= 10)
                {
                    m_MagicBallData.initCoinValue(nTotalBet);
                }
            }

            ShowMagicBallInfo();
        }

        public void ShowMagicBallInfo()
        {
            m_goCoinValue.SetActive(false);
            m_goMajor.SetActive(false);
            m_goMinor.SetActive(false);
            m_goMini.SetActive(false);
            // A coin value above zero takes priority over any tier; all four visuals are hidden
            // first, so at most one is shown.
            if (m_MagicBallData.m_nCoinValue > 0)
            {
                m_textCoinValue.text = Util.CoinsToString(m_MagicBallData.m_nCoinValue);
                m_goCoinValue.SetActive(true);
                return;
            }
            switch (m_MagicBallData.m_enumBallBonusType)
            {
                case enumWitchBallBonusType.enumBonusType_MAJOR:
                    m_goMajor.SetActive(true);
                    break;
                case enumWitchBallBonusType.enumBonusType_MINOR:
                    m_goMinor.SetActive(true);
                    break;
                case enumWitchBallBonusType.enumBonusType_MINI:
                    m_goMini.SetActive(true);
                    break;
                default:
                    break;
            }
        }

        public void setSemitransparentGem()
        {
        }

        /// <summary>
        /// Clears the guard, the coin and the visuals so initMagicBallParam can draw again; the
        /// tier field is left as is until the next draw sets it.
        /// </summary>
        public void resetMagicBallInfo()
        {
            m_bHasInitParam = false;
            m_MagicBallData.m_nCoinValue = 0;
            m_MagicBallData.m_strBallBonusName = string.Empty;
            m_textCoinValue.text = string.Empty;
            m_goCoinValue.SetActive(false);
            m_goMajor.SetActive(false);
            m_goMinor.SetActive(false);
            m_goMini.SetActive(false);
        }


    }
}
