/*
 * Runs the Arab level's jackpot display, gem progress bar and bonus-game ending. Each jackpot
 * shows a base, the stored maximum total bet times its coefficient (2, 5 or 50), plus a pool kept
 * through OldLevelCommonFunc. Each spin adds a share of the bet to the pools, and a bonus end pays
 * one total and zeroes its stored pool. m_nMaxTotalbet0 is static and is also read by ArabGemData
 * to pick gem tiers. InitArabJackPotParam creates the SlotsNumber counters that the other methods
 * drive.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;
using LitJson;
using System.Collections.Generic;

namespace DalnoTo
{
    public class ArabLevelUI : MonoBehaviour
    {
        #region props
        public SlotsGame m_slotsGame;
        [HideInInspector]
        public IntEvent m_ArabBonusGameEndCallback;

        #region arab jackpot values
        public GameObject m_goFreeSpinMask;
        public GameObject m_goGemProgressFullEffect;

        public TextMeshPro m_textArabMinorValue;
        public TextMeshPro m_textArabMajorValue;
        public TextMeshPro m_textArabGrandValue;

        public SlotsNumber m_SlotsNumberArabMinorValue;
        public SlotsNumber m_SlotsNumberArabMajorValue;
        public SlotsNumber m_SlotsNumberArabGrandValue;

        [HideInInspector]
        public float m_fArabMinorValue = 0;
        [HideInInspector]
        public float m_fArabMajorValue = 0;
        [HideInInspector]
        public float m_fArabGrandValue = 0;


        public SpriteRenderer m_SpriteRenderArabGemProgress;
        public Transform m_trArabGemProgress;

        private float m_fPreGemProgress = 0;

        /// <summary>
        /// The largest total bet, shared statically. It sets the jackpot bases and is the reference
        /// ArabGemData uses for bet tiers.
        /// </summary>
        public static int m_nMaxTotalbet0 = 0;

        /// <summary>
        /// The gem count at which the progress bar is full.
        /// </summary>
        public static int ARABPROGRESS_TOTALGEMS = 500;
        // jack pot种类对应的系数
        public static float m_fMinorCoef = 2;
        public static float m_fMajorCoef = 5;
        public static float m_fGrandCoef = 50;
        #endregion

        #endregion

        #region unity callbacks
        [HideInInspector]
        public GameObject m_goArabBonusGame = null;

        public GameObject m_goGemProgressLogo;

        private void Awake()
        {
        }

        void Start()
        {
            string themeKey = OldLevelCommonFunc.m_strThemeKey;
            string pngPath = OldLevelCommonFunc.GetLevelPathByName(themeKey);
            // The prefab path is built from the current theme's level path. The instance is placed
            // under the pay table node, renamed and left inactive.
            string pngBundlePath = "Assets/" + pngPath + "bonusgame.prefab";
            GameObject pngBundle = OldLevelCommonFunc.CallLuaLoadAssetFromAssetBundle(pngBundlePath);

            m_goArabBonusGame = Instantiate(pngBundle) as GameObject;
            m_goArabBonusGame.transform.SetParent(SceneSlotGame.instance.m_trPayTableNodeParent, false);
            (m_goArabBonusGame).name = "bonusgame";
            m_goArabBonusGame.SetActive(false);
            m_goFreeSpinMask.SetActive(false);
        }

        void Update()
        {
        }

        public void updateSlotsNumber()
        {
            m_SlotsNumberArabMinorValue.Update();
            m_SlotsNumberArabMajorValue.Update();
            m_SlotsNumberArabGrandValue.Update();
        }

        #endregion

        #region private funcs

        /// <summary>
        /// 初始化Arab玩法的相关JackPot名称及标识
        /// </summary>
        public void InitArabJackPotParam()
        {
            // Each call adds OnArabBonusGameEnd again, so calling this more than once makes a
            // single event run the handler more than once.
            if (m_ArabBonusGameEndCallback == null)
            {
                m_ArabBonusGameEndCallback = new IntEvent();
            }
            m_ArabBonusGameEndCallback.AddListener(OnArabBonusGameEnd);

            m_goGemProgressFullEffect.SetActive(false);


            // The progress bar is drawn from the saved collect count.
            int nGemNum = OldLevelCommonFunc.GetCollectNum();
            refreshArabGemProgress(nGemNum);

            m_SlotsNumberArabMinorValue = new SlotsNumber("N0", 0, 1e10f, 0, 0.001f);
            m_SlotsNumberArabMinorValue.AddUIText(m_textArabMinorValue);

            m_SlotsNumberArabMajorValue = new SlotsNumber("N0", 0, 1e10f, 0, 0.001f);
            m_SlotsNumberArabMajorValue.AddUIText(m_textArabMajorValue);

            m_SlotsNumberArabGrandValue = new SlotsNumber("N0", 0, 1e10f, 0, 0.001f);
            m_SlotsNumberArabGrandValue.AddUIText(m_textArabGrandValue);

            m_nMaxTotalbet0 = OldLevelCommonFunc.GetCustomtNum();
            // With no gems collected, the maximum bet is re-read from the current bet list and
            // saved. Otherwise the saved maximum from GetCustomtNum is kept and the stored pools
            // are shown.
            if (nGemNum == 0)
            {
                resetArabJackpotParam();
            }
            else
            {
                initArabJackpotValue();
            }
        }

        public void refreshArabGemProgress(int nGemNum)
        {
            // Example: 250 of 500 gems gives 0.5; counts above 500 clamp to 1.
            float fPercent = ((float)nGemNum / (float)ARABPROGRESS_TOTALGEMS);
            if (fPercent > 1f)
            {
                fPercent = 1f;
            }

            // Tweens over 0.8 seconds from the last target. At value v the bar's x is -642.3 × (1
            // − v) and its width is 43.7 + 1283.5 × v, so 0.5 gives an x of −321.15 and a width of
            // 685.45.
            LeanTween.value(m_fPreGemProgress, fPercent, 0.8f).setOnUpdate(
            (float value) =>
            {
                float tempOffsetX = -642.3f * (1 - value);
                Vector3 oldLocalPos = m_trArabGemProgress.localPosition;
                Vector3 newLocalPos = new Vector3(tempOffsetX, oldLocalPos.y, oldLocalPos.z);
                m_trArabGemProgress.localPosition = newLocalPos;

                float tempSizeX = 43.7f + 1283.5f * value;
                Vector2 oldRenderSize = m_SpriteRenderArabGemProgress.size;
                Vector2 newRenderSize = new Vector2(tempSizeX, oldRenderSize.y);
                m_SpriteRenderArabGemProgress.size = newRenderSize;
            }
            );

            // Saved at once rather than when the tween ends, so the next call starts from this
            // target.
            m_fPreGemProgress = fPercent;
        }
        /// <summary>
        /// 获取服务器配置的jackpot的值。
        /// </summary>
        public void initArabJackpotValue()
        {
            // Other level types return before touching the Arab fields.
            if (m_slotsGame.m_enumLevelType != enumLEVELTYPE.enumLevelType_Arab)
            {
                return;
            }

            m_fArabMinorValue = (float)OldLevelCommonFunc.GetMinorValue();
            m_fArabMajorValue = (float)OldLevelCommonFunc.GetMajorValue();
            m_fArabGrandValue = (float)OldLevelCommonFunc.GetGrandValue();

            // The label gets only the base. The counter is ended at the base and then given the
            // stored pool through ChangeDelta. The same variable is reused for major and grand.
            float fMinorPreview = m_nMaxTotalbet0 * m_fMinorCoef;
            string strMinorPreview = fMinorPreview.ToString("N0");
            m_textArabMinorValue.text = strMinorPreview;
            m_SlotsNumberArabMinorValue.End(fMinorPreview);
            m_SlotsNumberArabMinorValue.ChangeDelta(m_fArabMinorValue);

            fMinorPreview = m_nMaxTotalbet0 * m_fMajorCoef;
            strMinorPreview = fMinorPreview.ToString("N0");
            m_textArabMajorValue.text = strMinorPreview;
            m_SlotsNumberArabMajorValue.End(fMinorPreview);
            m_SlotsNumberArabMajorValue.ChangeDelta(m_fArabMajorValue);

            fMinorPreview = m_nMaxTotalbet0 * m_fGrandCoef;
            strMinorPreview = fMinorPreview.ToString("N0");
            m_textArabGrandValue.text = strMinorPreview;
            m_SlotsNumberArabGrandValue.End(fMinorPreview);
            m_SlotsNumberArabGrandValue.ChangeDelta(m_fArabGrandValue);
        }

        /// <summary>
        /// 当前totalBet对值更新后续对jackpot有很大影响
        /// 此函数操作在滚动开始之前，对结果无影响，只是顺带计算程序执行过程中的jackpot值
        /// </summary>
        public void addArabBonusGameValues(bool bSimulationFlag)
        {
            // Runs before the reels roll, so it changes jackpot amounts but not the spin result.
            if (m_slotsGame.m_enumLevelType != enumLEVELTYPE.enumLevelType_Arab)
            {
                return;
            }

            // Real spins reload the stored pools first. Simulated spins only keep adding to the
            // in-memory values, with no saving or animation.
            if (false == bSimulationFlag)
            {
                m_fArabMinorValue = (float)OldLevelCommonFunc.GetMinorValue();
                m_fArabMajorValue = (float)OldLevelCommonFunc.GetMajorValue();
                m_fArabGrandValue = (float)OldLevelCommonFunc.GetGrandValue();
            }

            int nTotalBetLocal = SceneSlotGame.instance.m_nTotalBet;
            // Example: a total bet of 1000 adds 20, 40 and 80 to minor, major and grand.
            m_fArabMinorValue += nTotalBetLocal * 0.02f;
            m_fArabMajorValue += nTotalBetLocal * 0.04f;
            m_fArabGrandValue += nTotalBetLocal * 0.08f;

            if (false == bSimulationFlag)
            {
                OldLevelCommonFunc.SetMinorValue(m_fArabMinorValue);
                OldLevelCommonFunc.SetMajorValue(m_fArabMajorValue);
                OldLevelCommonFunc.SetGrandValue(m_fArabGrandValue);


                float fMinorTmp = m_nMaxTotalbet0 * m_fMinorCoef;
                float fMajorTmp = m_nMaxTotalbet0 * m_fMajorCoef;
                float fGrandTmp = m_nMaxTotalbet0 * m_fGrandCoef;

                // The counters move to base plus pool, the same total that OnArabBonusGameEnd
                // pays.
                double ddNum0 = fMinorTmp + m_fArabMinorValue;
                double ddNum1 = fMajorTmp + m_fArabMajorValue;
                double ddNum2 = fGrandTmp + m_fArabGrandValue;

                m_SlotsNumberArabMinorValue.ChangeTo(ddNum0);
                m_SlotsNumberArabMajorValue.ChangeTo(ddNum1);
                m_SlotsNumberArabGrandValue.ChangeTo(ddNum2);
            }
        }

        public void resetArabBonusGameValues()
        {
            if (m_slotsGame.m_enumLevelType != enumLEVELTYPE.enumLevelType_Arab)
            {
                return;
            }

            // Clears only the in-memory pools; the stored values are left as they are.
            m_fArabMinorValue = 0;
            m_fArabMajorValue = 0;
            m_fArabGrandValue = 0;
        }

        public void OnArabBonusGameEnd(int nBonusType)
        {
            // Grand and major are matched explicitly; any other value pays minor.
            ArabBonusType enumCurrBonus = (ArabBonusType)nBonusType;
            Debug.Log("----OnArabBonusGameEnd----BonusType: " + enumCurrBonus.ToString());

            float fWinCoinBet = 0f;
            float fMinorTmp = m_nMaxTotalbet0 * m_fMinorCoef;
            float fMajorTmp = m_nMaxTotalbet0 * m_fMajorCoef;
            float fGrandTmp = m_nMaxTotalbet0 * m_fGrandCoef;

            // Totals use the in-memory pools, which are read before the stored pool is zeroed
            // below.
            float fMinorTotalValue = m_fArabMinorValue + fMinorTmp;
            float fMajorTotalValue = m_fArabMajorValue + fMajorTmp;
            float fGrandTotalValue = m_fArabGrandValue + fGrandTmp;


            if (enumCurrBonus == ArabBonusType.enumArabBonusType_Grand)
            {
                OldLevelCommonFunc.SetGrandValue(0);
                fWinCoinBet = fGrandTotalValue;
                m_slotsGame.gameResult.m_enumJackpotType = enumJackpotTYPE.enumJackpotType_MEGA;
            }
            else if (enumCurrBonus == ArabBonusType.enumArabBonusType_Major)
            {
                OldLevelCommonFunc.SetMajorValue(0);
                fWinCoinBet = fMajorTotalValue;
                m_slotsGame.gameResult.m_enumJackpotType = enumJackpotTYPE.enumJackpotType_MAJOR;
            }
            else
            {
                OldLevelCommonFunc.SetMinorValue(0);
                fWinCoinBet = fMinorTotalValue;
                m_slotsGame.gameResult.m_enumJackpotType = enumJackpotTYPE.enumJackpotType_MINOR;
            }
            // Adds to the totals already on the result rather than replacing them.
            m_slotsGame.gameResult.m_fJackPotBonusWin += fWinCoinBet;
            m_slotsGame.gameResult.GameWin += fWinCoinBet;
            // Reloads the pools, now including the zeroed one, and redraws all three labels.
            resetArabJackpotParam();

            {   // 执行事件发送以及bonus相关变量清空操作，责任链形式在此一统
                int nCurrLevelType = (int)m_slotsGame.m_enumLevelType;
                OldLevelCommonFunc.setBonusGameFlag(false);
            }

            // Marks the bonus splash and puts the game into its result state before the spin-end
            // callback runs. The current spin's win coins gain the whole accumulated jackpot bonus
            // win, not just this payout.
            m_slotsGame.SplashCount[(int)enumSPLASHTYPE.enumSplashType_Bonus] = 1;
            m_slotsGame.InResult = true;
            m_slotsGame.SplashActive = 0;
            SceneSlotGame.instance.m_fCurSpinWinCoins += m_slotsGame.gameResult.m_fJackPotBonusWin;

            {   // 执行事件发送以及bonus相关变量清空操作，责任链形式在此一统
                // Called last, so listeners see the updated result and win totals.
                if (m_slotsGame.SpinEndCallback != null)
                {
                    m_slotsGame.SpinEndCallback.Invoke();
                }
            }
        }

        /// <summary>
        /// jackpot清零执行，并计算totalbet最后一项的相应结果，设置并返回，用于外部更新
        /// Note:取动态值的方式都必须放在该文件，并且必须是Instance 小写的使用方式
        /// </summary>
        public void resetArabJackpotParam()
        {
            // Refreshes the pools from storage before rebuilding the displayed totals.
            m_fArabMinorValue = (float)OldLevelCommonFunc.GetMinorValue();
            m_fArabMajorValue = (float)OldLevelCommonFunc.GetMajorValue();
            m_fArabGrandValue = (float)OldLevelCommonFunc.GetGrandValue();


            // The last entry of the current bet list becomes the maximum and is saved. The list
            // must hold at least one entry, since an empty one gives index −1 and throws.
            List<int> listTotalbet0 = OldLevelCommonFunc.getTotalBetList();
            int nTotalbetLen = listTotalbet0.Count;
            m_nMaxTotalbet0 = listTotalbet0[nTotalbetLen - 1];
            OldLevelCommonFunc.SetCustomNum(m_nMaxTotalbet0);

            float fMinorPreview = m_nMaxTotalbet0 * m_fMinorCoef;
            float fMajorPreview = m_nMaxTotalbet0 * m_fMajorCoef;
            float fGrandPreview = m_nMaxTotalbet0 * m_fGrandCoef;

            fMinorPreview += m_fArabMinorValue;
            string strMinorPreview = fMinorPreview.ToString("N0");
            // Writes through the scene's Arab level UI reference rather than this instance's
            // fields. Both label and counter end at base plus pool.
            SceneSlotGame.instance.m_uiArabLevel.m_textArabMinorValue.text = strMinorPreview;
            SceneSlotGame.instance.m_uiArabLevel.m_SlotsNumberArabMinorValue.End(fMinorPreview);

            fMajorPreview += m_fArabMajorValue;
            string strMajorPreview = fMajorPreview.ToString("N0");
            SceneSlotGame.instance.m_uiArabLevel.m_textArabMajorValue.text = strMajorPreview;
            SceneSlotGame.instance.m_uiArabLevel.m_SlotsNumberArabMajorValue.End(fMajorPreview);

            fGrandPreview += m_fArabGrandValue;
            string strGrandPreview = fGrandPreview.ToString("N0");
            SceneSlotGame.instance.m_uiArabLevel.m_textArabGrandValue.text = strGrandPreview;
            SceneSlotGame.instance.m_uiArabLevel.m_SlotsNumberArabGrandValue.End(fGrandPreview);
        }

        #endregion
    }
}
