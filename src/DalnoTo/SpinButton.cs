/*
 * Drives the slot spin button by polling the mouse against the button's rectangle every frame, not
 * through Button click events. A release is routed by m_enumSpinStatus to SpinFunction,
 * StopFunction or SkipAnimationAndStartNextSpin. Holding the button opens the auto-spin count
 * menu, and staying idle brings up a glow effect. SpinFunction calls SlotsGame.Spin and handles
 * the OK, InSpin and NoGold results, updating spin counters, free-spin and respin counts,
 * experience and analytics events. All of these read and write shared state on
 * SceneSlotGame.instance and SlotsGame.instance, and they use the static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using DalnoTo;

namespace DalnoTo
{
    public class SpinButton : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so when more than one SpinButton exists, the one that woke last is the one
        /// used.
        /// </summary>
        public static SpinButton instance;
        private RectTransform m_rctTransformBtn;
        /// <summary>
        /// When false, Update returns before the hold timer or any release handling, so the button
        /// ignores input over it.
        /// </summary>
        public bool m_bEnableSpinFlag = true;
        public enumSpinButtonStatus m_enumSpinStatus;
        /// <summary>
        /// Seconds the button has been held over its area; passing 0.9 opens the auto-spin menu.
        /// </summary>
        private float m_fSpinToAutoTime = 0;

        /// <summary>
        /// True while the auto-spin count menu opened by a long hold is showing.
        /// </summary>
        public bool m_bSelAutoSpinNumFlag = false;
        /// <summary>
        /// Set by a press while the menu is open, so the release that follows only closes the menu.
        /// </summary>
        private bool m_bHideSpinNumUIFlag = false;


        /// <summary>
        /// initBtnSpinParam overwrites these image fields in Awake by looking them up by child
        /// name; only their sprites are used, as sources for SetButtonSprite.
        /// </summary>
        public Image m_imageSpinNormal;
        public Image m_imageSpinPress;
        public Image m_imageSpinGray;
        public Image m_imageStopNormal;
        public Image m_imageStopPress;
        public Image m_imageStopGray;

        public Image m_imageAutoSpinNormal;
        public Image m_imageAutoSpinPress;
        public Image m_imageAutoSpinGray;

        public Image m_imageFreeSpinNormal;
        public Image m_imageFreeSpinPress;
        public Image m_imageFreeSpinGray;

        public Image m_imageBtnSpin;
        /// <summary>
        /// Caches the last sprite set so repeat calls do nothing. It starts at the enum's default
        /// value, so a first call that passes that value returns without changing any sprite.
        /// </summary>
        private enumButtonType m_curButtonType;
        private Button m_SpinButton = null;
        public GameObject m_goSpinBtnEffect;
        /// <summary>
        /// Seconds the button has been idle and usable; after 8 the glow effect is shown.
        /// </summary>
        private float m_fShowSpinBtnEffectTime = 0;

        /// <summary>
        /// Set by StopFunction and cleared by SpinFunction, so it tells whether the player stopped
        /// the current spin.
        /// </summary>
        public bool m_bUserStopSpin = false;

        void OnDestroy()
        {
            // Leaves the button interactable when this component is destroyed; the null check
            // covers a destroy that happens before Start has found the Button.
            if(m_SpinButton!=null)
                m_SpinButton.interactable = true;
        }

        void initBtnSpinParam() {
            Transform transf = transform;
            m_imageSpinNormal = transf.FindDeepChild("imageSpinNormal").GetComponent<Image>();
            m_imageSpinPress = transf.FindDeepChild("imageSpinPress").GetComponent<Image>();
            m_imageSpinGray = transf.FindDeepChild("imageSpinGray").GetComponent<Image>();
            m_imageStopNormal = transf.FindDeepChild("imageStopNormal").GetComponent<Image>();
            m_imageStopPress = transf.FindDeepChild("imageStopPress").GetComponent<Image>();
            m_imageStopGray = transf.FindDeepChild("imageStopGray").GetComponent<Image>();

            m_imageAutoSpinNormal = transf.FindDeepChild("imageAutoSpinNormal").GetComponent<Image>();
            m_imageAutoSpinPress = transf.FindDeepChild("imageAutoSpinPress").GetComponent<Image>();
            m_imageAutoSpinGray = transf.FindDeepChild("imageAutoSpinGray").GetComponent<Image>();
            m_imageFreeSpinNormal = transf.FindDeepChild("imageFreeSpinNormal").GetComponent<Image>();
            m_imageFreeSpinPress = transf.FindDeepChild("imageFreeSpinPress").GetComponent<Image>();
            m_imageFreeSpinGray = transf.FindDeepChild("imageFreeSpinGray").GetComponent<Image>();
            m_goSpinBtnEffect = transf.FindDeepChild("SpinButtonAni").gameObject;
        }
        void Awake()
        {
            initBtnSpinParam();
            // Runs after the lookups, so the lookups are already done when instance becomes
            // visible.
            instance = this;
        }

        void Start()
        {
            m_rctTransformBtn = transform.GetComponent<RectTransform>();
            // m_SpinButton is only set here, so SetButtonSprite must not be called before Start.
            m_SpinButton = GetComponent<Button>();
            m_SpinButton.interactable = true;
            m_imageBtnSpin = m_SpinButton.image;
        }

        /// <summary>
        /// Changes the button's resting sprite and its pressed and disabled sprites to one of four
        /// sets. The highlighted sprite is the same as the normal one, so hovering changes nothing.
        /// SpriteState is a struct, so the edited copy has to be assigned back at the end. An
        /// unknown type only updates the cache.
        /// </summary>
        public void SetButtonSprite(enumButtonType buttonType) {
            if (m_curButtonType == buttonType) {
                return;
            }
            m_curButtonType = buttonType;

            SpriteState ss = new SpriteState();
            ss = m_SpinButton.spriteState;
            switch (buttonType)
            {
                case enumButtonType.ButtonType_Spin:
                    m_imageBtnSpin.sprite = m_imageSpinNormal.sprite;
                    ss.highlightedSprite = m_imageSpinNormal.sprite;
                    ss.pressedSprite = m_imageSpinPress.sprite;
                    ss.disabledSprite = m_imageSpinGray.sprite;
                    break;
                case enumButtonType.ButtonType_Stop:
                    m_imageBtnSpin.sprite = m_imageStopNormal.sprite;
                    ss.highlightedSprite = m_imageStopNormal.sprite;
                    ss.pressedSprite = m_imageStopPress.sprite;
                    ss.disabledSprite = m_imageStopGray.sprite;
                    break;
                case enumButtonType.ButtonType_Auto:
                    m_imageBtnSpin.sprite = m_imageAutoSpinNormal.sprite;
                    ss.highlightedSprite = m_imageAutoSpinNormal.sprite;
                    ss.pressedSprite = m_imageAutoSpinPress.sprite;
                    ss.disabledSprite = m_imageAutoSpinGray.sprite;
                    break;
                case enumButtonType.ButtonType_FreeSpin:
                    m_imageBtnSpin.sprite = m_imageFreeSpinNormal.sprite;
                    ss.highlightedSprite = m_imageFreeSpinNormal.sprite;
                    ss.pressedSprite = m_imageFreeSpinPress.sprite;
                    ss.disabledSprite = m_imageFreeSpinGray.sprite;
                    break;
                default:
                    break;
            }
            m_SpinButton.spriteState = ss;
        }

        void Update()
        {
            // The idle timer runs only while a new spin can start and the scene's spin button is
            // interactable. Any other state resets it and hides the glow at once.
            if (m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_SpinEnable && SceneSlotGame.instance.btnSpin.interactable)
            {
                m_fShowSpinBtnEffectTime += Time.deltaTime;
            }
            else
            {
                m_fShowSpinBtnEffectTime = 0;
                if (m_goSpinBtnEffect.activeSelf)
                {
                    m_goSpinBtnEffect.SetActive(false);
                }
            }
            // After 8 s the glow is switched on and the timer restarts. The glow stays on until
            // the state changes, because the hide happens only in the else branch above.
            if (m_fShowSpinBtnEffectTime > 8)
            {
                m_fShowSpinBtnEffectTime = 0;
                if (!m_goSpinBtnEffect.activeSelf)
                {
                    m_goSpinBtnEffect.SetActive(true);
                }
            }
            

            // Press and release are tracked separately, so a full click, wherever it lands, closes
            // an open menu. The release that closes it returns early and cannot also start a spin.
            if (Input.GetMouseButtonDown(0)&&m_bSelAutoSpinNumFlag) {
                m_bHideSpinNumUIFlag = true;
            }
            if (Input.GetMouseButtonUp(0)&&m_bHideSpinNumUIFlag) {
                SceneSlotGame.instance.m_goAutoSpinNum.SetActive(false);
                m_bSelAutoSpinNumFlag = false;
                m_bHideSpinNumUIFlag = false;
                return;
            }
            // Handles the release that ends the long hold which opened the menu. That press began
            // before the menu flag was set, so the check above missed it. The release re-enables
            // and selects the spin button, and then returns because the menu is now showing.
            if (Input.GetMouseButtonUp(0))
            {
                if (m_bSelAutoSpinNumFlag)
                {
                    SceneSlotGame.instance.btnSpin.interactable = true;
                    SceneSlotGame.instance.btnSpin.Select();
                }
                if(SceneSlotGame.instance.m_goAutoSpinNum.activeSelf)
                    return;
                if (SceneSlotGame.instance.btnSpin.interactable == false)
                    return;
            }
            
            Vector2 v2 = Input.mousePosition;
            // Everything below this point applies only while the pointer is over the button; the
            // idle glow and the menu closing above run wherever the pointer is.
            bool bContian = RectTransformUtility.RectangleContainsScreenPoint(m_rctTransformBtn, v2, Camera.main);
            if (!bContian)
                return;
            // While other UI is up, input is ignored, except when a pending Mardigras wheel spin
            // is waiting on this button.
            if (SceneSlotGame.m_bUIState&&!SlotsGame.instance.gameResult.m_bMardigrasWheelSpin)
                return;
            if (!m_bEnableSpinFlag)
                return;

            bool bHasSplashFlag = SceneSlotGame.instance.hasSplashUI();
            // Counts hold time only while a plain spin is possible, no splash UI is up and the
            // menu is closed. Any other frame resets the count, so for example a splash appearing
            // mid-hold starts it again.
            if (Input.GetMouseButton(0)&&!bHasSplashFlag && m_bSelAutoSpinNumFlag == false&& m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_SpinEnable)
            {
                m_fSpinToAutoTime += Time.deltaTime;
            }
            else
            {
                m_fSpinToAutoTime = 0;
            }
            // Opening the menu disables the spin button. The release that follows then goes
            // through the check above, which turns the button back on and returns, so the hold
            // does not also spin.
            if (m_fSpinToAutoTime > 0.9f&& !SlotsGame.instance.gameResult.m_bMardigrasWheelSpin&& !SceneSlotGame.m_bUIState)
            {
                m_fSpinToAutoTime = 0;
                m_bSelAutoSpinNumFlag = true;
                SceneSlotGame.instance.btnSpin.interactable = false;
                SceneSlotGame.instance.m_goAutoSpinNum.SetActive(true);
            }
            // These status checks are separate ifs that each read the status again, so one release
            // can run more than one branch when an earlier branch changes the status.
            if (Input.GetMouseButtonUp(0))
            {
                if (m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_AutoSpin) {

                    // Remaining auto spins are cancelled only when their counter text is showing.
                    // If it is hidden and m_nAutoSpinNum is still above 0, StopFunction can put
                    // the button back into AutoSpin.
                    if(SceneSlotGame.instance.m_textAutoSpinNum.gameObject.activeSelf)
                    {
                        SceneSlotGame.instance.m_bPlayerCancelAutoFlag = true;
                        SceneSlotGame.instance.m_nAutoSpinNum = 0;
                        SceneSlotGame.instance.m_textAutoSpinNum.gameObject.SetActive(false);
                    }
                    
                    StopFunction();
                    return;
                }
                    
                if (m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_SpinEnable)
                {
                    // When a Mardigras wheel spin is pending, the release turns the bonus wheel,
                    // disables the spin and lobby buttons, and resets result data instead of
                    // spinning the reels. Otherwise the win counter jumps to its final value, the
                    // pending win-tip tween is cancelled and the tip is reset before SpinFunction
                    // runs. The spin sound plays in both cases.
                    bool bRetValue = SlotsGame.instance.Spinable();
                    if (bRetValue)
                    {
                        SlotsGame.instance.InSplashShow = false;
                        SlotsGame.instance.SplashActive = -1;
                        SlotsGame.instance.MatchLineHide(true);
                        if (SlotsGame.instance.gameResult.m_bMardigrasWheelSpin)
                        {
                            OldLevelAudioManager.PlayGameWheelRotateSound();
                            SceneSlotGame.instance.m_goMardigrasFreeSpinPre.SetActive(false);
                            SceneSlotGame.instance.m_uiMardigrasLevel.m_goMardigrasWheelRotateBlackBG.SetActive(true);
                            SceneSlotGame.instance.m_uiMardigrasLevel.RotateBonusWheel();
                            SceneSlotGame.instance.btnSpin.interactable = false;
                            OldLevelCommonFunc.SetBtnLobbyStatus(false);
                            SlotsGame.instance.resetResultData(true);
                        }
                        else
                        {
                            SceneSlotGame.m_SlotsNumberWins.End(SlotsGame.instance.gameResult.GameWin);
                            LeanTween.cancel(SceneSlotGame.instance.m_ltidShowWinTipInfo);
                            SceneSlotGame.instance.setTotalWinTipInfo("TOTAL WIN", false);
                            SpinFunction();
                        }

                        OldLevelAudioManager.PlaySpinBtnSound();
                    }
                }
                if (m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_StopEnable)
                {
                    StopFunction();
                    OldLevelAudioManager.PlayStopSpinBtnSound();
                }
                if (m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_NFreeStop)
                {
                    StopFunction();
                }
                if (m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_NFreeSpin)
                {
                    SkipAnimationAndStartNextSpin();
                }
            }
        }

        /// <summary>
        /// Ends the current win display at once: hides win lines or clears the all-lines splash
        /// flag, clears the coin-animation flag, finishes the win counter and resets the win tip.
        /// It does not call SpinFunction. The spin button is disabled first, so the early returns
        /// leave it disabled.
        /// </summary>
        void SkipAnimationAndStartNextSpin() {
            SceneSlotGame.instance.btnSpin.interactable = false;
            // SpinFunction sets this flag on every spin attempt, so a false value means no spin
            // has been started for the reels to stop from.
            if (SceneSlotGame.instance.m_bPlayReelStopAudio == false) {
                if (!OldLevelCommonFunc.RELEASE_VERSION)
                {
                    Debug.Log("------- !m_bPlayReelStopAudio ------ skipError!! -------");
                }
                return;
            }

            bool bHasSplashFlag = SceneSlotGame.instance.hasSplashUI();
            if (bHasSplashFlag)
            {
                if (!OldLevelCommonFunc.RELEASE_VERSION)
                {
                    Debug.Log("----SkipAnimationAndStartNextSpin--return----bHasSplashFlag==true------");
                }
                return;
            }
            if (m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_NFreeSpin)
            {
                SlotsGame.instance.MatchLineHide(true);
            }
            else {
                SlotsGame.instance.m_bInSplashShowAllWinLines = false;
            }
            SlotsGame.instance.m_bCoinAniTimeFlag = false;

            SceneSlotGame.m_SlotsNumberWins.End(SlotsGame.instance.gameResult.GameWin);
            LeanTween.cancel(SceneSlotGame.instance.m_ltidShowWinTipInfo);
            SceneSlotGame.instance.setTotalWinTipInfo("TOTAL WIN", false);

            SlotsGame.instance.InSplashShow = false;
            SlotsGame.instance.SplashActive = -1;
        }

        /// <summary>
        /// Calls SlotsGame.Spin and acts on the result. m_bPlayReelStopAudio is set to true before
        /// the result is checked, so it is set even when the spin is refused. Result codes other
        /// than OK, InSpin and NoGold are not handled.
        /// </summary>
        public void SpinFunction() {
            m_bUserStopSpin = false;

            SlotReturnCode ret = SceneSlotGame.instance.m_slotsGame.Spin();
            SceneSlotGame.instance.m_bPlayReelStopAudio = true;

            enumLEVELTYPE level_type = SceneSlotGame.instance.m_slotsGame.m_enumLevelType;
            int nLevelIndex = (int)level_type;

            if (ret == SlotReturnCode.OK)
            {
                OldLevelAudioManager.HandleSpinAudio();

                // The spin total is stored as a float and saved as an int, and the per-level count
                // is read and written back one higher.
                SceneSlotGame.instance.m_fTotalSpinNum += 1;
                OldLevelCommonFunc.setTotalSpinNum((int)SceneSlotGame.instance.m_fTotalSpinNum);
                int nLevelSpinNum = OldLevelCommonFunc.getLevelTotalSpinNum();
                OldLevelCommonFunc.setLevelTotalSpinNum(nLevelSpinNum + 1);
                ChoiceCommonFunc.selectChoice();
                enumReturnRateTYPE returnRateType = SceneSlotGame.instance.m_slotsGame.m_enumReturnRateType;
                SceneSlotGame.instance.ButtonEnable(false);
                // Each level's collector is called only when that level's UI exists, and only on
                // spins that are not free spins.
                if (!SceneSlotGame.instance.m_slotsGame.gameResult.InFreeSpin())
                {
                    if (SceneSlotGame.instance.m_uiIrishLevel != null)
                        SceneSlotGame.instance.m_uiIrishLevel.addIrishGemValues(false);
                    if (SceneSlotGame.instance.m_uiOceanLevel != null)
                        SceneSlotGame.instance.m_uiOceanLevel.addOceanBonusGameValues(false);
                    if (SceneSlotGame.instance.m_uiArabLevel != null)
                        SceneSlotGame.instance.m_uiArabLevel.addArabBonusGameValues(false);
                    if (SceneSlotGame.instance.m_uiWitchLevel != null)
                        SceneSlotGame.instance.m_uiWitchLevel.addJackPotValue(false);
                    if (SceneSlotGame.instance.m_uiLuckyVegasLevel != null)
                        SceneSlotGame.instance.m_uiLuckyVegasLevel.addLuckyVegasValues(false);
                    if (SceneSlotGame.instance.m_uiThreePigsLevel != null)
                        SceneSlotGame.instance.m_uiThreePigsLevel.addJackpotValue(false);
                }
                SceneSlotGame.instance.UpdateUI();
                OldLevelCommonFunc.updateCoinCountInUi(0);

                bool bHasFreeSpinNum = SceneSlotGame.instance.m_slotsGame.gameResult.HasFreeSpin();
                bool bHasReSpinNum = SceneSlotGame.instance.m_slotsGame.gameResult.HasReSpin();
                // Respins are handled before free spins. With ReSpinTotalCount 3 and ReSpinCount
                // going from 0 to 1, the shown remaining count is 2.
                if (bHasReSpinNum)
                {
                    SceneSlotGame.instance.m_slotsGame.gameResult.ReSpinCount++;
                    int nReSpinTotalCount = SceneSlotGame.instance.m_slotsGame.gameResult.ReSpinTotalCount;
                    int nCurReSpinCount = SceneSlotGame.instance.m_slotsGame.gameResult.ReSpinCount;

                    int nCurValue = nReSpinTotalCount - nCurReSpinCount;
                    OldLevelCommonFunc.setReSpinCount(nCurValue);
                    if (SceneSlotGame.instance.m_uiWitchLevel != null)
                        SceneSlotGame.instance.m_uiWitchLevel.m_TMProRespinValue.text = nCurValue.ToString();
                }
                else if (bHasFreeSpinNum)
                {
                    // With FreeSpinTotalCount 10 and FreeSpinCount going from 9 to 10, the
                    // remaining count is 0: the text reads "0/10" and the button switches to the
                    // Stop sprite.
                    SceneSlotGame.instance.m_slotsGame.gameResult.FreeSpinCount++;
                    OldLevelCommonFunc.addNewFreeSpinCount(-1);
                    int nCurValue = SceneSlotGame.instance.m_slotsGame.gameResult.FreeSpinTotalCount - SceneSlotGame.instance.m_slotsGame.gameResult.FreeSpinCount;
                    if (nCurValue == 0)
                        SetButtonSprite(enumButtonType.ButtonType_Stop);
                    int nTotal = SlotsGame.instance.gameResult.FreeSpinTotalCount;
                    string strFreeSpinNum = nCurValue + "/" + nTotal;
                    SceneSlotGame.instance.m_textFreeSpinNumInfo.text = strFreeSpinNum;
                }
                else
                {
                    // Only paid spins give experience, at total bet divided by 10000. For example,
                    // a bet of 50000 adds 5.0.
                    double rate = SceneSlotGame.instance.m_nTotalBet / 10000.0;
                    OldLevelCommonFunc.addExp(rate);
                    OldLevelCommonFunc.refreshUserLevel();
                }

            }
            else if (ret == SlotReturnCode.InSpin)
            {
                SceneSlotGame.instance.btnSpin.interactable = false;
            }
            else if (ret == SlotReturnCode.NoGold)
            {
                // The shop and the NoCoin event happen only when the shop is not already open. The
                // return-rate event reuses the same dictionary with returnRate added. In
                // non-release builds, that event is replaced by a log line with the level spin
                // count.
                if (!OldLevelCommonFunc.isShopActive())
                {
                    GameObject goUICanvas = GameObject.Find("UICanvas/GameUI");

                    float fCutPercent = OldLevelCommonFunc.shopDiscountRatio();
                    OldLevelCommonFunc.ShopCreateAndShow(null);

                    //------------玩家没有金币可Spin时,发送事件--------------------
                    int level = OldLevelCommonFunc.GetUserLevel();
                    System.Collections.Generic.Dictionary<string, object> dicEventParam = new System.Collections.Generic.Dictionary<string, object>();
                    dicEventParam.Add("level", level.ToString());
                    dicEventParam.Add("totalSpinNum", SceneSlotGame.instance.m_fTotalSpinNum.ToString());
                    int nCoin = (int)OldLevelCommonFunc.getCoin();
                    dicEventParam.Add("totalCoins", nCoin.ToString());
                    int nVipPoint = OldLevelCommonFunc.getVipPoint();
                    dicEventParam.Add("totalVipPoints", nVipPoint.ToString());
                    FBHandler.instance.FBEvent("NoCoin", dicEventParam);

                    string strReturnRate = OldLevelCommonFunc.GetLevelReturnRate();
                    if (strReturnRate != string.Empty)
                    {
                        string strTheme = OldLevelCommonFunc.m_strThemeKey;
                        if (OldLevelCommonFunc.RELEASE_VERSION)
                        {

                            dicEventParam.Add("returnRate", strReturnRate);

                            string strSpinKind = "returnRate_" + strTheme;
                            FBHandler.instance.FBEvent(strSpinKind, dicEventParam);
                        }
                        else
                        {
                            double nLevelNum = OldLevelCommonFunc.getLevelTotalSpinNum();
                            string strLevelNum = nLevelNum.ToString();
                            Debug.Log("returnRate_" + strTheme + ":  " + strReturnRate + "   SpinNum: " + strLevelNum);
                        }
                    }
                }
                // Whether or not the shop opened, running out of coins ends any auto-spin run: the
                // result flag is cleared, the button returns to SpinEnable, the auto-spin count
                // goes to 0 and its text is hidden, and the buttons are enabled again.
                SlotsGame.instance.InResult = false;
                SpinButton.instance.m_enumSpinStatus = enumSpinButtonStatus.SpinButtonStatus_SpinEnable;
                SceneSlotGame.instance.m_nAutoSpinNum = 0;
                if (SceneSlotGame.instance.m_textAutoSpinNum.gameObject.activeSelf) {
                    SceneSlotGame.instance.m_textAutoSpinNum.gameObject.SetActive(false);
                }
                SceneSlotGame.instance.ButtonEnable(true);
            }
        }
        //-----------spin func end------------
        //-----------stop func start-----------
        void StopFunction()
        {
            m_bUserStopSpin = true;
            bool bNFreeSpin = m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_NFreeSpin;
            if (bNFreeSpin) {
                UnityEngine.Debug.Log("-----error!!-----");
            }
            bool bAutoSpinFlag = m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_AutoSpin;
            if (bAutoSpinFlag) {
                if (SlotsGame.instance.m_bInSplashShowAllWinLines || SlotsGame.instance.m_bCoinAniTimeFlag) {
                    if (!SlotsGame.instance.m_bShowWinLines) {
                        SkipAnimationAndStartNextSpin();
                        SpinButton.instance.m_enumSpinStatus = enumSpinButtonStatus.SpinButtonStatus_InStop;
                        SceneSlotGame.instance.ButtonEnable(true);
                        return;
                    }
                }
            }
            bool bHasFreeSpinFlag = SlotsGame.instance.gameResult.HasFreeSpin();
            if (SlotsGame.instance.InSpin)      // stop the reel running
            {
                if (!bHasFreeSpinFlag) {
                    m_enumSpinStatus = enumSpinButtonStatus.SpinButtonStatus_InStop;
                }
                
                SceneSlotGame.instance.btnSpin.interactable = false;
                if (!bAutoSpinFlag) {
                    // For a manual stop, each reel is told to stop with no minimum travel, and its
                    // speed and bound speed are raised, for example a speed of 10 becomes 16. An
                    // auto-spin stop leaves the reels to finish on their own.
                    for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
                    {
                        SlotsGame.instance.Reels[i].Stop();
                        SlotsGame.instance.Reels[i].MinimumRotateDistance = 0;
                        SlotsGame.instance.Reels[i].Speed *= 1.6f;
                        SlotsGame.instance.Reels[i].BoundSpeed *= 1.5f;
                    }
                }
            }
            else if(!bHasFreeSpinFlag)
            {
                if (SceneSlotGame.instance.m_nAutoSpinNum > 0)
                {
                    instance.m_enumSpinStatus = enumSpinButtonStatus.SpinButtonStatus_AutoSpin;
                    instance.SetButtonSprite(enumButtonType.ButtonType_Auto);
                    SceneSlotGame.instance.ButtonEnable(true);
                }
                else
                {
                    instance.m_enumSpinStatus = enumSpinButtonStatus.SpinButtonStatus_SpinEnable;
                    SceneSlotGame.instance.ButtonEnable(true);
                }
            }
            else
            {
                // If a free spin is pending and the reels are idle, the call only logs and leaves
                // the status as it is.
                UnityEngine.Debug.Log("bHasFreeSpinNum==true  !InSpin ,  Status: " + SpinButton.instance.m_enumSpinStatus.ToString());
            }
           
        }
        //-----------stop func end-------------
    }
}
