/*
 * Rolls and caches the gem look and coin value of an Arab wild symbol for each reel ID. A shared
 * list of coin coefficients is built with a falling distribution, so small multipliers are far
 * more common than large ones. getArabGemInfo picks from a slice of that list whose size depends
 * on the game's return-rate type. It then chooses silver, green or gold gems by comparing the
 * current total bet with ArabLevelUI.m_nMaxTotalbet0. Results go into a static map keyed by reel
 * ID, so a later call for the same ID copies the stored values instead of rolling again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace DalnoTo
{
    public class ArabGemData
    {
        /// <summary>
        /// Shared by every instance. An entry is added only when a reel ID is first rolled, and a
        /// lookup hit returns the stored values unchanged.
        /// </summary>
        public static Dictionary<int, StackedArabGemInfo> s_mapStackedArabGemInfo = new Dictionary<int, StackedArabGemInfo>();

        /// <summary>
        /// Shared weighted pool of coin multipliers. getArabGemInfo indexes only the front part of
        /// it for most rate types, so the order built by initCoinValueCoef matters.
        /// </summary>
        public static List<float> COINVALUECOEF = new List<float>();

        /// <summary>
        /// Zero means no coin value; ArabGemWildSymbolInfo shows the coin label only when this is
        /// above zero.
        /// </summary>
        public int m_nCoinValue = 0;
        public int m_nReelID = -1;
        public int m_nGemNum = 1;

        /// <summary>
        /// The defaults describe one silver gem, which is the same state resetGemInfo restores.
        /// </summary>
        public bool m_bGem1Flag = true;
        public bool m_bGem2Flag = false;
        public bool m_bGem3Flag = false;

        private enumArabTotalBetType m_enumTotalBetType;


        public ArabGemData() { }


        /// <summary>
        /// 使用标准的概率随机数初始化金币系数
        /// </summary>
        public void initCoinValueCoef()
        {
            // Clearing first keeps repeated calls from growing the list, because every
            // ArabGemWildSymbolInfo.Start calls this.
            COINVALUECOEF.Clear();      // 执行一次即可，防止spin spam过程中list无值情况
            float fCurrCoef = 0.25f;      // 系数范围:[0.25, 10.0)
            int nLoopNum = 20;   // 该系数集合内的数量

            // Builds 39 steps from 0.25 to 9.75 in 0.25 increments. The copy count starts at 19
            // and drops by one per step until it reaches 1. So 0.25 appears 19 times, 0.5 appears
            // 18 times, 4.75 appears once, and each step from 5.0 to 9.75 appears once, 210
            // entries in all.
            while (fCurrCoef < 10f)
            {
                if (nLoopNum > 1)    // 生成随机集合的概率分布：等差数列
                {
                    nLoopNum--;
                }

                for (int i = 0; i < nLoopNum; i++)
                {
                    COINVALUECOEF.Add(fCurrCoef);
                }

                fCurrCoef += 0.25f;
            }
        }

        /// <summary>
        /// 计算单个图标的金银宝石属性
        /// </summary>
        /// <param name="nReelID"></param>
        public void getArabGemInfo(int nReelID)
        {
            // Builds the list on demand so the roll works even if no ArabGemWildSymbolInfo.Start
            // has run yet.
            if (COINVALUECOEF.Count == 0)
            {
                initCoinValueCoef();    // 只针对Arab玩法的初始化入口，一般该函数执行一次
            }


            // The cached path copies every stored field but leaves m_nReelID as it was.
            bool bTemp = s_mapStackedArabGemInfo.ContainsKey(nReelID);
            if (bTemp)      // 存在匹配的数据
            {
                this.m_nCoinValue = s_mapStackedArabGemInfo[nReelID].nCoinValue;

                this.m_bGem1Flag = s_mapStackedArabGemInfo[nReelID].bGem1Flag;
                this.m_bGem2Flag = s_mapStackedArabGemInfo[nReelID].bGem2Flag;
                this.m_bGem3Flag = s_mapStackedArabGemInfo[nReelID].bGem3Flag;

                this.m_nGemNum = s_mapStackedArabGemInfo[nReelID].nGemNum;
                return;
            }

            // Note: 目前算法粗糙，依照策划需求直接根据totalbet大小决定绿、金、银宝石，并决定宝石个数问题
            enumReturnRateTYPE enumReturnRateTypeInfo = SlotsGame.instance.m_enumReturnRateType;
            bool bSimulationFlag_low = false;
            int nTotalBet = SceneSlotGame.instance.m_nTotalBet;
            // A total bet below 10 is treated as a simulated spin. The simulation rate type is
            // used, the bet is taken as 100, and later the gem tier is forced to low with a
            // coefficient of 0.1.
            if (nTotalBet < 10)     // sim模式下的特别处理
            {
                bSimulationFlag_low = true;
                enumReturnRateTypeInfo = SlotsGame.instance.m_enumSimRateType;
                nTotalBet = 100;
            }

            // 随机对当前图标附加coinvalue属性值，按目前概率15%的量会随机形成与百倍以内的totalbet正比图标
            // Note: 目前coinvalue是作为一个独立属性存在
            int nCoinValueProb = UnityEngine.Random.Range(0, 100);
            // A coin value is attached with a 15% chance; otherwise m_nCoinValue keeps whatever
            // this instance already held.
            if (nCoinValueProb < 15)
            {
                int elecNum = COINVALUECOEF.Count;
                int nGemNumCoef = elecNum;

                // The rate type limits how far into the 210-entry pool the pick may reach. Rate300
                // uses the whole pool, up to 9.75x. Rate140 uses 210/8 = 26 entries, which are
                // only 0.25x or 0.5x. Rate95, Rate50 and Rate70 use 210/16 = 13 entries, all of
                // them 0.25x. Any other type keeps the full pool.
                if (enumReturnRateTypeInfo == enumReturnRateTYPE.enumReturnType_Rate300)
                {
                    nGemNumCoef = elecNum;     // low volatility
                }
                else if (enumReturnRateTypeInfo == enumReturnRateTYPE.enumReturnType_Rate140)
                {
                    nGemNumCoef = elecNum / 8;  // middle volatility
                }
                else if (enumReturnRateTypeInfo == enumReturnRateTYPE.enumReturnType_Rate95)
                {
                    nGemNumCoef = elecNum / 16;  // middle volatility
                }
                else if (enumReturnRateTypeInfo == enumReturnRateTYPE.enumReturnType_Rate50)
                {
                    nGemNumCoef = elecNum / 16;  // high volatility
                }
                else if (enumReturnRateTypeInfo == enumReturnRateTYPE.enumReturnType_Rate70)
                {
                    nGemNumCoef = elecNum / 16;  // high volatility
                }

                int nCoinValueCoefSubscript = UnityEngine.Random.Range(0, nGemNumCoef);
                // Example: a total bet of 1000 with coefficient 0.5 gives a coin value of 500; the
                // int cast drops any fraction.
                this.m_nCoinValue = (int)(nTotalBet * COINVALUECOEF[nCoinValueCoefSubscript]);
            }


            // 金银宝石，按名称属性来计算不同的金宝石倍数
            float MaxTotalbet0 = ArabLevelUI.m_nMaxTotalbet0;
            // Caps the reference bet at 100000, so for larger maximum bets the ratio is measured
            // against 100000 instead.
            if (MaxTotalbet0 > 100000)
            {
                MaxTotalbet0 = 100000;
            }

            // Example: with a maximum of 1000, a bet of 900 gives 0.9. Since 900 is under 1200,
            // this is divided by 1.8 to give 0.5, which still falls in the high tier. A bet of 300
            // gives 0.3, the mid tier.
            float fTotalBetCoef = (float)nTotalBet / MaxTotalbet0;
            if (nTotalBet < 1200 && fTotalBetCoef > 0.7f)
            {
                fTotalBetCoef /= 1.8f;
            }

            if (fTotalBetCoef >= 0.5f)
            {
                m_enumTotalBetType = enumArabTotalBetType.enumTotalBetType_High;
            }
            else
            {
                if (fTotalBetCoef >= 0.2f)
                {
                    m_enumTotalBetType = enumArabTotalBetType.enumTotalBetType_Mid;
                }
                else
                {
                    m_enumTotalBetType = enumArabTotalBetType.enumTotalBetType_Low;
                }
            }

            enumArabTotalBetType enumTotalBetTypeInfo = m_enumTotalBetType;
            if (bSimulationFlag_low)
            {
                enumTotalBetTypeInfo = enumArabTotalBetType.enumTotalBetType_Low;
                fTotalBetCoef = 0.1f;       // sim模式设置第二个参数
            }

            // Each tier's gem chance, in percent, scales with the ratio. High gives gold at 50
            // times the ratio (25% at 0.5, 50% at 1.0). Mid gives green at 40 times the ratio. Low
            // gives green at 30 times the ratio, which is 3% for a simulated spin. The integer
            // ranges exclude their upper end, so gold gets 16 to 31 gems, green 8 or 9, and silver
            // 1 to 4.
            float fGemProb = UnityEngine.Random.Range(0f, 100f);
            switch (enumTotalBetTypeInfo)
            {
                case enumArabTotalBetType.enumTotalBetType_High:
                    {
                        if (fGemProb < 50 * fTotalBetCoef)    // 金宝石
                        {
                            m_bGem1Flag = false;
                            m_bGem2Flag = false;
                            m_bGem3Flag = true;
                            m_nGemNum = UnityEngine.Random.Range(16, 32);
                        }
                        else    // 绿宝石
                        {
                            m_bGem1Flag = false;
                            m_bGem2Flag = true;
                            m_bGem3Flag = false;
                            m_nGemNum = UnityEngine.Random.Range(8, 10);
                        }
                        break;
                    }

                case enumArabTotalBetType.enumTotalBetType_Mid:
                    {
                        if (fGemProb < 40 * fTotalBetCoef)    // 绿宝石
                        {
                            m_bGem1Flag = false;
                            m_bGem2Flag = true;
                            m_bGem3Flag = false;
                            m_nGemNum = UnityEngine.Random.Range(8, 10);
                        }
                        else    // 银宝石
                        {
                            m_bGem1Flag = true;
                            m_bGem2Flag = false;
                            m_bGem3Flag = false;
                            m_nGemNum = UnityEngine.Random.Range(1, 5);
                        }
                        break;
                    }

                case enumArabTotalBetType.enumTotalBetType_Low:
                    {
                        if (fGemProb < 30 * fTotalBetCoef)    // 绿宝石
                        {
                            m_bGem1Flag = false;
                            m_bGem2Flag = true;
                            m_bGem3Flag = false;
                            m_nGemNum = UnityEngine.Random.Range(8, 10);
                        }
                        else    // 银宝石
                        {
                            m_bGem1Flag = true;
                            m_bGem2Flag = false;
                            m_bGem3Flag = false;
                            m_nGemNum = UnityEngine.Random.Range(1, 5);
                        }
                        break;
                    }
                default:
                    break;
            }

            // 执行绿金宝石操作，将当前物块全部置为绿色并添加属性值到Reel上
            StackedArabGemInfo simArabGemInfoLocal = new StackedArabGemInfo();
            simArabGemInfoLocal.nCoinValue = this.m_nCoinValue;
            simArabGemInfoLocal.nGemNum = this.m_nGemNum;
            simArabGemInfoLocal.bGem1Flag = this.m_bGem1Flag;
            simArabGemInfoLocal.bGem2Flag = this.m_bGem2Flag;
            simArabGemInfoLocal.bGem3Flag = this.m_bGem3Flag;

            this.m_nReelID = nReelID;
            s_mapStackedArabGemInfo.Add(nReelID, simArabGemInfoLocal);
        }


    }
}
