/*
 * A reusable popup ("splash") for free-spin start and end, big/mega/epic wins, bonus-game end,
 * jackpots and plain notices, driven by the SlotsGame.instance and SceneSlotGame.instance
 * singletons. Show(type) first decides whether the popup closes by itself (m_bAutoHideFlag) and
 * for how long it lives (m_fLife), then _Show activates it, records the type in m_nSplashType and
 * fills in its texts and counters. Update advances the shared win counter and, if auto-hide is on,
 * calls Hide once m_fLife seconds have passed. Otherwise a button handler such as onFreeSpinBegin
 * or onBigWinCollect calls Hide. Hide reads the recorded type, so Show must come first, and it
 * runs the per-type and per-level follow-up: music, reel backgrounds, reel symbols, jackpot
 * values, auto-spin button state and the rate popup.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

//Assets\3-Scripts\new_slot_script\uiSplash.cs
namespace DalnoTo
{
    /// <summary>
    /// 这个类稍微有点不清晰，有个 splash类型，有个子ui的类型，相当于多个层级，有些值设置到不同的ui
    /// </summary>
   public class UISplash : MonoBehaviour
    {
        /// <summary>
        /// Static, so all UISplash instances share one counter. Show creates it for win splashes,
        /// every Update ticks it, and Hide ends it and sets it back to null for win splashes. The
        /// skip handlers dereference it without a null check, so they rely on Show having created
        /// it.
        /// </summary>
        public static SlotsNumber m_SlotsNumberWinCoins = null;

        /// <summary>
        /// Final amount of the current win splash, stored by _Show. The skip handlers use it to
        /// jump the counter straight to the end. Hide sets it back to 0.
        /// </summary>
        float m_fBigWinMegaWins = 0.0f;

        /// <summary>
        /// During a win rollup its overrideSprite is set to m_imageSkip's sprite. Setting
        /// overrideSprite to null makes the image show its own sprite again, which is the collect
        /// look.
        /// </summary>
        public Image m_imageCollect;
        public Image m_imageSkip;

        public TextMeshProUGUI m_textMeshProFreeSpinNum;
        public TextMeshProUGUI m_textMeshProWinCoins;

        /// <summary>
        /// Two-state button for win splashes: Skip while the count-up runs and Collect afterwards.
        /// It flips when a timer in _Show fires or on the first tap.
        /// </summary>
        enumCollectBtnType m_enumCollectBtnType = enumCollectBtnType.BtnType_Skip;

        /// <summary>
        /// Seconds since the splash appeared. It grows only while auto-hide is on, and both _Show
        /// and Hide reset it.
        /// </summary>
        float m_fAge = 0.0f;

        //这些变量其实只有在 ARAB 关卡生效
        public GameObject m_goJackpotType4;
        public GameObject m_goJackpotType5;
        public GameObject m_goJackpotType6;
        public GameObject m_goJackpotType7;
        public GameObject m_goJackpotType8;
        public GameObject m_goJackpotType9;

        /// <summary>
        /// Looked up once in Start among the children. It may be null, in which case Show plays no
        /// animation.
        /// </summary>
        private Animator m_animator;

        /// <summary>
        /// Stays -1 until the first _Show. Hide casts it to SplashType to pick its branches, and
        /// _Show also uses it as an index into SlotsGame.instance.SplashCount.
        /// </summary>
        int m_nSplashType = -1;

        /// <summary>
        /// Overwritten in Show for some types: 3.92 for Normal, 3.5 for FreeSpin, 5.2 for the Witch
        /// case. It is never reset, so a later splash keeps the last value. For example, a big win
        /// shown after a free-spin splash on this instance uses 3.5 rather than 6.2.
        /// </summary>
        public float m_fLife = 6.2f;

        /// <summary>
        /// Decided by Show on every display. Hide clears it, so the timeout in Update fires only
        /// once.
        /// </summary>
        private bool m_bAutoHideFlag = true;

        /// <summary>
        /// 默认的动画名字 ，默认播放第一个动画 ， 记录下来防止以后新增了动画，还要修改为默认播放的动画
        /// </summary>
        private string m_strDefaultStateName = string.Empty;

        private void Awake()
        {
        }
        // Use this for initialization
        void Start()
        {
            // Only runs once, so the default state name is fixed for the life of this component.
            m_animator = this.GetComponentInChildren<Animator>();

            // With no Animator, m_strDefaultStateName stays empty. Show checks m_animator before
            // calling Play, so the empty name is never used.
            if (m_animator != null)
            {

                //默认动画
                //只能用这种方式获取第一个动画名称
                //自动化的，少修改，减少未知错误
                m_strDefaultStateName = m_animator.runtimeAnimatorController.animationClips[0].name;


            }

        }

        // Update is called once per frame
        void Update()
        {

            // Ticked before the auto-hide check, so the win count-up keeps moving even while the
            // splash waits for a tap.
            if (m_SlotsNumberWinCoins != null)
            {
                m_SlotsNumberWinCoins.Update();
            }


            /// when false, user must click to hide.
            if (!m_bAutoHideFlag)
            {
                // Leaves m_fAge unchanged, so a manual splash stays up until a button handler
                // calls Hide.
                return;
            }

            m_fAge += Time.deltaTime;

            // With m_fLife 3.92, a Normal splash closes on the first frame where the summed
            // deltaTime goes past 3.92 seconds.
            if (m_fAge > m_fLife)
            {
                Hide();
            }
        }

        /// <summary>
        /// Only acts for the Irish, Pharaoh, Witch, ThreePigs, Arab and Ocean levels. Hide calls it
        /// for ReSpinEnd and BonusGameEnd before its other work.
        /// </summary>
        private void handleBonusGameEnd()
        {
            bool bVegas3Reel3RowLevel =
                    SlotsGame.instance.m_enumLevelType ==
                    enumLEVELTYPE.enumLevelType_3X3_Irish ||
                    //
                    SlotsGame.instance.m_enumLevelType ==
                    enumLEVELTYPE.enumLevelType_Pharaoh ||
                     //
                    SlotsGame.instance.m_enumLevelType ==
                    enumLEVELTYPE.enumLevelType_Witch ||
                     //
                    SlotsGame.instance.m_enumLevelType ==
                    enumLEVELTYPE.enumLevelType_ThreePigs
                    ||
                     //
                    SlotsGame.instance.m_enumLevelType ==
                    enumLEVELTYPE.enumLevelType_Arab
                    ||
                     //
                    SlotsGame.instance.m_enumLevelType ==
                    enumLEVELTYPE.enumLevelType_Ocean
                    ;

            //ARAB： 这里在呢呃么在 结束 时，没有走 完整的ui splash  流程
            // 无论是， 大奖， 还是小奖等， total win 会一直显示


            if (bVegas3Reel3RowLevel)
            {

                // The scene UI is refreshed and the coin display update is called with 0 before
                // the jackpot values are reset.
                SceneSlotGame.instance.UpdateUI();
                OldLevelCommonFunc.updateCoinCountInUi(0);
                resetJackPotUI(SlotsGame.instance.gameResult);
                // Ends the scene's shared win counter at the round's GameWin, so the displayed win
                // settles on the final amount.
                SceneSlotGame.m_SlotsNumberWins.End(
                   SlotsGame.instance.gameResult.GameWin);
                // Cancels the tween id stored in m_ltidShowWinTipInfo before the tip text is set
                // to "TOTAL WIN".
                LeanTween.cancel(SceneSlotGame.instance.m_ltidShowWinTipInfo);
                SceneSlotGame.instance.setTotalWinTipInfo("TOTAL WIN");

            }
        }

        /// <summary>
        /// 需要处理好： splash之后做什么，及关于蒙版的统一处理
        /// splash只是用于一些抢眼的方式
        /// 这个类设置为 动态定位，替代原来的 NGUI 弹框，现在的功能相对固定和单一
        /// </summary>
        public void Hide()
        {
            // Uses the type recorded by the last _Show. Before any Show it is -1, which matches
            // none of the named types tested below.
            SplashType enumSplashType = (SplashType)m_nSplashType;

            // Runs before the state reset and the OnSplashHide call below, so the level UI is
            // already refreshed when the scene is told the splash closed.
            if (enumSplashType == SplashType.ReSpinEnd ||
                    enumSplashType == SplashType.BonusGameEnd)
            {

                //特殊处理
                handleBonusGameEnd();

            }


            SlotsGame nowSlotGame = SlotsGame.instance;

            if (enumSplashType == SplashType.BonusGameEnd &&
                 nowSlotGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Irish)
            {
                //红宝石绑定的滚轮
                IrishFunc.AllGemBlinkHighLight();
            }


            // All per-display state is cleared before deactivating. Because m_bAutoHideFlag
            // becomes false, a later Update cannot call Hide a second time for the same display.
            m_fBigWinMegaWins = 0f;

            m_bAutoHideFlag = false;
            m_fAge = 0;

            // Deactivating stops this object's Update, but the rest of this method still runs in
            // the current call.
            this.gameObject.SetActive(false);

            // Normal splashes skip this because _Show already cleared m_bUIState for them and the
            // scene is not notified.
            if (enumSplashType != SplashType.Normal)
            {
                //
                SceneSlotGame.instance.OnSplashHide(m_nSplashType);
                //结束
                SceneSlotGame.m_bUIState = false;
            }

            //特殊的状态在调用 on splash hide 之前执行
            //不能在这里调用exitfreespin。exitfreespin 会重置一次 grandmas

            //DalnoTo 这里的是有序的如果，弹幕还没有关闭，就直接进入autospin
            //会引发不可预见的问题
            //所以修改SpinButton的 autoSpinBtnUpdate 函数

            bool bInfreespin = nowSlotGame.gameResult.InFreeSpin();

            //free game Win 也有rollup ， 应该等待所有的弹幕都结束后才开始
            if (!bInfreespin && SceneSlotGame.instance.m_nAutoSpinNum > 0)
            {
                // Only applies outside free spins when auto spins remain. After a bonus or
                // free-spin round ends, the spin button is put back into auto-spin state with the
                // auto sprite, and the buttons are enabled again.
                switch (enumSplashType)
                {
                    case SplashType.BonusGameEnd:
                    case SplashType.FreeSpinEnd:
                        {
                            //这个状态前，要重置所有关于快速滚轮的状态        
                            SpinButton.instance.m_enumSpinStatus =
        enumSpinButtonStatus.SpinButtonStatus_AutoSpin;

                            SpinButton.instance.SetButtonSprite(enumButtonType.ButtonType_Auto);
                            SceneSlotGame.instance.ButtonEnable(true);

                        }
                        break;
                    default:
                        break;
                }
            }

            // Decides whether the rate popup may appear at the end of Hide. It is set after a
            // free-spin or bonus end with a positive GameWin on any level but RedHat, and after a
            // big/mega/epic win outside free spins when m_bPlayReelStopAudio is set.
            bool bShowTip = false;

            if (enumSplashType == SplashType.FreeSpin)
            {

                // On the first RedHat trigger the level UI switches from base game to free game.
                // On a retrigger the flag is cleared and the sticky symbols are applied again to
                // the current deck.
                if (nowSlotGame.m_enumLevelType ==
                   enumLEVELTYPE.enumLevelType_RedHat)
                {
                    //locked symbols
                    if (!RedHatFunc.m_bRetrigerFreeSpinFlag)
                    {
                        SceneSlotGame.instance.m_uiRedHatLevel.BaseGameToFreeGame();
                    }
                    else
                    {


                        RedHatFunc.m_bRetrigerFreeSpinFlag = false;

                        RedHatFunc.StickyWolfGrandMaSymbols(SlotsGame.instance.Deck);
                    }

                }


                OldLevelAudioManager.LoadFreeGameMusic();

                SceneSlotGame.instance.ShowFreeSpinUI(true);

                // A FreeSpinCount of 0 means this is the first free spin. On GodOfWealth every
                // visible and added position of the last reel becomes the Wild symbol.
                if (nowSlotGame.gameResult.FreeSpinCount == 0)
                {
                    //如果是第一次 freespin 
                    //freespin 特殊行为
                    bool bGodOfWealthLevel = nowSlotGame.m_enumLevelType ==
                      enumLEVELTYPE.enumLevelType_GodOfWealth;
                    if (bGodOfWealthLevel)
                    {
                        //reel index 
                        //0,1,2,3,4
                        int nChildReelIndex = nowSlotGame.Reels.Count - 1;

                        // For example, a last reel with m_nReelRow 3 and m_nAddSymbolNums 2 gives
                        // 5 positions, indexes 0 to 4, that are turned wild.
                        int nTransPositionNum =
                        nowSlotGame.Reels[nChildReelIndex].m_nReelRow +
                        nowSlotGame.Reels[nChildReelIndex].m_nAddSymbolNums;

                        //Wild_GodOfWealth

                        int nWildId = nowSlotGame.GetSymbolIdxByType(SymbolType.Wild);

                        for (int i = 0; i < nTransPositionNum; i++)
                        {
                            // Both SetSymbol and m_curSymbolIds are written for each position, so
                            // the reel's stored ids match what it shows.
                            SlotsGame.instance.Reels[nChildReelIndex].SetSymbol(
                                i, nWildId
                                );
                            SlotsGame.instance.Reels[nChildReelIndex].m_curSymbolIds[i] =
                                nWildId;
                        }
                    }

                }

            }
            else if (enumSplashType == SplashType.FreeSpinEnd ||
               enumSplashType == SplashType.BonusGameEnd)
            {
                // A LuckyVegas bonus end keeps the music that is playing. Every other free-spin or
                // bonus end loads the base-game music.
                if (
                    (enumSplashType == SplashType.BonusGameEnd &&
                    nowSlotGame.m_enumLevelType ==
                    enumLEVELTYPE.enumLevelType_LuckyVegas)
                    )
                {

                    //三角转盘音乐
                }
                else
                {
                    OldLevelAudioManager.LoadBaseGameMusic();
                }

                bool bArabLevel = nowSlotGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Arab;

                //freespin splash显示完成后才显示
                if (bArabLevel &&
                    SceneSlotGame.instance.m_uiArabLevel.m_goFreeSpinMask != null)
                {
                    // The Arab free-spin mask is hidden only here, after the end splash closes,
                    // and only if it is assigned.
                    SceneSlotGame.instance.m_uiArabLevel.m_goFreeSpinMask.SetActive(false);
                }

                // Invoked with 1 for every free-spin or bonus end, after the music and mask
                // changes.
                SceneSlotGame.instance.m_ButtonStatusCallback.Invoke(1);


                // A LuckyVegas bonus end sets a 1.2 second delay before the next spin, leaving
                // time for the next UI screen.
                if (nowSlotGame.m_enumLevelType ==
                 enumLEVELTYPE.enumLevelType_LuckyVegas &&
                   enumSplashType == SplashType.BonusGameEnd)
                {
                    //设置 等待显示下一个ui界面的时间
                    nowSlotGame.setDelaySpinTime(1.2f);

                }

                if (nowSlotGame.m_enumLevelType !=
                 enumLEVELTYPE.enumLevelType_RedHat
                   )
                {
                    // A round that ended with no winnings gives no rate-popup chance.
                    if (nowSlotGame.gameResult.GameWin > 0f)
                    {
                        bShowTip = true;
                    }
                }
            }
            else if (enumSplashType == SplashType.BigWin ||
                enumSplashType == SplashType.MegaWin ||
                enumSplashType == SplashType.EpicWin
                )
            {
                //直接跳转到当前状态，不考虑 delaytime 时间了
                if (SceneSlotGame.instance.m_bPlayReelStopAudio)
                {
                    //直接跳转到当前状态，不考虑 delaytime时间了
                    //对于新机制来说需要测试
                    SceneSlotGame.instance.AllReelStopAudioHandle(true);

                    // The button callback fires here only when no other splash UI is present and
                    // the result has no free spins. In those cases it does not wait for later
                    // popups.
                    bool bHasSplashUI = SceneSlotGame.instance.hasSplashUI();

                    bool bFreeSpinFlag = SlotsGame.instance.gameResult.HasFreeSpin();
                    //goodLogic
                    if (!bHasSplashUI && !bFreeSpinFlag)
                    {
                        //如果由价值的win splash，那么隔得久就会出现等待动画的延迟问题
                        //这里先强制执行了，后面再测试
                        SceneSlotGame.instance.m_ButtonStatusCallback.Invoke(1);
                    }

                    // Read again here because this branch can be reached without the earlier
                    // auto-spin block changing anything, and the tip rule needs the current state.
                    bInfreespin = SlotsGame.instance.gameResult.InFreeSpin();

                    if (enumSplashType == SplashType.EpicWin ||
                        enumSplashType == SplashType.MegaWin ||
                        enumSplashType == SplashType.BigWin
                    )
                    {
                        // Wins inside free spins never offer the rate popup.
                        if (!bInfreespin)
                        {
                            bShowTip = true;
                        }
                    }

                }
                else
                {
                    // Without m_bPlayReelStopAudio, the reel-stop handling is called with false
                    // and the rate-tip check above is skipped.
                    SceneSlotGame.instance.AllReelStopAudioHandle(false);
                }


                // End is called with 0 and the static reference is cleared, so the next win
                // splash, on any instance, builds a new counter in Show.
                if (m_SlotsNumberWinCoins != null)
                {
                    m_SlotsNumberWinCoins.End(0);
                    m_SlotsNumberWinCoins = null;
                }


            }
            else
            {

            }

            //最后这两个状态要 统一设置到滚轮背景中
            if (enumSplashType == SplashType.FreeSpin)
            {

                // Swaps backgrounds only while the free-spin background is still hidden. A
                // retrigger with the background already showing does not repeat the Witch reel
                // conversion.
                if (SceneSlotGame.instance.m_goFreeSpinBackground != null &&
                    !SceneSlotGame.instance.m_goFreeSpinBackground.activeSelf)
                {
                    SceneSlotGame.instance.m_goFreeSpinBackground.SetActive(true);

                    if (SceneSlotGame.instance.m_goNormalReelBackground != null)
                    {
                        SceneSlotGame.instance.m_goNormalReelBackground.SetActive(false);
                    }

                    if (SlotsGame.instance.m_enumLevelType ==
                        enumLEVELTYPE.enumLevelType_Witch)
                    {
                        SceneSlotGame.instance.m_uiWitchLevel.initReel123SymbolsFromNormalToFreeSpin();
                    }
                }

                //切换找 背景
                if (SlotsGame.instance.gameResult.FreeSpinCount == 0)
                {
                    // Only the first free spin, with a FreeSpinCount of 0, calls resetResultData
                    // with true.
                    SlotsGame.instance.resetResultData(true);
                }

            }
            else if (enumSplashType == SplashType.FreeSpinEnd)
            {
                // On the way back, the Witch conversion from free spin to normal runs whenever the
                // free-spin background exists, whether or not it was active.
                if (SceneSlotGame.instance.m_goFreeSpinBackground != null)
                {

                    if (SceneSlotGame.instance.m_goFreeSpinBackground.activeSelf)
                    {
                        SceneSlotGame.instance.m_goFreeSpinBackground.SetActive(false);
                    }

                    if (SceneSlotGame.instance.m_goNormalReelBackground != null)
                    {
                        SceneSlotGame.instance.m_goNormalReelBackground.SetActive(true);
                    }


                    if (SlotsGame.instance.m_enumLevelType ==
                        enumLEVELTYPE.enumLevelType_Witch)
                    {
                        SceneSlotGame.instance.m_uiWitchLevel.initReel123SymbolsFromFreeSpinToNormal();
                    }

                }

                //这里做的太碎片化了
                SceneSlotGame.instance.collectFreeSpinTotalWins();
                // RedHat returns its level UI to the base game after the free-spin totals are
                // collected.
                if (SlotsGame.instance.m_enumLevelType ==
                    enumLEVELTYPE.enumLevelType_RedHat)
                {
                    //freegame to baseGame
                    SceneSlotGame.instance.m_uiRedHatLevel.FreeGameToBaseGame();
                }


                SceneSlotGame.instance.ShowFreeSpinUI(false);
            }

            //需要动态设置，而不是根据概率了
            bool bHasShowRateUI = OldLevelCommonFunc.IsRatePopTime();
            // Both conditions are needed. IsRatePopTime alone does not show the popup when this
            // splash gave no tip chance.
            if (bHasShowRateUI && bShowTip)
            {
                OldLevelCommonFunc.RateCreateAndShow(null);
            }

        }


        ///////////////////////////////////////////
        //free spin 次数有差异
        public void onFreeSpinBegin(int nIndex)
        {

            // ThreePigs plays the pick sound and passes the chosen index on before the splash
            // closes. Other levels go straight to Hide.
            if (SlotsGame.instance.m_enumLevelType ==
                enumLEVELTYPE.enumLevelType_ThreePigs)
            {
                OldLevelAudioManager.PlayFreeGamePopupPickSound();
                //这里处理 three pigs 特殊的播放
                ThreePigsFunc.freeSpinBegin(nIndex);

            }

            Hide();

        }

        /// <summary>
        /// Button version without a pick. It plays the popup button sound and closes.
        /// </summary>
        public void onFreeSpinBegin()
        {
            OldLevelAudioManager.PlayFreeGamePopupBtnSound();
            Hide();
        }



        public void onFreeSpinEnd()
        {
            OldLevelAudioManager.PlayFreeGamePopupBtnSound();
            Hide();
        }

        /// <summary>
        /// 为啥子要从这里播放音频？因为这里已经有函数了。。。
        /// </summary>
        public void onBigWinCollect()
        {
            // The first tap during a rollup skips: it plays the skip audio, restores the collect
            // sprite, flips to Collect and ends the counter at the full win. The second tap, or
            // any tap after the timer in _Show fired, closes the splash.
            if (m_enumCollectBtnType == enumCollectBtnType.BtnType_Collect)
            {
                Hide();
            }
            else
            {
                OldLevelAudioManager.HandleSkipBigMegaWin();

                m_imageCollect.overrideSprite = null;
                m_enumCollectBtnType = enumCollectBtnType.BtnType_Collect;

                m_SlotsNumberWinCoins.End(m_fBigWinMegaWins);
            }
        }

        ///skip
        public void onMegaWinCollect()
        {
            // Same two-step skip-then-collect behaviour as onBigWinCollect, using the same shared
            // counter and stored win.
            if (m_enumCollectBtnType == enumCollectBtnType.BtnType_Collect)
            {
                Hide();
            }
            else
            {
                OldLevelAudioManager.HandleSkipBigMegaWin();

                m_imageCollect.overrideSprite = null;
                m_enumCollectBtnType = enumCollectBtnType.BtnType_Collect;

                m_SlotsNumberWinCoins.End(m_fBigWinMegaWins);
            }
        }

        ////////////////////////////////
        //special

        public void onBonusGameBegin()
        {
            // Hide runs first, and for this type it sets m_bUIState to false. The Ocean and Arab
            // branches set it to true again once their bonus game is activated.
            Hide();
            SlotsGame.instance.resetResultData(false);

            bool bOceanLevel = SlotsGame.instance.m_enumLevelType ==
                enumLEVELTYPE.enumLevelType_Ocean;


            bool bArabLevel = SlotsGame.instance.m_enumLevelType ==
             enumLEVELTYPE.enumLevelType_Arab;

            OldLevelAudioManager.LoadAndPlayBonusGameMusic();
            // Each bonus-game object is activated before its script's initBonusParams is called.
            // Levels other than Ocean and Arab get only the reset and the music.
            if (bOceanLevel)
            {

                GameObject goOceanBonus = SceneSlotGame.instance.m_uiOceanLevel.m_goOceanBonusGame;
                
                goOceanBonus.SetActive(true);
                SceneSlotGame.m_bUIState = true;
                OceanBonusGame scriptOcean = goOceanBonus.GetComponent<OceanBonusGame>();
                scriptOcean.initBonusParams();


            }
            else if (bArabLevel)
            {

                GameObject goArabBonus = SceneSlotGame.instance.m_uiArabLevel.m_goArabBonusGame;


                goArabBonus.SetActive(true);
                SceneSlotGame.m_bUIState = true;
                ArabBonusGame script = goArabBonus.GetComponent<ArabBonusGame>();
                script.initBonusParams();
            }
            else
            {

            }


        }
        public void onBonusGameEnd()
        {
            Hide();
        }

        /// <summary>
        /// 重置jackpot ui 界面的数值
        /// </summary>
        /// <param name="gameResult"></param>
        private void resetJackPotUI(GameResult gameResult)
        {

            // A ThreePigs jackpot splash sets the jackpot text and counter to 0 (N0 gives "0"),
            // clears the collect info and returns. Other ThreePigs splashes continue and are then
            // turned away by the level check below.
            if (SlotsGame.instance.m_enumLevelType ==
                enumLEVELTYPE.enumLevelType_ThreePigs)
            {
                if (m_nSplashType == (int)SplashType.JackPot)
                {

                    OldLevelAudioManager.PlayJackpotPopupBtn();

                    double fOverallPointMaxBet = 0;

                    string strDisplay = fOverallPointMaxBet.ToString("N0");

                    //没办法之前写死的 ui
                    SceneSlotGame.instance.m_uiThreePigsLevel.m_TMProJackpotValue.text = strDisplay;
                    SceneSlotGame.instance.m_uiThreePigsLevel.m_SlotsNumberJackPotValue.End(
                        fOverallPointMaxBet);

                    SceneSlotGame.instance.m_uiThreePigsLevel.setCollectNumInfo(false);

                    UnityEngine.Debug.Log("-----resetJackPotUI-------ThreePigsLevel----");

                    return;
                }

            }


            // handleBonusGameEnd calls this for six levels, but only Pharaoh, Irish and Witch get
            // past this check.
            bool bVegas3Reel3RowLevel =
                    SlotsGame.instance.m_enumLevelType ==
                    enumLEVELTYPE.enumLevelType_Pharaoh ||
                     SlotsGame.instance.m_enumLevelType ==
                    enumLEVELTYPE.enumLevelType_3X3_Irish ||
                     SlotsGame.instance.m_enumLevelType ==
                    enumLEVELTYPE.enumLevelType_Witch
                    ;

            if (!bVegas3Reel3RowLevel)
            {
                return;
            }

            double fOverallPointPlusMaxBet = 0f;
            // Each jackpot value is the total bet times that jackpot's multiplier, written both as
            // N0 text and as the counter's end value. For example, a bet of 500 and a multiplier
            // of 20 give 10000, shown as "10,000" in an en-US culture.
            switch (gameResult.m_enumJackpotType)
            {
                case enumJackpotTYPE.enumJackpotType_WitchGrand:
                    {

                       fOverallPointPlusMaxBet =
                            SceneSlotGame.instance.m_nTotalBet *
                            WitchLevelUI.GRAND_MULTI;

                        string strGrand = fOverallPointPlusMaxBet.ToString("N0");

                        SceneSlotGame.instance.m_uiWitchLevel.m_TMProGrandValue.text =
                        strGrand;

                        SceneSlotGame.instance.m_uiWitchLevel.m_SlotsNumberGrandValue.End(
                            fOverallPointPlusMaxBet);
                    }
                    break;

                // MINI, MAJOR and MEGA leave the displayed values unchanged.
                case enumJackpotTYPE.enumJackpotType_MINI:
                    {
                    }
                    break;
                case enumJackpotTYPE.enumJackpotType_MAJOR:
                    {
                    }
                    break;
                case enumJackpotTYPE.enumJackpotType_MEGA:
                    {
                    }
                    break;
                case enumJackpotTYPE.enumJackpotType_IrishGem4:
                    {

                        fOverallPointPlusMaxBet =
                            SceneSlotGame.instance.m_nTotalBet *
                            IrishLevelUI.GEM4_MULTI;

                        string strGrand = fOverallPointPlusMaxBet.ToString("N0");

                        SceneSlotGame.instance.m_uiIrishLevel.m_textIrishGem4Value.text =
                        strGrand;

                        SceneSlotGame.instance.m_uiIrishLevel.m_SlotsNumberIrishGem4Value.End(
                            fOverallPointPlusMaxBet);
                    }
                    break;

                case enumJackpotTYPE.enumJackpotType_IrishGem5:
                    {

                        fOverallPointPlusMaxBet =
                            SceneSlotGame.instance.m_nTotalBet *
                            IrishLevelUI.GEM5_MULTI;

                        string strGrand = fOverallPointPlusMaxBet.ToString("N0");

                        SceneSlotGame.instance.m_uiIrishLevel.m_textIrishGem5Value.text =
                        strGrand;

                        SceneSlotGame.instance.m_uiIrishLevel.m_SlotsNumberIrishGem5Value.End(
                            fOverallPointPlusMaxBet);
                    }
                    break;
                case enumJackpotTYPE.enumJackpotType_IrishGem6:
                    {

                        fOverallPointPlusMaxBet =
                            SceneSlotGame.instance.m_nTotalBet *
                            IrishLevelUI.GEM6_MULTI;

                        string strGrand = fOverallPointPlusMaxBet.ToString("N0");

                        SceneSlotGame.instance.m_uiIrishLevel.m_textIrishGem6Value.text =
                        strGrand;

                        SceneSlotGame.instance.m_uiIrishLevel.m_SlotsNumberIrishGem6Value.End(
                            fOverallPointPlusMaxBet);
                    }
                    break;

                case enumJackpotTYPE.enumJackpotType_IrishGem7:
                    {

                        fOverallPointPlusMaxBet =
                            SceneSlotGame.instance.m_nTotalBet *
                            IrishLevelUI.GEM7_MULTI;

                        string strGrand = fOverallPointPlusMaxBet.ToString("N0");

                        SceneSlotGame.instance.m_uiIrishLevel.m_textIrishGem7Value.text =
                        strGrand;

                        SceneSlotGame.instance.m_uiIrishLevel.m_SlotsNumberIrishGem7Value.End(
                            fOverallPointPlusMaxBet);
                    }
                    break;
                case enumJackpotTYPE.enumJackpotType_IrishGem8:
                    {

                        fOverallPointPlusMaxBet =
                            SceneSlotGame.instance.m_nTotalBet *
                            IrishLevelUI.GEM8_MULTI;

                        string strGrand = fOverallPointPlusMaxBet.ToString("N0");

                        SceneSlotGame.instance.m_uiIrishLevel.m_textIrishGem8Value.text =
                        strGrand;

                        SceneSlotGame.instance.m_uiIrishLevel.m_SlotsNumberIrishGem8Value.End(
                            fOverallPointPlusMaxBet);
                    }
                    break;

                case enumJackpotTYPE.enumJackpotType_IrishGem9:
                    {

                        fOverallPointPlusMaxBet =
                            SceneSlotGame.instance.m_nTotalBet *
                            IrishLevelUI.GEM9_MULTI;

                        string strGrand = fOverallPointPlusMaxBet.ToString("N0");

                        SceneSlotGame.instance.m_uiIrishLevel.m_textIrishGem9Value.text =
                        strGrand;

                        SceneSlotGame.instance.m_uiIrishLevel.m_SlotsNumberIrishGem9Value.End(
                            fOverallPointPlusMaxBet);
                    }
                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// Every display starts centred at the local origin, marks the UI as busy through
        /// m_bUIState, and restarts the age timer.
        /// </summary>
        private void _Show(int type)
        {
            //显示
            this.gameObject.transform.localPosition = Vector3.zero;
            this.gameObject.SetActive(true);

            SceneSlotGame.m_bUIState = true;
            m_nSplashType = type;

            m_fAge = 0;



            SplashType enumSplashType = (SplashType)m_nSplashType;

            if (enumSplashType == SplashType.Normal)
            {
                // Normal overrides the auto-hide choice made in Show, so it always times out. It
                // also clears the busy flag and the splash-in-show flag, zeroes this type's
                // SplashCount entry and increments SplashActive.
                m_bAutoHideFlag = true;

                SceneSlotGame.m_bUIState = false;
                SlotsGame.instance.InSplashShow = false;
                SlotsGame.instance.SplashCount[m_nSplashType] = 0;
                SlotsGame.instance.SplashActive++;
            }
            else if (enumSplashType == SplashType.BigWin ||
                          enumSplashType == SplashType.MegaWin ||
                          enumSplashType == SplashType.EpicWin)
            {
                // The amount to count up to: GameWin normally, SpinWin inside free spins, and
                // m_fNonLineBonusWin for a Witch respin.
                float wins = SlotsGame.instance.gameResult.GameWin;
                bool bInfreeSpin = SlotsGame.instance.gameResult.InFreeSpin();
                if (bInfreeSpin)
                {
                    wins = SlotsGame.instance.gameResult.SpinWin;
                }

                //这里是特殊情况
                bool bWitchLevel = SlotsGame.instance.m_enumLevelType ==
                                enumLEVELTYPE.enumLevelType_Witch;
                bool bIsInFreeBonusResult = SlotsGame.instance.gameResult.InReSpin();

                if (bWitchLevel && bIsInFreeBonusResult)
                {
                    wins = SlotsGame.instance.gameResult.m_fNonLineBonusWin;
                }

                //这里要延迟下 弹幕显示

                //显示完成后的时间

                float fDelayTime = (m_fLife - 2.0f) * 0.9f;
                //rollup的速度与定时器相关
                LeanTween.delayedCall(fDelayTime, () =>
                {
                    // Fires (m_fLife - 2) × 0.9 seconds after the splash opens. With the default
                    // 6.2 s that is 3.78 s, after which the button turns to Collect without a tap.
                    m_imageCollect.overrideSprite = null;
                    m_enumCollectBtnType = enumCollectBtnType.BtnType_Collect;
                });


                //方法内部也延时了
                m_SlotsNumberWinCoins.ChangeTo(wins, fDelayTime);

                // ChangeTo above starts the rollup over the same delay, so the count-up and the
                // switch to Collect end together. The stored target lets a skip finish the count
                // immediately.
                m_fBigWinMegaWins = wins;

            }
            else if (enumSplashType == SplashType.Bonus)
            {

            }
            else if (enumSplashType == SplashType.BonusGameEnd)
            {

                //
                double jackPotBonusWins = SlotsGame.instance.gameResult.m_fJackPotBonusWin;

                // N0 rounds and groups the value, and "$" is put in front. For example, 12345.6 is
                // shown as "$12,346".
                string strjackPotBonusWins = jackPotBonusWins.ToString("N0");
                strjackPotBonusWins = "$" + strjackPotBonusWins;
                m_textMeshProWinCoins.text = strjackPotBonusWins;


                enumJackpotTYPE enumJackpotType = SlotsGame.instance.gameResult.m_enumJackpotType;

                enumLEVELTYPE enumLevelType = SlotsGame.instance.m_enumLevelType;

                // LuckyVegas hands the splash object to its own level UI and returns, so no Irish
                // jackpot icon is chosen.
                if (enumLevelType == enumLEVELTYPE.enumLevelType_LuckyVegas)
                {

                    SceneSlotGame.instance.m_uiLuckyVegasLevel.setJackpotEndInfo(
                        this.gameObject);
                    return;
                }

                bool bVegas3Reel3RowLevel =
                      enumLevelType ==
                      enumLEVELTYPE.enumLevelType_3X3_Irish
                      ||
                      enumLevelType ==
                      enumLEVELTYPE.enumLevelType_Pharaoh
                      ;

                if (bVegas3Reel3RowLevel)
                {

                    // Irish gems 4 to 6 map to icons 4 to 6. MINI and gem 7 share icon 7, MAJOR
                    // and gem 8 share icon 8, and MEGA and gem 9 share icon 9.
                    switch (enumJackpotType)
                    {
                        case enumJackpotTYPE.enumJackpotType_IrishGem4:
                            setIrishJackpotEndInfo(4);
                            break;
                        case enumJackpotTYPE.enumJackpotType_IrishGem5:
                            setIrishJackpotEndInfo(5);
                            break;
                        case enumJackpotTYPE.enumJackpotType_IrishGem6:
                            setIrishJackpotEndInfo(6);
                            break;
                        //best

                        case enumJackpotTYPE.enumJackpotType_MINI:
                        case enumJackpotTYPE.enumJackpotType_IrishGem7:
                            setIrishJackpotEndInfo(7);
                            break;
                        case enumJackpotTYPE.enumJackpotType_MAJOR:
                        case enumJackpotTYPE.enumJackpotType_IrishGem8:
                            setIrishJackpotEndInfo(8);
                            break;
                        case enumJackpotTYPE.enumJackpotType_MEGA:
                        case enumJackpotTYPE.enumJackpotType_IrishGem9:
                            setIrishJackpotEndInfo(9);
                            break;
                        default:

                            break;
                    }
                }



            }
            else if (enumSplashType == SplashType.FreeSpin)
            {

                //应该改名： 表示加成的free spin 和呢真正的free spin 的win
                if (m_textMeshProFreeSpinNum != null)
                {
                    // Both texts are null-checked here, so a free-spin prefab may leave either
                    // field unassigned.
                    m_textMeshProFreeSpinNum.text = SlotsGame.instance.gameResult.NewFreeSpinCount.ToString();
                }


                if (m_textMeshProWinCoins != null)
                {
                    m_textMeshProWinCoins.text = SlotsGame.instance.gameResult.m_fNonLineBonusWin.ToString("N0");
                }

                
                bool bAliceLevel = SlotsGame.instance.m_enumLevelType ==
                    enumLEVELTYPE.enumLevelType_Alice;

                if(bAliceLevel)
                {
                    // The Alice tips are looked up by path under this splash. Only the Alice tip's
                    // presence is checked, and the Cat and X3 tips must then also exist.
                    string strPath = "FreeSpinagainAni/zhong/Tips/";
                    
                    Transform trsAliceRex = this.gameObject.transform.Find(strPath+"AliceFeatureTip");

                    if (trsAliceRex != null)
                    {
                        GameObject goAliceTip = trsAliceRex.gameObject;
                        GameObject goCatSageFeatureTip = this.gameObject.transform.Find(strPath + "CatFeatureTip").gameObject;

                        GameObject goX3FeatureTip = this.gameObject.transform.Find(strPath + "X3FeatureTip").gameObject;


                        goAliceTip.SetActive(false);

                        goCatSageFeatureTip.SetActive(false);
                        goX3FeatureTip.SetActive(false);


                        int nFreeSpinType = AliceFunc.m_AliceData.nFreeSpinType;


                        // nFreeSpinType 1 shows the Alice tip, 2 the Cat tip and 0 the X3 tip. Any
                        // other value leaves all three hidden.
                        if (nFreeSpinType == 1)
                        {
                            
                            goAliceTip.SetActive(true);
                        }
                        else if (nFreeSpinType == 2)
                        {
                            goCatSageFeatureTip.SetActive(true);

                        }
                        else if (nFreeSpinType == 0)
                        {
                            goX3FeatureTip.SetActive(true);
                        }
                        else
                        {

                        }

                    }

                }


            }
            else if (enumSplashType == SplashType.FreeSpinEnd)
            {


                SlotsGame s = SlotsGame.instance;
                GameResult r = s.gameResult;

                // Unlike the FreeSpin branch, neither text is null-checked, so an end-of-free-spin
                // splash needs both fields assigned.
                m_textMeshProFreeSpinNum.text = r.FreeSpinTotalCount.ToString();

                m_textMeshProWinCoins.text = r.FreeSpinTotalWins.ToString("N0");
            }
            else
            {

            }

        }


        /// <summary>
        /// 梅花， 草花，红桃等
        /// irish 关卡需要的参数
        /// </summary>
        /// <param name="nJackpotNum"></param>
        private void setIrishJackpotEndInfo(int nJackpotNum)
        {


            // Every assigned icon is hidden first, so at most one shows afterwards.
            if (m_goJackpotType4 != null)
            {
                m_goJackpotType4.SetActive(false);
            }

            if (m_goJackpotType5 != null)
            {
                m_goJackpotType5.SetActive(false);
            }

            if (m_goJackpotType6 != null)
            {
                m_goJackpotType6.SetActive(false);
            }
            if (m_goJackpotType7 != null)
            {
                m_goJackpotType7.SetActive(false);
            }
            if (m_goJackpotType8 != null)
            {
                m_goJackpotType8.SetActive(false);
            }
            if (m_goJackpotType9 != null)
            {
                m_goJackpotType9.SetActive(false);
            }
            // The chosen icon is not null-checked, so it must be assigned for the levels that
            // reach here. A number outside 4 to 9 leaves all icons hidden.
            switch (nJackpotNum)
            {
                case 4:
                    m_goJackpotType4.SetActive(true);
                    break;
                case 5:
                    m_goJackpotType5.SetActive(true);
                    break;
                case 6:
                    m_goJackpotType6.SetActive(true);
                    break;
                case 7:
                    m_goJackpotType7.SetActive(true);
                    break;
                case 8:
                    m_goJackpotType8.SetActive(true);
                    break;
                case 9:
                    m_goJackpotType9.SetActive(true);
                    break;
                default:
                    break;
            }


        }

        public void Show(int type)
        {
            // Restarts the first clip's state from normalized time 0, so a reused splash always
            // animates from the beginning.
            if (m_animator != null)
            {
                //默认动画
                //按照阿拉伯关卡 默认播放第一个ani  //FreespinjiangliAni
                m_animator.Play(m_strDefaultStateName, -1, 0f);
            }



            //强制执行
            //也可以在 bet gui 界面强制执行

            bool isWaitOn = true;


            // isWaitOn true means the splash may auto-close. It becomes false for Bonus, for a
            // ThreePigs FreeSpin that is not a retrigger, and for a ThreePigs BonusGameEnd without
            // auto spins.
            SplashType nowSplashType = (SplashType)type;
            if (nowSplashType == SplashType.Bonus)
            {
                isWaitOn = false;
            }

            //三个猪 的 free spin去除影响
            //三个猪 的  friespin 需要修正显示的时间
            //不需要处理 ， 因为玩家会自动点击按钮


            bool bThreePigLevel = SlotsGame.instance.m_enumLevelType ==
                            enumLEVELTYPE.enumLevelType_ThreePigs;

            bool bThreepigsBonusGameEnd =
                 bThreePigLevel && nowSplashType == SplashType.BonusGameEnd;


            if (bThreePigLevel && nowSplashType == SplashType.FreeSpin
                && (!ThreePigsFunc.m_bRetrigerFreeSpinBeginFlag))
            {
                isWaitOn = false;
            }


            bool bIsAutoSpin = false;


            if (SceneSlotGame.instance.m_nAutoSpinNum > 0)
            {
                bIsAutoSpin = true;
            }

            //自动spin🈶 autospin完毕后 才弹。
            if (bThreepigsBonusGameEnd && !bIsAutoSpin)
            {
                isWaitOn = false;


            }

            bool bHasAutoSpinFlag = SpinButton.instance.m_enumSpinStatus ==
                enumSpinButtonStatus.SpinButtonStatus_AutoSpin;

            // Auto-hide needs some automatic play (auto-spin status, auto spins left, or free
            // spins with a positive count) and isWaitOn. For example, a manual spin with no free
            // spins gives a big win that waits for a tap, while the same win with 10 auto spins
            // left closes after m_fLife.
            if (bHasAutoSpinFlag || 
                ((SlotsGame.instance.gameResult.HasFreeSpin() && SlotsGame.instance.gameResult.FreeSpinCount>0))||
                bIsAutoSpin
               )
            {

                if (isWaitOn)
                {

                    //autospin splash 自动关闭，没有影响
                    m_bAutoHideFlag = true;
                }
                else
                {
                    //手动操作关闭
                    m_bAutoHideFlag = false;
                }
            }
            else
            {

                //手动操作关闭
                m_bAutoHideFlag = false;
            }


            bool bPixieLevel = SlotsGame.instance.m_enumLevelType ==
                   enumLEVELTYPE.enumLevelType_Pixie;


            // Comes after m_bAutoHideFlag has been decided above, so the Pixie free-spin splash
            // sets it itself: it always waits for a tap.
            if (nowSplashType == SplashType.FreeSpin && bPixieLevel)
            {
                m_bAutoHideFlag = false;
            }


            //bigWin特殊行为

            bool bWitchLevel = SlotsGame.instance.m_enumLevelType ==
                            enumLEVELTYPE.enumLevelType_Witch;


            if (nowSplashType == SplashType.BigWin ||
                nowSplashType == SplashType.MegaWin ||
                nowSplashType == SplashType.EpicWin
                )
            {

                // Created only when the shared counter is null, which happens on the first win
                // splash and after each win splash's Hide. It starts at 0 and writes into
                // m_textMeshProWinCoins.
                if (m_SlotsNumberWinCoins == null)
                {
                    m_SlotsNumberWinCoins = new SlotsNumber("N0", 0, 1000000000, 0, 1f);
                    m_SlotsNumberWinCoins.AddUIText(m_textMeshProWinCoins);
                    m_SlotsNumberWinCoins.SetTimeEndFlag(true);
                    m_SlotsNumberWinCoins.ChangeTo(0, 0.0f);
                }

                // Win splashes start in Skip mode with the skip sprite on the collect image.
                m_imageCollect.overrideSprite = m_imageSkip.sprite;

                m_enumCollectBtnType = enumCollectBtnType.BtnType_Skip;


                //witch level jackpot
                if (bWitchLevel
                       && SlotsGame.instance.SplashCount[8] == 1)
                {
                    //需要切换自动隐藏的功能
                    m_bAutoHideFlag = true;

                    // A Witch win splash with SplashCount[8] equal to 1 always auto-hides,
                    // whatever was decided above. Its delay in _Show becomes (5.2 - 2) × 0.9 =
                    // 2.88 s.
                    m_fLife = 5.2f;

                }

            }

            if (nowSplashType == SplashType.Normal)
            {
                //
                m_fLife = 3.92f;
            }



            if (nowSplashType == SplashType.FreeSpin)
            {
                // The ThreePigs retrigger flag was already read above for isWaitOn, so it is
                // cleared here only after use, along with Alice's.
                m_fLife = 3.5f;
                //必须重置参数
                ThreePigsFunc.m_bRetrigerFreeSpinBeginFlag = false;

                AliceFunc.m_bRetrigerFreeSpinBeginFlag = false;

            }
            //free gamepopup 和 大奖 完全 是两个东西，仅仅是关闭界面之前有一些判断
            _Show(type);
        }

        /// <summary>
        /// 红帽关卡的帮助图标
        /// </summary>
        public void initRedHatStickyLogoInfo()
        {
            // Hides every sticky-logo child and then shows the child at index nStickyType, which
            // must be a valid child index.
            GameObject goStickyLogoTypes = this.transform.Find(
                "FreespinjiangliAni/FreeSpinInfoDir/StickyLogoTypes").gameObject;

            int nChildNum = goStickyLogoTypes.transform.childCount;
            for (int i = 0; i < nChildNum; ++i)
            {
                goStickyLogoTypes.transform.GetChild(i).gameObject.SetActive(false);
            }

            int stickyType = RedHatFunc.m_stickyBonusParam.nStickyType;

            goStickyLogoTypes.transform.GetChild(stickyType).gameObject.SetActive(true);

            //////////////////////////如果是bonus 开启的 免费次数 与粘黏次数有不一般的关系
            GameObject goBonusFreeSpinNum = this.transform.Find(
                        "FreespinjiangliAni/FreeSpinInfoDir/BonusFreeSpinNum").gameObject;

            TextMeshProUGUI textMesh = goBonusFreeSpinNum.GetComponent<TextMeshProUGUI>();
            // The text shows how many sticky keys there are, for example "3" for three keys.
            textMesh.text = RedHatFunc.m_stickyBonusParam.listStickyKeys.Count.ToString();
        }
    }

}
