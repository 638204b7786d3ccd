/*
 * Runs the bonus stage in which three prize wheels (coin, free spins, multiplier) spin after wheel
 * symbols land on all three reels. OnMardigrasReelStop is called as each reel stops. It tracks
 * whether the run of wheel symbols from reel 0 is still unbroken, and it lights overlays and
 * lamps. handleOldWheelRotate fixes each wheel's result in advance, and RotateBonusWheel tweens
 * the wheels to those results. Each wheel reports its stop through m_level3X3_2WheelResetCallback
 * to OnWheelRotateEnd. The static counter MardigrasWheelInfo.m_nResetWheelPosNum ties these
 * together: only the third stopped wheel pays out and unlocks the UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DalnoTo
{
    public class MardigrasLevelUI : MonoBehaviour
    {
        public SlotsGame m_slotsGame = null;
        /// <summary>
        /// One overlay per reel, indexed by the stopped reel's number in OnMardigrasReelStop and
        /// OnWheelRotateEnd.
        /// </summary>
        public GameObject[] m_goMardigrasWheelReels = new GameObject[3];

        public GameObject m_goMardigrasWheelRotateBlackBG = null;

        public MardigrasWheelInfo m_coinMardigrasWheelInfo = null;
        public MardigrasWheelInfo m_spinMardigrasWheelInfo = null;
        public MardigrasWheelInfo m_multiMardigrasWheelInfo = null;

        public GameObject m_goRightLampEffect = null;
        public GameObject m_goLeftLampEffect = null;

        public GameObject m_goMardigrasCoinBonusObj = null;
        public GameObject m_goMardigrasFreeSpinObj = null;
        public GameObject m_goMardigrasWinMultipleObj = null;

        /// <summary>
        /// Created lazily in InitMardigrasCoinWheelByTotalBet; each MardigrasWheelInfo invokes it
        /// with its own wheel type when its rotation tween completes.
        /// </summary>
        [HideInInspector]
        public IntEvent m_level3X3_2WheelResetCallback = null;

        void Awake()
        {
        }

        void OnDestroy()
        {
            // The symbol-info map is static, so it would otherwise outlive this component and keep
            // entries keyed by this level's symbol objects.
            MardigrasFunc.m_mapWheelSymbolInfo.Clear();
        }

        void Start()
        {
            m_goMardigrasWheelRotateBlackBG.SetActive(false);
        }

        void Update()
        {

        }

        public void resetAllWheelPos()
        {
            m_coinMardigrasWheelInfo.resetWheelPos();
            m_spinMardigrasWheelInfo.resetWheelPos();
            m_multiMardigrasWheelInfo.resetWheelPos();
        }

        public void RotateBonusWheel()
        {
            // Each angle is the segment midpoint stored by choiceWheelBonusValue in
            // handleOldWheelRotate, so this must run after that call; setWheelAngle adds whole
            // turns before tweening.
            float fAngle = m_slotsGame.gameResult.m_coinWheel.fCurAngle;
            m_coinMardigrasWheelInfo.setWheelAngle(fAngle);
            fAngle = m_slotsGame.gameResult.m_freeSpinWheel.fCurAngle;
            m_spinMardigrasWheelInfo.setWheelAngle(fAngle);
            fAngle = m_slotsGame.gameResult.m_multipleWheel.fCurAngle;
            m_multiMardigrasWheelInfo.setWheelAngle(fAngle);
        }

        public void InitMardigrasCoinWheelByTotalBet()
        {
            if (m_level3X3_2WheelResetCallback == null)
            {
                m_level3X3_2WheelResetCallback = new IntEvent();
            }

            // Hooks OnWheelRotateEnd to the event that each wheel's rotateEnd invokes.
            m_level3X3_2WheelResetCallback.AddListener(OnWheelRotateEnd);

            int nBetIndex = SceneSlotGame.instance.m_nTotalBet;
            // The loop follows the label count and uses the same index into m_listBonusItemValues,
            // which MardigrasWheelInfo.Start fills. A value of 7 at total bet 50 is labelled as
            // the formatted 350.
            int nItemSize = m_coinMardigrasWheelInfo.m_listCoinBonusTexts.Length;
            for (int i = 0; i < nItemSize; i++)
            {
                int nBonusWeight = m_coinMardigrasWheelInfo.m_listBonusItemValues[i];
                nBonusWeight *= nBetIndex;
                string strBonusText = Util.CoinsToString(nBonusWeight);
                m_coinMardigrasWheelInfo.m_listCoinBonusTexts[i].text = strBonusText;
            }
        }

        public void OnWheelRotateEnd(int nIndex)
        {
            Debug.Log("----OnWheelRotateEnd----" + nIndex.ToString());
            // Each wheel's rotateEnd increments the shared counter before invoking this handler,
            // so the first two calls fall through. Only the third call, with all wheels stopped,
            // settles the bonus. Setting the counter back to zero readies it for the next bonus.
            if (MardigrasWheelInfo.m_nResetWheelPosNum == 3)
            {
                OldLevelAudioManager.HandleGameWheelStop();
                MardigrasWheelInfo.m_nResetWheelPosNum = 0;
                m_slotsGame.gameResult.m_bMardigrasWheelSpin = false;
                m_slotsGame.InSpin = false;
                SceneSlotGame.m_bUIState = true;

                m_goMardigrasWheelRotateBlackBG.SetActive(false);
                for (int i = 0, size = m_slotsGame.Reels.Count; i < size; i++)
                {
                    m_slotsGame.Reels[i].m_bHasMardigrasWheelReel = false;
                    m_goMardigrasWheelReels[i].SetActive(false);
                    m_goLeftLampEffect.SetActive(false);
                    m_goRightLampEffect.SetActive(false);
                }

                m_coinMardigrasWheelInfo.m_goWheelMask.SetActive(false);
                m_spinMardigrasWheelInfo.m_goWheelMask.SetActive(false);
                m_multiMardigrasWheelInfo.m_goWheelMask.SetActive(false);

                SceneSlotGame.instance.btnSpin.interactable = true;
                OldLevelCommonFunc.SetBtnLobbyStatus(true);

                //Handle Wheel Result
                int nCoinBonusValue = m_slotsGame.gameResult.m_coinWheel.nValue;
                // The coin prize is coin value × total bet × multiplier value. For example, coin
                // 7, bet 100 and multiplier 3 give 2100.
                nCoinBonusValue *= SceneSlotGame.instance.m_nTotalBet;
                int nNewFreeSpinCountValue = m_slotsGame.gameResult.m_freeSpinWheel.nValue;
                int nMultipleValue = m_slotsGame.gameResult.m_multipleWheel.nValue;
                nCoinBonusValue *= nMultipleValue;

                // The multiplier is stored and applied to the line win SpinWin. GameWin then
                // receives the whole non-line bonus total plus the multiplied line win; a SpinWin
                // of 40 with multiplier 3 adds 120.
                m_slotsGame.gameResult.m_fNonLineBonusWin += nCoinBonusValue;
                m_slotsGame.gameResult.m_fWinMultiple = nMultipleValue;

                m_slotsGame.gameResult.GameWin += m_slotsGame.gameResult.m_fNonLineBonusWin;
                m_slotsGame.gameResult.SpinWin *= m_slotsGame.gameResult.m_fWinMultiple;
                m_slotsGame.gameResult.GameWin += m_slotsGame.gameResult.SpinWin;

                // Both free-spin win totals take only the multiplied line win here; the coin bonus
                // is credited at once through m_fCurSpinWinCoins below.
                m_slotsGame.gameResult.FreeSpinTotalWins += m_slotsGame.gameResult.SpinWin;
                m_slotsGame.gameResult.FreeSpinAccumWins += m_slotsGame.gameResult.SpinWin;

                int nCurLevel = (int)(m_slotsGame.m_enumLevelType);

                // Free spins won are recorded through OldLevelCommonFunc and, below, in
                // gameResult's own counts.
                OldLevelCommonFunc.addNewFreeSpinCount(nNewFreeSpinCountValue);
                OldLevelCommonFunc.addTotalFreeSpinCount(nNewFreeSpinCountValue);
                OldLevelCommonFunc.LevelDataHandlerEndSpin();
                //Handle Wheel Result End

                //Handle New Client Data
                m_slotsGame.gameResult.NewFreeSpinCount = nNewFreeSpinCountValue;
                m_slotsGame.gameResult.FreeSpinAccumCount += m_slotsGame.gameResult.NewFreeSpinCount;
                m_slotsGame.gameResult.FreeSpinTotalCount += m_slotsGame.gameResult.NewFreeSpinCount;
                SceneSlotGame.instance.m_fCurSpinWinCoins += nCoinBonusValue;
                //Handle New Client Data End


                if (m_slotsGame.SpinEndCallback != null)
                {
                    // Runs only after the state is cleared and all totals above are updated; the
                    // bonus-game flag is cleared only after ShowSpinResult.
                    m_slotsGame.SpinEndCallback.Invoke();
                }

                m_slotsGame.ShowSpinResult();
                OldLevelCommonFunc.setBonusGameFlag(false);
            }
        }

        /// <summary>
        /// value is the index of the reel that just stopped (0 to 2). A reel is flagged only if
        /// every earlier reel is flagged and one of its rows holds a wheel symbol, so the flags
        /// form an unbroken run from reel 0. For reel 0 the first loop is empty, and only its own
        /// rows decide.
        /// </summary>
        public void OnMardigrasReelStop(int value)
        {
            //Check Whether All Have The Mardigras Wheel Symbol
            bool bAllReelHasMardigrasWheelSymbol = true;
            for (int i = 0; i < value; i++)
            {
                if (!m_slotsGame.Reels[i].m_bHasMardigrasWheelReel)
                {
                    bAllReelHasMardigrasWheelSymbol = false;
                    break;
                }
            }

            if (bAllReelHasMardigrasWheelSymbol)
            {
                bAllReelHasMardigrasWheelSymbol = false;

                //The Last Reel Which Stoped Has Mardigras Wheel Symbol
                for (int i = 0, size = m_slotsGame.RowCount; i < size; i++)
                {
                    // Each row is looked up first in the static map and otherwise through the
                    // symbol's SymbolInfo component; any type other than enumWheelType_NULL
                    // counts.
                    GameObject goSymbol = m_slotsGame.Reels[value].Symbols[i];

                    SymbolInfo symbolInfo = null;
                    if (MardigrasFunc.m_mapWheelSymbolInfo.ContainsKey(goSymbol))
                    {
                        symbolInfo = MardigrasFunc.m_mapWheelSymbolInfo[goSymbol];
                    }
                    else
                    {
                        symbolInfo = goSymbol.GetComponent<SymbolInfo>();
                    }

                    if (symbolInfo != null && symbolInfo.m_enumWheelType != enumMardigrasWheelType.enumWheelType_NULL)
                    {
                        m_slotsGame.Reels[value].m_bHasMardigrasWheelReel = true;
                        bAllReelHasMardigrasWheelSymbol = true;
                        break;
                    }
                }
            }


            //Play Wheel Symbol Show Effect - Lamp Animation
            if (!SpinButton.instance.m_bUserStopSpin)
            {
                // When the player stopped the spin early, the overlays and lamps here are skipped,
                // but the flags set above still count in the effect check at the end.
                if (bAllReelHasMardigrasWheelSymbol)
                {
                    m_goMardigrasWheelReels[value].SetActive(true);
                    OldLevelAudioManager.PlayScatterStopSound(value);
                    if (value == 1)
                    {
                        m_goRightLampEffect.SetActive(true);
                        SlotsReel.m_bPlayingSlotFireSound = true;
                        OldLevelAudioManager.PlaySlotsOnFire();
                        // Once reels 0 and 1 both show the symbol, reel 2 must travel at least 2.8
                        // times RotateDistance before it can stop.
                        SlotsGame.instance.Reels[2].MinimumRotateDistance = SlotsGame.instance.RotateDistance * 2.8f;
                    }

                    if (value == 2)
                    {
                        m_goLeftLampEffect.SetActive(true);
                    }
                }
                else
                {
                    // The run is broken, so the flags and overlays of the earlier reels are
                    // cleared.
                    for (int i = 0; i < value; i++)
                    {
                        m_slotsGame.Reels[i].m_bHasMardigrasWheelReel = false;
                        m_goMardigrasWheelReels[i].SetActive(false);
                    }
                }
            }

            // The fire sound started at reel 1 is stopped when reel 2 lands, whether or not the
            // spin was stopped early.
            if (value == 2 && SlotsReel.m_bPlayingSlotFireSound)
            {
                SlotsReel.m_bPlayingSlotFireSound = false;
                OldLevelAudioManager.StopSlotsOnFire();
            }

            //Handle Wheel Effect
            bool[] arrReelHasWheelSymbol = new bool[3];

            // The array holds three entries, so value must be at most 2.
            for (int i = 0; i <= value; i++)
            {
                if (m_slotsGame.Reels[i].m_bHasMardigrasWheelReel)
                {
                    arrReelHasWheelSymbol[i] = true;
                }
            }

            // The effect holds only if every reel up to this one is flagged. For example, after
            // reel 1 with flags true and false, it fails and all three reels are reset below.
            bool bPlayWheelEffect = true;
            for (int i = 0; i <= value; i++)
            {
                bPlayWheelEffect = bPlayWheelEffect && arrReelHasWheelSymbol[i];
            }

            if (bPlayWheelEffect)
            {
                for (int i = 0; i <= value; i++)
                {
                    // At the last reel only, overlays left hidden (as after an early stop) are
                    // switched on together with both lamps.
                    if (!m_goMardigrasWheelReels[i].activeSelf && value == 2)
                    {
                        m_goMardigrasWheelReels[i].SetActive(true);
                        m_goLeftLampEffect.SetActive(true);
                        if (!m_goRightLampEffect.activeSelf)
                        {
                            m_goRightLampEffect.SetActive(true);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    m_slotsGame.Reels[i].m_bHasMardigrasWheelReel = false;
                    m_goMardigrasWheelReels[i].SetActive(false);
                    
                    m_goLeftLampEffect.SetActive(false);
                    m_goRightLampEffect.SetActive(false);
                }
            }

        }

        public void handleMardigrasWheelFun(float fTime)
        {
            // The pre-wheel UI and music start after fTime seconds. The lines below run at once:
            // they mask the wheels and put the spin button back to its Spin state.
            LeanTween.delayedCall(fTime, () =>
            {
                SceneSlotGame.instance.ShowMardigrasWheelPreUI(true);
                OldLevelAudioManager.LoadAndPlayWheelMusic();
                SceneSlotGame.instance.btnSpin.interactable = true;
            });

            m_slotsGame.m_bInSplashShowAllWinLines = false;
            m_coinMardigrasWheelInfo.m_goWheelMask.SetActive(true);
            m_spinMardigrasWheelInfo.m_goWheelMask.SetActive(true);
            m_multiMardigrasWheelInfo.m_goWheelMask.SetActive(true);

            SpinButton.instance.m_enumSpinStatus = enumSpinButtonStatus.SpinButtonStatus_SpinEnable;
            SpinButton.instance.SetButtonSprite(enumButtonType.ButtonType_Spin);
            if (SceneSlotGame.instance.m_textAutoSpinNum.gameObject.activeSelf)
            {
                SceneSlotGame.instance.m_textAutoSpinNum.gameObject.SetActive(false);
            }
        }

        public void handleOldWheelRotate(GameResult rt)
        {
            // Flags are set and all three results are fixed before any wheel moves;
            // m_bMardigrasWheelSpin stays true until OnWheelRotateEnd clears it after the third
            // stop.
            SlotsGame.instance.m_bResetGameMardigrasFlag = true;
            rt.m_bLevel3X3_2BonusFlag = true;

            rt.m_coinWheel = m_coinMardigrasWheelInfo.choiceWheelBonusValue();
            rt.m_freeSpinWheel = m_spinMardigrasWheelInfo.choiceWheelBonusValue();
            rt.m_multipleWheel = m_multiMardigrasWheelInfo.choiceWheelBonusValue();
            rt.m_bMardigrasWheelSpin = true;
            // Bet changes are blocked while the bonus runs, and OnWheelRotateEnd multiplies the
            // payout by m_nTotalBet.
            SceneSlotGame.instance.btnAddBet.interactable = false;
            SceneSlotGame.instance.btnSubBet.interactable = false;
            SceneSlotGame.instance.btnMaxBet.interactable = false;
            handleMardigrasWheelFun(0.5f);
        }
    }
}
