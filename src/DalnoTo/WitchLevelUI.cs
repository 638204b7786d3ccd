/*
 * Drives the Witch level's extra UI and reel changes on a SlotsGame: the four jackpot counters,
 * the respin panels, the look of the grand-jackpot lock, swapping reels 1 to 3 between big and
 * normal symbols, and the effects for Wild symbols that win on crossing lines. Each jackpot shows
 * totalBet times its MULTI plus an increment kept in OldLevelCommonFunc's store.
 * InitWitchLevelParam must run first, because it builds the SlotsNumber counters that
 * modifyJackPotValueByTotalBet, addJackPotValue, resetJackPotValues and updateSlotsNumber drive.
 * Check2Witch3WitchEffectKey fills the match lists and spawns effects into a static map, and
 * reset2Witch3WitchEffect must follow to return them to the pool and empty the lists. Static
 * WitchFunc state, such as the free respin flag, is read and cleared here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DalnoTo
{
    public class WitchLevelUI : MonoBehaviour
    {
        // Member variable
        public SlotsGame m_slotsGame;

        public GameObject m_goGrandJackpotMask;
        public TMPro.TextMeshPro m_TMProGrandMask1;
        public TMPro.TextMeshPro m_TMProGrandMask2;
        public TMPro.TextMeshPro m_TMProGrandMask3;
        /// <summary>
        /// Set only by InitGrandJackPotMask: true when the bet unlocks the grand jackpot (unlock
        /// number 1), false otherwise.
        /// </summary>
        [HideInInspector]
        public bool m_bUnlockGrandJackpotFlag = false;


        /// <summary>
        /// Respin overlay pieces: the plain divider is shown for normal respins and the _FreeSpin
        /// one for respins inside free spins; ShowReSpinInfo hides both when respin ends.
        /// </summary>
        public GameObject m_goRespinFenge;
        public GameObject m_goRespinFenge_FreeSpin;
        public GameObject m_goRespinBG;
        public GameObject m_goRespinTip;
        public TMPro.TextMeshPro m_TMProRespinValue;
        /// <summary>
        /// ShowReSpinInfo reads indexes 0 to 3 of the normal set and 0 to 1 of the free set, so the
        /// inspector must fill at least that many entries, each with objects that carry a
        /// SpriteRenderer.
        /// </summary>
        public GameObject[] m_goNormalSplitLines = new GameObject[4];
        public GameObject[] m_goFreeSplitLines = new GameObject[2];

        // 下面四个，是左侧四个金额
        public TMPro.TextMeshPro m_TMProGrandValue; // 滚动金额
        public TMPro.TextMeshPro m_TMProMajorValue;
        public TMPro.TextMeshPro m_TMProMinorValue;
        public TMPro.TextMeshPro m_TMProMiniValue;

        /// <summary>
        /// Rolling counters that drive the four TMPro texts; each is created and bound to its text
        /// in InitWitchLevelParam, which replaces any inspector value of the public grand one.
        /// </summary>
        public SlotsNumber m_SlotsNumberGrandValue;
        SlotsNumber m_SlotsNumberMajorValue;
        SlotsNumber m_SlotsNumberMinorValue;
        SlotsNumber m_SlotsNumberMiniValue;

        /// <summary>
        /// Jackpot increments on top of the bet-based base, mirrored from OldLevelCommonFunc's
        /// store; a shown jackpot is totalBet times its MULTI plus this value.
        /// </summary>
        [HideInInspector]
        public double m_fWitchMiniValue = 0;
        [HideInInspector]
        public double m_fWitchMinorValue = 0;
        [HideInInspector]
        public double m_fWitchMajorValue = 0;
        [HideInInspector]
        public double m_fWitchGrandValue = 0;

        /// <summary>
        /// MULTI sets a jackpot's base as a multiple of totalBet, and COEF sets the share of
        /// totalBet it grows per spin. With totalBet 100 the bases are 1000, 2000, 8000 and 50000
        /// for mini, minor, major and grand, and each spin adds 1, 1.5, 2 and 2.5.
        /// </summary>
        [HideInInspector]
        public static double   MINI_MULTI = 10;
        static double   MINI_COEF = 0.01;
        [HideInInspector]
        public static double   MINOR_MULTI = 20;
        static double   MINOR_COEF = 0.015;
        [HideInInspector]
        public static double   MAJOR_MULTI = 80;
        static double   MAJOR_COEF = 0.02;
        [HideInInspector]
        public static double   GRAND_MULTI = 500;
        static double   GRAND_COEF = 0.025;

        // 1、2、3列发生交叉连线中奖时, 如果在交叉连线中奖时候的中间点位正好存在魔球
        // 1）2个witch符号交叉连线中奖，播特殊动效，动效叠加在中间位置的魔球之上
        // 2）3个witch符号交叉连线中奖，同1)差异是改特效的样式为1x3
        [HideInInspector]
        public List<int> m_listAllMatchPointKey = new List<int>(); // 用来缓存当前中所有图标所在的点位
        /// <summary>
        /// Like m_listAllMatchPointKey, these hold position keys RowCount * reel + row. The 2w list
        /// gets row 1 or row 2 of a reel and the 3w list gets row 2; all three lists grow until
        /// reset2Witch3WitchEffect clears them.
        /// </summary>
        [HideInInspector]
        public List<int> m_listWitch2EffectKey = new List<int>(); // 记录2w交叉连线中奖时的特效点位
        [HideInInspector]
        public List<int> m_listWitch3EffectKey = new List<int>(); // 记录3w交叉连线中奖时的特效点位

        #region Unity Native function
        void Awake()
        {
        }

        // Use this for initialization
        void Start()
        {
        }

        /// <summary>
        /// The free respin flag and the sticky balls' animations are static, so they are cleared
        /// here; otherwise the next scene that loads this level would start in free respin mode
        /// and fail to stick its balls again.
        /// </summary>
        void OnDestroy()
        {
            WitchFunc.m_bFreeReSpinFlag = false;
            WitchFunc.stopAllStickyMagicBallSpineEffect();
        }

        // Update is called once per frame
        void Update()
        {
        }
        #endregion

        /// <summary>
        /// Advances the four counters in one call; the three private ones stay null until
        /// InitWitchLevelParam assigns them.
        /// </summary>
        public void updateSlotsNumber()
        {
            m_SlotsNumberMiniValue.Update();
            m_SlotsNumberMinorValue.Update();
            m_SlotsNumberMajorValue.Update();
            m_SlotsNumberGrandValue.Update();
        }

        /// <summary>
        /// 1、normalReSpin时，显示two box。4个splitLine有效
        /// 2、freeReSpin时，显示full box。2个splitLine有效
        /// 不显示时，隐藏所有box，splitLine放回原来的层级
        /// </summary>
        /// <param name="bShowFlag"></param>
        public void ShowReSpinInfo(bool bShowFlag)
        {
            if (bShowFlag)
            {
                m_goRespinBG.SetActive(true);
                m_goRespinTip.SetActive(true);
                // The static free respin flag decides which divider and split-line set is raised,
                // so it must already be set when this runs with true.
                if (WitchFunc.m_bFreeReSpinFlag)
                {
                    m_goRespinFenge_FreeSpin.SetActive(true);
                    for (int i = 0; i < 2; ++i)
                    {
                        GameObject goReSplitLine = m_goFreeSplitLines[i];
                        SpriteRenderer spriteRendererSplitLine = goReSplitLine.GetComponent<SpriteRenderer>();
                        spriteRendererSplitLine.sortingOrder = -20;
                    }
                }
                else
                {
                    m_goRespinFenge.SetActive(true);
                    for (int i = 0; i < 4; ++i)
                    {
                        GameObject goReSplitLine = m_goNormalSplitLines[i];
                        SpriteRenderer spriteRendererSplitLine = goReSplitLine.GetComponent<SpriteRenderer>();
                        spriteRendererSplitLine.sortingOrder = -20;
                    }
                }

                // The counter text is refreshed only on the show path; hiding leaves its last
                // value.
                int nReSpinCount = OldLevelCommonFunc.getReSpinCount();
                m_TMProRespinValue.text = nReSpinCount.ToString();
            }
            else
            {
                m_goRespinBG.SetActive(false);
                m_goRespinTip.SetActive(false);
                m_goRespinFenge.SetActive(false);
                m_goRespinFenge_FreeSpin.SetActive(false);

                // Hiding resets both split-line sets whatever the mode, each to its own sorting
                // order, so either set is restored even if the flag changed while shown.
                for (int i = 0; i < 4; ++i)
                {
                    GameObject goReSplitLine = m_goNormalSplitLines[i];
                    SpriteRenderer spriteRendererSplitLine = goReSplitLine.GetComponent<SpriteRenderer>();
                    spriteRendererSplitLine.sortingOrder = -29;
                }
                for (int i = 0; i < 2; ++i)
                {
                    GameObject goReSplitLine = m_goFreeSplitLines[i];
                    SpriteRenderer spriteRendererSplitLine = goReSplitLine.GetComponent<SpriteRenderer>();
                    spriteRendererSplitLine.sortingOrder = -27;
                }

                // Leaving respin also ends free respin mode: the flag is cleared, and the
                // free-spin UI is hidden only when the game result is no longer in free spin.
                if (WitchFunc.m_bFreeReSpinFlag)
                {
                    WitchFunc.m_bFreeReSpinFlag = false;
                    bool bInFreeSpinFlag = m_slotsGame.gameResult.InFreeSpin();
                    if (!bInFreeSpinFlag)
                    {
                        SceneSlotGame.instance.ShowFreeSpinUI(false);
                    }
                    else
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Order matters: the respin panels are set from the current result, then the counters are
        /// built, and only then can modifyJackPotValueByTotalBet feed them, reading increments from
        /// the store.
        /// </summary>
        public void InitWitchLevelParam()
        {
            bool bInReSpinFlag = m_slotsGame.gameResult.InReSpin();
            ShowReSpinInfo(bInReSpinFlag);

            m_SlotsNumberGrandValue = new SlotsNumber("N0", 0, 10000000000, 0, 0.001f);
            m_SlotsNumberGrandValue.AddUIText(m_TMProGrandValue);
            m_SlotsNumberMajorValue = new SlotsNumber("N0", 0, 10000000000, 0, 0.001f);
            m_SlotsNumberMajorValue.AddUIText(m_TMProMajorValue);
            m_SlotsNumberMinorValue = new SlotsNumber("N0", 0, 10000000000, 0, 0.001f);
            m_SlotsNumberMinorValue.AddUIText(m_TMProMinorValue);
            m_SlotsNumberMiniValue = new SlotsNumber("N0", 0, 10000000000, 0, 0.001f);
            m_SlotsNumberMiniValue.AddUIText(m_TMProMiniValue);

            modifyJackPotValueByTotalBet(true);
        }

        /// <summary>
        /// 需要根据totalBet，初始化大奖的解锁状态
        /// </summary>
        public void InitGrandJackPotMask()
        {
            // OldLevelCommonFunc decides the unlock from level type and bet. The mask object
            // itself is always hidden, so the lock state shows only through the alpha of the three
            // texts.
            int nTotalBet = SceneSlotGame.instance.m_nTotalBet;
            int nJackpotUnlockNum = OldLevelCommonFunc.getJackpotUnlockNumByTotalBet((int)m_slotsGame.m_enumLevelType, nTotalBet);
            m_goGrandJackpotMask.SetActive(false);
            // Only alpha changes and each text keeps its own RGB: unlock number 1 gives alpha 1,
            // and any other number gives 0.5.
            if (nJackpotUnlockNum == 1) // 解除锁定
            {
                var color1 = m_TMProGrandMask1.color;
                m_TMProGrandMask1.color = new Color(color1.r, color1.g, color1.b, 1.0f);
                var color2 = m_TMProGrandMask2.color;
                m_TMProGrandMask2.color = new Color(color2.r, color2.g, color2.b, 1.0f);
                var color3 = m_TMProGrandMask3.color;
                m_TMProGrandMask3.color = new Color(color3.r, color3.g, color3.b, 1.0f);
                m_bUnlockGrandJackpotFlag = true;
            }
            else
            {
                var color1 = m_TMProGrandMask1.color;
                m_TMProGrandMask1.color = new Color(color1.r, color1.g, color1.b, 0.5f);
                var color2 = m_TMProGrandMask2.color;
                m_TMProGrandMask2.color = new Color(color2.r, color2.g, color2.b, 0.5f);
                var color3 = m_TMProGrandMask3.color;
                m_TMProGrandMask3.color = new Color(color3.r, color3.g, color3.b, 0.5f);
                m_bUnlockGrandJackpotFlag = false;
            }
        }

        /// <summary>
        /// 根据totalBet重置jackpot显示的基础值，再加上累积的增量
        /// </summary>
        public void modifyJackPotValueByTotalBet(bool bReadDB)
        {
            // Non-Witch levels leave the counters untouched. With bReadDB false the in-memory
            // increments are kept, so simulated values can be shown.
            if(m_slotsGame.m_enumLevelType != enumLEVELTYPE.enumLevelType_Witch)
            {
                return;
            }

            if (bReadDB)
            {
                m_fWitchMiniValue = OldLevelCommonFunc.GetMiniValue();
                m_fWitchMinorValue = OldLevelCommonFunc.GetMinorValue();
                m_fWitchMajorValue = OldLevelCommonFunc.GetMajorValue();
                m_fWitchGrandValue = OldLevelCommonFunc.GetGrandValue();
            }


            int nTotalBet = SceneSlotGame.instance.m_nTotalBet;
            // int times double promotes to double, so a large bet cannot overflow here. With
            // totalBet 200 and a stored mini increment of 3.4, the counter is ended at the base
            // 2000 and then given 3.4 as its delta.
            double fMiniBaseValue = (double)(nTotalBet * MINI_MULTI);
            m_SlotsNumberMiniValue.End(fMiniBaseValue);
            m_SlotsNumberMiniValue.ChangeDelta(m_fWitchMiniValue);

            double fMinorBaseValue = (double)(nTotalBet * MINOR_MULTI);
            m_SlotsNumberMinorValue.End(fMinorBaseValue);
            m_SlotsNumberMinorValue.ChangeDelta(m_fWitchMinorValue);

            double fMajorBaseValue = (double)(nTotalBet * MAJOR_MULTI);
            m_SlotsNumberMajorValue.End(fMajorBaseValue);
            m_SlotsNumberMajorValue.ChangeDelta(m_fWitchMajorValue);

            double fGrandBaseValue = (double)(nTotalBet * GRAND_MULTI);
            m_SlotsNumberGrandValue.End(fGrandBaseValue);
            m_SlotsNumberGrandValue.ChangeDelta(m_fWitchGrandValue);
        }

        /// <summary>
        /// 每次转动之后，增加金额，动画显示
        /// </summary>
        /// <param name="bSimulationFlag"></param>
        public void addJackPotValue(bool bSimulationFlag)
        {
            if(m_slotsGame.m_enumLevelType != enumLEVELTYPE.enumLevelType_Witch)
            {
                return;
            }

            // In simulation the store is neither read nor written and the counters do not move.
            // Only the in-memory increments grow, so repeated simulated spins build on whatever
            // values were loaded last.
            if (!bSimulationFlag)
            {
                m_fWitchMiniValue = OldLevelCommonFunc.GetMiniValue();
                m_fWitchMinorValue = OldLevelCommonFunc.GetMinorValue();
                m_fWitchMajorValue = OldLevelCommonFunc.GetMajorValue();
                m_fWitchGrandValue = OldLevelCommonFunc.GetGrandValue();
            }

            int nTotalBet = SceneSlotGame.instance.m_nTotalBet;
            // Growth is proportional to the current bet: totalBet 100 adds 1, 1.5, 2 and 2.5 to
            // mini, minor, major and grand.
            m_fWitchMiniValue += nTotalBet * MINI_COEF;
            m_fWitchMinorValue += nTotalBet * MINOR_COEF;
            m_fWitchMajorValue += nTotalBet * MAJOR_COEF;
            m_fWitchGrandValue += nTotalBet * GRAND_COEF;

            if (!bSimulationFlag)
            {
                // The store is updated first, then each counter animates to base plus new
                // increment; with totalBet 100 and a grand increment now at 12.5, the grand target
                // is 50012.5.
                OldLevelCommonFunc.SetMiniValue(m_fWitchMiniValue);
                OldLevelCommonFunc.SetMinorValue(m_fWitchMinorValue);
                OldLevelCommonFunc.SetMajorValue(m_fWitchMajorValue);
                OldLevelCommonFunc.SetGrandValue(m_fWitchGrandValue);

                double fMiniBaseValue = (double)(nTotalBet * MINI_MULTI) + m_fWitchMiniValue;
                double fMinorBaseValue = (double)(nTotalBet * MINOR_MULTI) + m_fWitchMinorValue;
                double fMajorBaseValue = (double)(nTotalBet * MAJOR_MULTI) + m_fWitchMajorValue;
                double fGrandBaseValue = (double)(nTotalBet * GRAND_MULTI) + m_fWitchGrandValue;

                m_SlotsNumberMiniValue.ChangeTo(fMiniBaseValue);
                m_SlotsNumberMinorValue.ChangeTo(fMinorBaseValue);
                m_SlotsNumberMajorValue.ChangeTo(fMajorBaseValue);
                m_SlotsNumberGrandValue.ChangeTo(fGrandBaseValue);
            }
        }

        /// <summary>
        /// 只重置被贴在屏幕上的bonus
        /// </summary>
        /// <param name="listStickyJackpotType"></param>
        public void resetJackPotValues(ref List<int> listStickyJackpotType)
        {
            // Each listed type zeroes its stored increment and ends its counter at the bare base.
            // Duplicates just repeat the reset, and unknown values fall to default. The in-memory
            // m_fWitch fields are not zeroed here, so they keep the old increment until the store
            // is read again.
            int nTotalBet = SceneSlotGame.instance.m_nTotalBet;
            for (int i = 0, nMaxLen = listStickyJackpotType.Count; i < nMaxLen; ++i)
            {
                int nJackpotType = listStickyJackpotType[i];
                switch ((enumWitchBallBonusType)nJackpotType)
                {
                    case enumWitchBallBonusType.enumBonusType_MINI:
                        OldLevelCommonFunc.SetMiniValue(0);
                        double fMiniBaseValue = (double)(nTotalBet * MINI_MULTI);
                        m_SlotsNumberMiniValue.End(fMiniBaseValue);

                        break;
                    case enumWitchBallBonusType.enumBonusType_MINOR:
                        OldLevelCommonFunc.SetMinorValue(0);
                        double fMinorBaseValue = (double)(nTotalBet * MINOR_MULTI);
                        m_SlotsNumberMinorValue.End(fMinorBaseValue);

                        break;
                    case enumWitchBallBonusType.enumBonusType_MAJOR:
                        OldLevelCommonFunc.SetMajorValue(0);
                        double fMajorBaseValue = (double)(nTotalBet * MAJOR_MULTI);
                        m_SlotsNumberMajorValue.End(fMajorBaseValue);

                        break;
                    case enumWitchBallBonusType.enumBonusType_GRAND:
                        OldLevelCommonFunc.SetGrandValue(0);
                        double fGrandBaseValue = (double)(nTotalBet * GRAND_MULTI);
                        m_SlotsNumberGrandValue.End(fGrandBaseValue);

                        break;
                    default:
                        break;
                }
            }
        }

        //重置minor和minior后，要用的
        public double getWitchMiniValue()
        {
            // Returns the value a jackpot shows: totalBet 100 with a mini increment of 5 gives
            // 1005. It uses the in-memory increment, so it reflects a reset only after
            // addJackPotValue (outside simulation) or modifyJackPotValueByTotalBet(true) has
            // reloaded the field.
            int nTotalBet = SceneSlotGame.instance.m_nTotalBet;
            double fMiniBaseValue = (double)(nTotalBet * MINI_MULTI) + m_fWitchMiniValue;
            return fMiniBaseValue;
        }
        /// <summary>
        /// Same shape with MINOR_MULTI; the major and grand getters follow with their own MULTI, so
        /// totalBet 100 and an increment of 5 give 2005, 8005 and 50005.
        /// </summary>
        public double getWitchMinorValue()
        {
            int nTotalBet = SceneSlotGame.instance.m_nTotalBet;
            double fMinorBaseValue = (double)(nTotalBet * MINOR_MULTI) + m_fWitchMinorValue;
            return fMinorBaseValue;
        }
        public double getWitchMajorValue()
        {
            int nTotalBet = SceneSlotGame.instance.m_nTotalBet;
            double fMajorBaseValue = (double)(nTotalBet * MAJOR_MULTI) + m_fWitchMajorValue;
            return fMajorBaseValue;
        }
        public double getWitchGrandValue()
        {
            int nTotalBet = SceneSlotGame.instance.m_nTotalBet;
            double fGrandBaseValue = (double)(nTotalBet * GRAND_MULTI) + m_fWitchGrandValue;
            return fGrandBaseValue;
        }

        /// <summary>
        /// 非freeSpin下的normal，除了必须以large3开头切随意连接外，其余尽量替换为normal3
        /// </summary>
        public void initReel123SymbolsFromNormalToFreeSpin()
        {
            // Only reels 1 to 3 change and reel 0 keeps its symbols. Reels 2 and 3 get Big3_other
            // in every row, while reel 1 gets a Big3_1_1 of a random kind in row 0 and Big3_other
            // below, so the big symbol starts at reel 1's top.
            int nReplaceSymbolID = 0;
            int nSymbolAddCount = 0;

            const int nPreAddReelCount = 3;
            for (int i = 1; i <= nPreAddReelCount; ++i)
            {
                nSymbolAddCount = m_slotsGame.Reels[i].m_nAddSymbolNums;
                for (int j = 0; j < m_slotsGame.RowCount; ++j)
                {
                    // 1--3列 第一行必须是Big3_1(1~5)，且不能是Big3_other
                    if (i == 2 || i == 3) //(i==2)、(i==3)的替换符号必须是Big3_other
                    {
                        nReplaceSymbolID = m_slotsGame.GetSymbolIdxByType(SymbolType.Big3_other);
                    }
                    else if (j == 0)
                    {
                        // Random.Range with int bounds excludes the upper one, so the kind tag
                        // comes from symbol IDs 0 to 4.
                        int nKindID = Random.Range(0, 5);
                        string strKindTag = m_slotsGame.GetSymbol(nKindID).m_strKindTag;
                        nReplaceSymbolID = m_slotsGame.GetSymbolIdByTypeAndKindTag(SymbolType.Big3_1_1, strKindTag);
                    }
                    else
                    {
                        nReplaceSymbolID = m_slotsGame.GetSymbolIdxByType(SymbolType.Big3_other);
                    }

                    // Deck key: with RowCount 3, reel 2 row 1 is 3 * 2 + 1 = 7.
                    int nSymPosKey = m_slotsGame.RowCount * i + j;
                    // replaceSymbol updates the Deck and the reel slot at index j. The lines after
                    // write the same ID into the slot shifted by m_nAddSymbolNums, return that
                    // slot's old object to the pool, and place an Instantiate clone of the
                    // returned object there.
                    GameObject symPrefab = replaceSymbol(nSymPosKey, nReplaceSymbolID);

                    m_slotsGame.Reels[i].m_curSymbolIds[j + nSymbolAddCount] = nReplaceSymbolID;
                    if (m_slotsGame.Reels[i].Symbols[j + nSymbolAddCount] != null)
                    {
                        SymbolObjectPool.Unspawn(m_slotsGame.Reels[i].Symbols[j + nSymbolAddCount]);
                    }
                    GameObject newSpeedUpSymbol = GameObject.Instantiate(symPrefab) as GameObject;
                    newSpeedUpSymbol.transform.SetParent(m_slotsGame.Reels[i].transform);
                    newSpeedUpSymbol.transform.localPosition = m_slotsGame.Reels[i].SymbolPos[j + nSymbolAddCount];
                    m_slotsGame.Reels[i].Symbols[j + nSymbolAddCount] = newSpeedUpSymbol;
                }
            }
        }

        /// <summary>
        /// freeSpin结束回到normal时，1~3列替换为随机的普通符号
        /// </summary>
        public void initReel123SymbolsFromFreeSpinToNormal()
        {
            // Reverse swap: every cell of reels 1 to 3 gets a random symbol ID from 0 to 4, with
            // the same Deck and reel-slot updates as the normal-to-free path.
            int nReplaceSymbolID = 0;
            int nSymbolAddCount = 0;

            const int nPreAddReelCount = 3;
            for (int i = 1; i <= nPreAddReelCount; ++i)
            {
                nSymbolAddCount = m_slotsGame.Reels[i].m_nAddSymbolNums;
                for (int j = 0; j < m_slotsGame.RowCount; ++j)
                {
                    nReplaceSymbolID = UnityEngine.Random.Range(0, 5);

                    int nSymPosKey = m_slotsGame.RowCount * i + j;
                    GameObject symPrefab = replaceSymbol(nSymPosKey, nReplaceSymbolID);

                    m_slotsGame.Reels[i].m_curSymbolIds[j + nSymbolAddCount] = nReplaceSymbolID;
                    if (m_slotsGame.Reels[i].Symbols[j + nSymbolAddCount] != null)
                    {
                        SymbolObjectPool.Unspawn(m_slotsGame.Reels[i].Symbols[j + nSymbolAddCount]);
                    }
                    GameObject newSpeedUpSymbol = GameObject.Instantiate(symPrefab) as GameObject;
                    newSpeedUpSymbol.transform.SetParent(m_slotsGame.Reels[i].transform);
                    newSpeedUpSymbol.transform.localPosition = m_slotsGame.Reels[i].SymbolPos[j + nSymbolAddCount];
                    m_slotsGame.Reels[i].Symbols[j + nSymbolAddCount] = newSpeedUpSymbol;
                }
            }
        }

        /// <summary>
        /// 给指定点位、指定符号执行替换操作
        /// </summary>
        /// <param name="nSrcKey"></param>
        /// <param name="nDesSymbolID"></param>
        /// <returns></returns>
        private GameObject replaceSymbol(int nSrcKey, int nDesSymbolID)
        {
            // The Deck is written first, and then the key is split back into reel and row; with
            // RowCount 3, key 7 is reel 7 / 3 = 2 and row 7 % 3 = 1. The old object goes back to
            // the pool before a pooled copy of the new prefab is placed with scale one.
            m_slotsGame.Deck[nSrcKey] = nDesSymbolID;
            int nReelIndex = 0;
            int nReelRowIndex = 0;
            nReelIndex = nSrcKey / m_slotsGame.RowCount;
            nReelRowIndex = nSrcKey % m_slotsGame.RowCount;

            m_slotsGame.Reels[nReelIndex].m_curSymbolIds[nReelRowIndex] = nDesSymbolID;
            if (m_slotsGame.Reels[nReelIndex].Symbols[nReelRowIndex] != null)
            {
                SymbolObjectPool.Unspawn(m_slotsGame.Reels[nReelIndex].Symbols[nReelRowIndex]);
            }
            Symbol symbol = m_slotsGame.GetSymbol(nDesSymbolID);
            GameObject newSymbol = SymbolObjectPool.Spawn(symbol.prfab);
            newSymbol.transform.SetParent(m_slotsGame.Reels[nReelIndex].transform);
            newSymbol.transform.localScale = Vector3.one;
            newSymbol.transform.localPosition = m_slotsGame.Reels[nReelIndex].SymbolPos[nReelRowIndex];
            m_slotsGame.Reels[nReelIndex].Symbols[nReelRowIndex] = newSymbol;
            return newSymbol;
        }

        /// <summary>
        /// 修改魔球符号的Stencil比较方式
        /// </summary>
        /// <param name="go"></param>
        /// <param name="nCompValue"></param>
        private void ModifyMagicBallMask(GameObject go, int nCompValue)
        {
            // Transform.Find returns null when no child is named CommonMask, so the symbol must
            // have one. The stencil reference is read from that mask's material and passed with
            // the caller's comparison to WitchFunc for the symbol's Spine materials.
            GameObject goMask = go.transform.Find("CommonMask").gameObject;
            int nStencilCompID = Shader.PropertyToID("_StencilComp");
            var spriteMask = goMask.GetComponent<SpriteRenderer>();
            var material = spriteMask.material;
            int nStencilID = Shader.PropertyToID("_Stencil");
            int stencilValue = material.GetInt(nStencilID);

            WitchFunc.changeSpineMaterialStencilComp(go, nCompValue, stencilValue);
        }

        /// <summary>
        /// Runs per landed reel. Magic balls are spotted by kind tag and balls on sticky positions
        /// are skipped. The landing sound plays at most once per call, and each remaining ball gets
        /// stencil comparison 8 with its mask's stencil reference, plus a pop tween.
        /// </summary>
        public void CheckPlayMagicBallEffect(int nReelIndex)
        {
            bool bSetSoundEffectFlag = true;
            for (int symPos = 0, symMax = m_slotsGame.Reels[nReelIndex].m_nReelRow; symPos < symMax; symPos++)
            {
                //如果魔球符号没有落在贴住的位置，播放缩小更大的动画
                int nSymbolID = m_slotsGame.Reels[nReelIndex].m_curSymbolIds[symPos];
                string strKindTag = m_slotsGame.GetSymbol(nSymbolID).m_strKindTag;
                if (strKindTag != m_slotsGame.GetSymbolByType(SymbolType.WitchMagicBall).m_strKindTag)
                {
                    continue;
                }
                //如果符号落在贴住的符号上面，则舍弃，不为之设置特效
                int nOutPosKey = -1;
                bool bExistFlagWithSticky = m_slotsGame.Reels[nReelIndex].isStickyPos(symPos, out nOutPosKey);
                if (bExistFlagWithSticky)
                {
                    continue;
                }
                // 每列只播放一次bonus落下的音效
                if (bSetSoundEffectFlag)
                {
                    OldLevelAudioManager.PlayBonusLanded();
                    bSetSoundEffectFlag = false;
                }

                GameObject goCurrentSymbol = m_slotsGame.Reels[nReelIndex].Symbols[symPos];

                // 用来查找Info中的CommonMask，并将StencilComp强制设置为8
                int nStencilCompID = 8;
                GameObject goMask = goCurrentSymbol.transform.Find("CommonMask").gameObject;
                var spriteMask = goMask.GetComponent<SpriteRenderer>();
                var material = spriteMask.material;
                int nStencilID = Shader.PropertyToID("_Stencil");
                int stencilValue = material.GetInt(nStencilID);
                WitchFunc.changeSpineMaterialStencilComp(goCurrentSymbol, nStencilCompID, stencilValue);

                // The pop scales to 1.2 over 0.2 s and back once by ping-pong; it is skipped on
                // reel 1 during free spin.
                bool bPlayScaleAni = true;
                bool bInFreeSpinFlag = m_slotsGame.gameResult.InFreeSpin();
                if (bInFreeSpinFlag && nReelIndex == 1)
                {
                    bPlayScaleAni = false;
                }
                if (bPlayScaleAni)
                {
                    LeanTween.scale(goCurrentSymbol, new Vector3(1.2f, 1.2f, 1f), 0.2f).setLoopPingPong(1);
                }
            }
        }

        /// <summary>
        /// 初始化listAllMatchPointKey，根据连线结果记录所有中奖的点位
        /// </summary>
        private void InitAllMatchPointKeys()
        {
            // For each win, reels 0 through nMaxMatchReelID inclusive add the line's row in that
            // reel as a key, skipping duplicates. With RowCount 3, line rows 1,1,0 and
            // nMaxMatchReelID 1, keys 1 and 4 are added. Nothing is cleared here, so without
            // reset2Witch3WitchEffect in between, older keys remain.
            for (int i = 0, nMaxLen = m_slotsGame.gameResult.Wins.Count; i < nMaxLen; ++i)
            {
                WinItem tempWinItem = m_slotsGame.gameResult.Wins[i];
                int nLineIdx = tempWinItem.m_nLineID;
                Line line = m_slotsGame.GetLine(nLineIdx);
                for (int nReelIdx = 0; nReelIdx < m_slotsGame.Reels.Count; nReelIdx++)
                {
                    if (nReelIdx > tempWinItem.nMaxMatchReelID)
                    {
                        break;
                    }

                    int nPosKey = m_slotsGame.RowCount * nReelIdx + line.Slots[nReelIdx];
                    var listMatchPointKeys = m_listAllMatchPointKey;
                    bool bNotContain = !listMatchPointKeys.Contains(nPosKey);
                    if (bNotContain)
                    {
                        listMatchPointKeys.Add(nPosKey);
                    }
                }
            }
        }
        /// <summary>
        /// 列中发生2或3个witch的交叉连线中奖时，记录特效点位到m_listWitch2EffectKey/m_listWitch3EffectKey，并播放特效
        /// </summary>
        public void Check2Witch3WitchEffectKey()
        {
            // Each reel is checked on rows 0, 1 and 2 only, so RowCount must be at least 3. The
            // middle row must be a match point, and so must at least one neighbour; the witch is
            // tested as SymbolType.Wild.
            InitAllMatchPointKeys();
            int nWitch2SpriteSymbolID = m_slotsGame.GetSymbolIdByTypeAndKindTag(SymbolType.Big3_other, "effectNvwu1x2");
            int nWitch3SpriteSymbolID = m_slotsGame.GetSymbolIdByTypeAndKindTag(SymbolType.Big3_other, "effectNvwu1x3");
            for (int nReelIndex = 0; nReelIndex < m_slotsGame.Reels.Count; nReelIndex++)
            {
                int nPlay2or3Witch = 0; // 0，无2或者3w效果 1---2w  2--3w
                // Keys of rows 2, 1 and 0 of this reel; with RowCount 3 and reel 1 these are 5, 4
                // and 3.
                int nOutMatch3WitchPos = 2 + m_slotsGame.RowCount * nReelIndex;
                int nOutMatch2WitchPos = 1 + m_slotsGame.RowCount * nReelIndex;
                int nOutNonMatchPos = 0 + m_slotsGame.RowCount * nReelIndex;
                bool bHasMatch2WitchPos = m_listAllMatchPointKey.Contains(nOutMatch2WitchPos);
                if (!bHasMatch2WitchPos) // 中间点位没有中奖，则不用考虑
                {
                    continue;
                }
                bool bHasMatch3WitchPos = m_listAllMatchPointKey.Contains(nOutMatch3WitchPos);
                bool bHasNonMatchPosity = m_listAllMatchPointKey.Contains(nOutNonMatchPos);
                if (!bHasNonMatchPosity && !bHasMatch3WitchPos) // 中间点位两侧都没有中奖点位
                {
                    continue;
                }

                int nOutSymbolMatch3WitchforP = m_slotsGame.Deck[nOutMatch3WitchPos];
                int nOutSymbolMatch2WitchforP = m_slotsGame.Deck[nOutMatch2WitchPos];
                int nOutSymbolNonMatchWitchforP = m_slotsGame.Deck[nOutNonMatchPos];

                SymbolType outSymMatch3WitchType = m_slotsGame.GetSymbol(nOutSymbolMatch3WitchforP).type;
                SymbolType outSymMatch2WitchType = m_slotsGame.GetSymbol(nOutSymbolMatch2WitchforP).type;
                SymbolType outSymNonMatchWitchType = m_slotsGame.GetSymbol(nOutSymbolNonMatchWitchforP).type;

                bool bWitchMatch = false;
                int  nResultSymbolID = -1;
                Vector3 fResultPos = Vector3.zero; //Vector是结构体，所以可以这样初始化为0
                int nResultKey = -1; // 就是上面3个点位中的一个
                bool bShow1x3Flag = false;
                bool bResultOne2w = false;
                bool bResultTwo2w = false;
                // All three rows are Wild: if all three are matched, the 1x3 effect goes at row 2;
                // if only rows 0 and 1 are matched, a 1x2 goes at row 1; if only rows 1 and 2 are
                // matched, a 1x2 goes at row 2.
                if (outSymNonMatchWitchType == SymbolType.Wild //在nonMatchPos有witch
                    && outSymMatch2WitchType == outSymNonMatchWitchType
                    && outSymMatch3WitchType == outSymMatch2WitchType)
                { //3连
                    if (bHasNonMatchPosity && bHasMatch2WitchPos && bHasMatch3WitchPos)
                    {
                        m_listWitch3EffectKey.Add(nOutMatch3WitchPos);
                        bWitchMatch = true;
                        bShow1x3Flag = true;
                        nResultKey = nOutMatch3WitchPos;
                        nResultSymbolID = nWitch3SpriteSymbolID;
                        fResultPos = m_slotsGame.Reels[nReelIndex].SymbolPos[2];
                    }
                    else if (bHasNonMatchPosity && bHasMatch2WitchPos)
                    {
                        bResultTwo2w = true;
                    }
                    else if (bHasMatch2WitchPos && bHasMatch3WitchPos)
                    {
                        bResultOne2w = true;
                    }
                }
                else
                {
                    // Not all three are Wild: both pairs cannot hold at once, since that would
                    // need all three Wild, so at most one 2w flag is set and each reel plays at
                    // most one effect.
                    if (outSymMatch3WitchType == SymbolType.Wild
                        && outSymMatch3WitchType == outSymMatch2WitchType
                        && bHasMatch2WitchPos && bHasMatch3WitchPos)
                    {
                        // 点位1和2的witch交叉连线
                        bResultOne2w = true;
                    }
                    if (outSymNonMatchWitchType == SymbolType.Wild
                        && outSymNonMatchWitchType == outSymMatch2WitchType
                        && bHasNonMatchPosity && bHasMatch2WitchPos)
                    {
                        // 点位0和1的witch交叉连线
                        bResultTwo2w = true;
                    }
                }

                // One2w covers rows 1 and 2, so its effect is keyed and placed at row 2; Two2w
                // covers rows 0 and 1 and goes to row 1.
                if (bResultOne2w)
                {
                    m_listWitch2EffectKey.Add(nOutMatch3WitchPos);
                    bWitchMatch = true;
                    nResultKey = nOutMatch3WitchPos;
                    nResultSymbolID = nWitch2SpriteSymbolID;
                    fResultPos = m_slotsGame.Reels[nReelIndex].SymbolPos[2];
                }
                if (bResultTwo2w)
                {
                    m_listWitch2EffectKey.Add(nOutMatch2WitchPos);
                    bWitchMatch = true;
                    nResultKey = nOutMatch2WitchPos;
                    nResultSymbolID = nWitch2SpriteSymbolID;
                    fResultPos = m_slotsGame.Reels[nReelIndex].SymbolPos[1];
                }

                if (bWitchMatch)
                {
                    play23WitchEffect(nReelIndex, nResultSymbolID, fResultPos, bShow1x3Flag);
                }
            }
        }

        /// <summary>
        /// Static, so spawned effects outlive this component and are shared by every instance.
        /// Dictionary.Add throws on a key already present, so an effect object must be removed by
        /// reset2Witch3WitchEffect before it can be added again.
        /// </summary>
        static Dictionary<GameObject, SpineEffect> m_map2Witch3WitchSpineEffects = new Dictionary<GameObject, SpineEffect>();
        private void play23WitchEffect(int nReelID, int nEffectID, Vector3 effectPos, bool b1x3EffectFlag)
        {
            // Start and end pose of the effect's maskbg child for the 1x2 effect; the 1x3 branch
            // swaps in its own pair.
            Vector3 startPos = new Vector3(-108f, 108f, 0f);
            Vector3 startScale = new Vector3(0.18f, 0.06f, 1f);
            Vector3 endPos = new Vector3(0.9f, -120f, 0f); // editor效果
            Vector3 endScale = new Vector3(1.272624f, 1.33960f, 1f);

            if (b1x3EffectFlag)
            {
                startPos = new Vector3(-119f, 113f, 0f);
                startScale = new Vector3(0.07f, 0.03f, 1f);
                endPos = new Vector3(0.4f, -238.8f, 0f); // editor效果
                endScale = new Vector3(1.272688f, 1.994868f, 1f);
            }

            // Linear interpolation over 0.5 s: at value 0.5 the 1x2 mask sits at x = -108 + 0.5 *
            // 108.9 = -53.55 and y = 108 + 0.5 * -228 = -6.
            Vector3 deltaPos = endPos - startPos;
            Vector3 deltaScale = endScale - startScale;
            Vector3 pos = startPos;
            Vector3 scale = startScale;

            Symbol effectSym = m_slotsGame.GetSymbol(nEffectID);
            GameObject goEffect = SymbolObjectPool.Spawn(effectSym.prfab);
            // Parented to the reel's tr and placed with unit scale at the chosen row's SymbolPos.
            goEffect.transform.SetParent(m_slotsGame.Reels[nReelID].tr);
            goEffect.transform.localScale = Vector3.one;
            goEffect.transform.localPosition = effectPos;

            Transform trMaskbg = goEffect.transform.Find("maskbg");
            trMaskbg.localPosition = startPos;
            trMaskbg.localScale = startScale;

            LeanTween.value(0f, 1f, 0.5f).setOnUpdate(
                (float value) =>
                {
                    pos = startPos + value * deltaPos;
                    scale = startScale + value * deltaScale;
                    trMaskbg.localPosition = pos;
                    trMaskbg.localScale = scale;
                }
            );

            // 播放特效
            SpineEffect spineEffect = goEffect.GetComponent<SpineEffect>();
            // Only objects that carry a SpineEffect are played and recorded in the map that
            // reset2Witch3WitchEffect walks.
            if (spineEffect != null)
            {
                spineEffect.PlayActiveAnimation(true);
                m_map2Witch3WitchSpineEffects.Add(goEffect, spineEffect);
            }

            // 持续0.5s的时间段禁用spin按钮响应
            SpinButton.instance.m_bEnableSpinFlag = false;
            // Spin input is blocked for 0.5 s, the same length as the mask tween.
            LeanTween.delayedCall(0.5f, () =>
            {
                SpinButton.instance.m_bEnableSpinFlag = true;
            });
        }

        /// <summary>
        /// stop所有2或者3witch特效
        /// </summary>
        public void reset2Witch3WitchEffect()
        {
            // Stops and unspawns every recorded effect, then empties the map and all three key
            // lists, ready for the next Check2Witch3WitchEffectKey.
            foreach (GameObject g in m_map2Witch3WitchSpineEffects.Keys)
            {
                m_map2Witch3WitchSpineEffects[g].StopActiveAnimation();
                SymbolObjectPool.Unspawn(g);
            }

            m_map2Witch3WitchSpineEffects.Clear();
            m_listAllMatchPointKey.Clear();
            m_listWitch2EffectKey.Clear();
            m_listWitch3EffectKey.Clear();
        }
    }
}
