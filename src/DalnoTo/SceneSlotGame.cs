/*
 * Runs the bottom control bar and pop-up splashes of a slot level scene, and passes the reel
 * engine's events on to the UI of each level. Awake wires up the bottom bar, finds or loads the
 * level's SlotsGame and instantiates its splash prefabs. Start then attaches the level UI
 * component that matches the level type and registers handlers on SlotsGame's events, so
 * OnSpinToStop, OnReelStop, OnSplashShow, OnSpinEnd and OnRefreshButtonStatus run as each spin
 * goes on. Update runs the auto, free and re-spin loop by calling SpinButton.instance.SpinFunction
 * whenever reels and win presentation are idle. The bet buttons step m_nTotalBet through the total
 * bet list, and ButtonEnable, OnRefreshButtonStatus and CheckMaxBetBtnStatus keep button
 * interactivity in step with SpinButton's status.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using System.Diagnostics;
using TMPro;

namespace DalnoTo
{
    /// <summary>
    /// Awake must run before Start: Start and every event handler read m_slotsGame and the bottom
    /// bar references that Awake assigns.
    /// </summary>
    public class SceneSlotGame : MonoBehaviour
    {
        /// <summary>
        /// Cleared in Awake and again when the re-spin trigger delay in OnSplashShow ends.
        /// </summary>
        public static bool m_bUIState;
        /// <summary>
        /// Animated win counter bound to textTotalWin. Start creates it, Update ticks it every
        /// frame and UpdateUI gives it new targets.
        /// </summary>
        public static SlotsNumber m_SlotsNumberWins;

        /// <summary>
        /// Reel engine for the level. Awake takes it from the scene's LevelData node or from the
        /// level prefab it loads. Nearly every method here reads its gameResult, level type, reels,
        /// deck or splash counters.
        /// </summary>
        [HideInInspector]
        public SlotsGame m_slotsGame;
        public TextMeshProUGUI m_textFreeSpinNumInfo;
        public TextMeshProUGUI m_textFreeSpinTotalBetInfo;
        public GameObject m_goBottomUILeftNormal;
        public GameObject m_goBottomUILeftFreeSpin;
        public GameObject m_goMaxBetUpgradeTip;
        public GameObject m_goAutoSpinNum;
        /// <summary>
        /// Remaining auto spins. The count buttons set it, Update decrements it before each auto
        /// spin, and ButtonEnable zeroes it when a stop returns the button to plain spin. When it
        /// reaches 0 outside free and re-spins, auto spin ends.
        /// </summary>
        public int m_nAutoSpinNum;
        public TextMeshProUGUI m_textAutoSpinNum;
        /// <summary>
        /// Filled by initGameBottomUIParam from children of the auto spin list. Each button calls
        /// OnButtonAutoSpinNum with its own fixed count.
        /// </summary>
        private Button m_btnAutoSpin5;
        private Button m_btnAutoSpin10;
        private Button m_btnAutoSpin25;
        private Button m_btnAutoSpin100;
        private Button m_btnAutoSpin500;
        public TextMeshProUGUI textTotalBet;
        /// <summary>
        /// textTotalWin shows the win amount through m_SlotsNumberWins. m_textTotalWin is the
        /// caption label that setTotalWinTipInfo swaps with m_textFreeSpinWinTipInfo.
        /// </summary>
        public TextMeshProUGUI textTotalWin;
        public TextMeshProUGUI m_textTotalWin;
        public TextMeshProUGUI m_textFreeSpinWinTipInfo;
        public Button btnBuy;
        public Button btnSetting;
        public Button btnLobby;
        public Button btnPayTable;
        public Button btnAddBet;
        public Button btnSubBet;
        public Button btnMaxBet;
        public Button btnSpin;
        [HideInInspector]
        public GameObject m_goFreeSpinBackground;
        [HideInInspector]
        public GameObject m_goNormalReelBackground;
        [HideInInspector]
        public FarmTestVideoLevelUI m_uiFarmTestVideoLevel;
        /// <summary>
        /// At the max bet, Lamp0 takes Lamp1's sprite as an override. Clearing the override brings
        /// back Lamp0's own sprite.
        /// </summary>
        public Image m_imageBtnMaxBetLamp0;
        public Image m_imageBtnMaxBetLamp1;
        /// <summary>
        /// Coins won by the current spin. OnSpinEnd credits them only outside free spins and then
        /// always resets them to 0.
        /// </summary>
        [HideInInspector]
        public double m_fCurSpinWinCoins;
        /// <summary>
        /// Current total bet, picked from OldLevelCommonFunc.getTotalBetList by the bet buttons and
        /// saved with SetCurTotalBet. It is also the divisor for the win-to-bet ratio in
        /// AllReelStopAudioHandle, and RedHat free spins may replace it with an average bet.
        /// </summary>
        [HideInInspector]
        public int m_nTotalBet;
        /// <summary>
        /// Start loads this from OldLevelCommonFunc.getTotalSpinNum, but Awake sends its start
        /// event first, so that event carries the value the field held before Start.
        /// </summary>
        [HideInInspector]
        public double m_fTotalSpinNum;
        [HideInInspector]
        public IrishLevelUI m_uiIrishLevel;
        [HideInInspector]
        public MardigrasLevelUI m_uiMardigrasLevel;
        [HideInInspector]
        public OceanLevelUI m_uiOceanLevel;
        [HideInInspector]
        public ArabLevelUI m_uiArabLevel;
        /// <summary>
        /// Splash panels created by initPopPanelGameObj. Which ones exist depends on the level
        /// type, so code that touches them has to allow for null, as hideAllPopPanelGameObj does.
        /// </summary>
        [HideInInspector]
        public UISplash m_uiSplashFreeSpinsBegin;
        [HideInInspector]
        public UISplash m_uiSplashFreeSpinsEnd;
        [HideInInspector]
        public UISplash m_uiSplashBonusGameBegin;
        [HideInInspector]
        public UISplash m_uiSplashBonusGameEnd;
        [HideInInspector]
        public UISplash m_uiSplashFreeSpinsAgain;
        [HideInInspector]
        public UISplash m_uiSplashFreeSpinsBonusBegin;
        [HideInInspector]
        public UISplash m_uiSplashBigWin;
        [HideInInspector]
        public UISplash m_uiSplashMegaWin;
        [HideInInspector]
        public UISplash m_uiSplashEpicWin;
        [HideInInspector]
        public UISplash m_uiSplash5ofKind;
        [HideInInspector]
        public UISplash m_uiSplash6ofKind;
        [HideInInspector]
        public GameObject m_goMardigrasFreeSpinPre;
        [HideInInspector]
        public GameObject m_goPixieFreeSpinWildSel;
        [HideInInspector]
        public GameObject m_goAliceFreeSpinPre;
        /// <summary>
        /// Duration handed to m_SlotsNumberWins.ChangeTo by UpdateUI. AllReelStopAudioHandle sets
        /// it to 0.8 of its wait before it calls UpdateUI, so a 2.5 s wait gives 2.0 s.
        /// </summary>
        [HideInInspector]
        public float m_fCurWinCoinTime;
        /// <summary>
        /// Read when the free spin splash shows. It picks the retrigger sound and is then cleared.
        /// On the Alice level it instead selects a 2.5 s delay and keeps the scatter highlight on.
        /// </summary>
        [HideInInspector]
        public bool m_bNeedPlayRetrigerSound;
        [HideInInspector]
        public WitchLevelUI m_uiWitchLevel;
        [HideInInspector]
        public TigerDragonLevelUI m_uiTigerDragonLevel;
        [HideInInspector]
        public TigerDragonTestVideoLevelUI m_uiTigerDragonTestVideoLevel;
        [HideInInspector]
        public LuckyVegasLevelUI m_uiLuckyVegasLevel;
        [HideInInspector]
        public RedHatLevelUI m_uiRedHatLevel;
        [HideInInspector]
        public ThreePigsLevelUI m_uiThreePigsLevel;
        [HideInInspector]
        public AliceLevelUI m_uiAliceLevel;
        [HideInInspector]
        public TroyLevelUI m_uiTroyLevel;
        /// <summary>
        /// Root of the bottom bar, kept so OnDestroy can find the spin button again and remove the
        /// SpinButton component added at startup.
        /// </summary>
        private Transform m_trBottom;
        /// <summary>
        /// Parents of the instantiated pay table, pop-up and big win objects. OnDestroy destroys
        /// every child of all three.
        /// </summary>
        public Transform m_trPayTableNodeParent;
        public Transform m_trPopPanelNodeParent;
        public Transform m_trBigWinNodeParent;

        // singleton 
        public static SceneSlotGame instance = null;

        /// <summary>
        /// Activates the bottom bar under SceneContainer/CanvasContainer, caches its labels and
        /// buttons by child name with FindDeepChild, and attaches the click handlers. Awake calls
        /// it before any other setup, so later code can rely on these fields being filled.
        /// </summary>
        private void initGameBottomUIParam()
        {
            string strContainerPath = "SceneContainer/CanvasContainer";
            GameObject goContainer = GameObject.Find(strContainerPath);
            goContainer.SetActive(true);
            m_trBottom = goContainer.transform.FindDeepChild("GameUIBottomVideo");
            m_trBottom.gameObject.SetActive(true);
            Transform trBottom = m_trBottom;
            m_textFreeSpinNumInfo = trBottom.FindDeepChild("ValueFreeSpinNum").GetComponent<TextMeshProUGUI>();
            m_textFreeSpinTotalBetInfo = trBottom.FindDeepChild("ValueTotalBetFreeSpin").GetComponent<TextMeshProUGUI>();
            m_goBottomUILeftNormal = trBottom.FindDeepChild("LeftNormal").gameObject;
            m_goBottomUILeftFreeSpin = trBottom.FindDeepChild("LeftFreeSpin").gameObject;
            m_goMaxBetUpgradeTip = trBottom.FindDeepChild("MaxbetUpgrade").gameObject;
            m_goAutoSpinNum = trBottom.FindDeepChild("goListAutoSpinNum").gameObject;
            // The auto spin count list starts hidden. OnButtonAutoSpinNum hides it again once a
            // count is picked.
            m_goAutoSpinNum.SetActive(false);
            m_textAutoSpinNum = trBottom.FindDeepChild("ValueAutoSpinNum").GetComponent<TextMeshProUGUI>();

            m_btnAutoSpin5 = m_goAutoSpinNum.transform.FindDeepChild("Button5").GetComponent<Button>();
            m_btnAutoSpin10 = m_goAutoSpinNum.transform.FindDeepChild("Button10").GetComponent<Button>();
            m_btnAutoSpin25 = m_goAutoSpinNum.transform.FindDeepChild("Button25").GetComponent<Button>();
            m_btnAutoSpin100 = m_goAutoSpinNum.transform.FindDeepChild("Button100").GetComponent<Button>();
            m_btnAutoSpin500 = m_goAutoSpinNum.transform.FindDeepChild("Button500").GetComponent<Button>();
            // Each lambda passes a fixed count, so pressing Button25 sets m_nAutoSpinNum to 25 and
            // starts auto spin.
            m_btnAutoSpin5.onClick.AddListener(() => { OnButtonAutoSpinNum(5); });
            m_btnAutoSpin10.onClick.AddListener(() => { OnButtonAutoSpinNum(10); });
            m_btnAutoSpin25.onClick.AddListener(() => { OnButtonAutoSpinNum(25); });
            m_btnAutoSpin100.onClick.AddListener(() => { OnButtonAutoSpinNum(100); });
            m_btnAutoSpin500.onClick.AddListener(() => { OnButtonAutoSpinNum(500); });

            textTotalBet = trBottom.FindDeepChild("ValueTotalBet").GetComponent<TextMeshProUGUI>();
            textTotalWin = trBottom.FindDeepChild("ValueTotalWin").GetComponent<TextMeshProUGUI>();
            m_textTotalWin = trBottom.FindDeepChild("TextMeshProTotalWin").GetComponent<TextMeshProUGUI>();
            m_textFreeSpinWinTipInfo = trBottom.FindDeepChild("TextMeshProFreeSpinWinTip").GetComponent<TextMeshProUGUI>();

            btnPayTable = trBottom.FindDeepChild("Buttonpaytable").GetComponent<Button>();
            btnAddBet = trBottom.FindDeepChild("ButtonBetAdd").GetComponent<Button>();
            btnSubBet = trBottom.FindDeepChild("ButtonBetSub").GetComponent<Button>();
            btnMaxBet = trBottom.FindDeepChild("ButtonMaxBET").GetComponent<Button>();
            btnSpin = trBottom.FindDeepChild("ButtonSpin").GetComponent<Button>();
            m_imageBtnMaxBetLamp0 = trBottom.FindDeepChild("Lamp0").GetComponent<Image>();
            m_imageBtnMaxBetLamp1 = trBottom.FindDeepChild("Lamp1").GetComponent<Image>();

            btnPayTable.onClick.AddListener(OnButtonPayTable);
            btnAddBet.onClick.AddListener(OnButtonAddBet);
            btnSubBet.onClick.AddListener(OnButtonSubBet);
            btnMaxBet.onClick.AddListener(OnButtonMaxBet);
            btnSpin.onClick.AddListener(OnButtonSpin);

            GameObject goSpinBtn = trBottom.FindDeepChild("ButtonSpin").gameObject;
            // The SpinButton component added here is destroyed again in OnDestroy.
            goSpinBtn.AddComponent<SpinButton>();
        }

        /// <summary>
        /// Sets up everything Start depends on, in this order: the singleton, the common function
        /// tables, the bottom bar, m_slotsGame, the pop-up panels, the symbol pools, the effect
        /// cache and the start event. m_slotsGame has to be set before the pop-up and effect setup,
        /// because both read its level type.
        /// </summary>
        void Awake()
        {
            UnityEngine.Debug.Log("-------SceneSlotGame -- Awake---------");
            // If another SceneSlotGame wakes later, it replaces this reference, so static callers
            // always see the most recently awakened one.
            instance = this;
            OldLevelCommonFunc.InitLuaDBHandlerFuncs();
            OldLevelCommonFunc.InitLuaParamInfo();
            OldLevelAudioManager.InitLuaAudioFuncs();
            initGameBottomUIParam();

            // If the level data already exists in the scene it is used as is. Otherwise the level
            // prefab is loaded from the asset bundle and parented under NewGameNode.
            GameObject canvasRoot = GameObject.Find("GameCanvas/GameNode/LevelInfo/SlotsDataInfo/LevelData");
            if (canvasRoot != null)
            {
                m_slotsGame = canvasRoot.GetComponentInChildren<SlotsGame>();       
            }
            else
            {
                // dynamic load level info from asset bundle
                string strPath = OldLevelCommonFunc.GetLevelPathByName(OldLevelCommonFunc.m_strThemeKey);
                // Asset keys follow the pattern "Assets/" + level path + asset name + ".prefab",
                // for both the LevelInfo prefab and RedHat's layout prefab.
                string levelinfoPath = strPath + "LevelInfo";
                GameObject levelInstance = null;
                string strAbsPath = "Assets/" + levelinfoPath + ".prefab";
                UnityEngine.Debug.Log(strAbsPath);
                GameObject goAsset = OldLevelCommonFunc.CallLuaLoadAssetFromAssetBundle(strAbsPath);
                if (goAsset != null)
                {
                    levelInstance = GameObject.Instantiate(goAsset);
                }

                GameObject parentGo = GameObject.Find("NewGameNode");
                levelInstance.transform.SetParent(parentGo.transform, false);
                levelInstance.name = "LevelInfo";

                // Every level except RedHat ships its SlotsGame inside the LevelInfo prefab.
                // RedHat loads a separate LevelData prefab under SlotsDataInfo and picks its
                // layout from the saved free spin count.
                if (OldLevelCommonFunc.m_strThemeKey != "RedHat")
                {
                    m_slotsGame = levelInstance.GetComponentInChildren<SlotsGame>();
                }
                else
                {
                    GameObject infoParentGo = levelInstance.transform.Find("SlotsDataInfo").gameObject;

                    string levelDataPath = string.Empty;
                    int nFreeSpinNum = OldLevelCommonFunc.getFreeSpinCount();
                    // A positive saved free spin count selects the 6x5 layout and raises
                    // RedHatFunc.m_bRecoverStickyFlag. A count of 0 selects the 3x5 layout.
                    if (nFreeSpinNum > 0)
                    {
                        levelDataPath = "LevelData_6x5";
                        RedHatFunc.m_bRecoverStickyFlag = true;
                    }
                    else
                    {
                        levelDataPath = "LevelData_3x5";
                    }                    
                    GameObject levelDataInstance = null;
                    string levelDataAbsPath = "Assets/" + strPath + levelDataPath + ".prefab";
                    GameObject levelDataGoAsset = OldLevelCommonFunc.CallLuaLoadAssetFromAssetBundle(levelDataAbsPath);
                    if (levelDataGoAsset != null)
                    {
                        levelDataInstance = GameObject.Instantiate(levelDataGoAsset);
                    }
                    levelDataInstance.transform.SetParent(infoParentGo.transform, false);
                    levelDataInstance.name = "LevelData";
                    m_slotsGame = levelDataInstance.GetComponent<SlotsGame>();
                }

                // When OldLevelCommonFunc.IS_IPHONE_X is set, every CanvasScaler under NewGameNode
                // gets a 2150x1125 reference resolution. This happens only on the asset bundle
                // path, not when the level was already in the scene.
                if (OldLevelCommonFunc.IS_IPHONE_X)
                {
                    CanvasScaler[] scalers = parentGo.GetComponentsInChildren<CanvasScaler>();
                    for (int i = 0, icnt = scalers.Length; i < icnt; ++i)
                    {
                        scalers[i].referenceResolution = new Vector2(2150, 1125);
                    }
                }
            }

            // The two test video levels get no pay table or splash panels, so their splash fields
            // stay null and the hide step is skipped too.
            if (m_slotsGame.m_enumLevelType != enumLEVELTYPE.enumLevelType_FarmTestVideo && 
                m_slotsGame.m_enumLevelType != enumLEVELTYPE.enumLevelType_TigerDragonTestVideo)
            {
                initPopPanelGameObj();
                hideAllPopPanelGameObj();
            }     
            
            // Seeds Unity's random generator from the current second, which gives one of 60 seeds,
            // 0 to 59.
            SymbolObjectPool.CreateStartupPools();
            UnityEngine.Random.InitState(DateTime.Now.Second);

            // init effect pool
            int levelType = (int)m_slotsGame.m_enumLevelType;
            EffectCache.createEffectCache(levelType);

            // Starts with the normal TOTAL WIN caption visible and the free spin caption hidden.
            setTotalWinTipInfo("TOTAL WIN");
            m_bUIState = false;
            
            int userLevel = OldLevelCommonFunc.GetUserLevel();
            // The same dictionary is reused below, so the returnRate event carries the start
            // event's four values plus returnRate.
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("level", userLevel.ToString());
            param.Add("totalSpinNum", m_fTotalSpinNum.ToString());
            int totalCoins = (int)OldLevelCommonFunc.getCoin();
            param.Add("totalCoins", totalCoins.ToString());
            int vipPoint = OldLevelCommonFunc.getVipPoint();
            param.Add("totalVipPoints", vipPoint.ToString());
            FBHandler.instance.FBEvent(OldLevelCommonFunc.m_strThemeKey + "_start", param);

            int levelTypechar = (int)m_slotsGame.m_enumLevelType;
            string returnRate = OldLevelCommonFunc.GetLevelReturnRate();
            // Runs only when a return rate string comes back. Release builds send it as an event
            // named returnRate_ plus the theme key; other builds log it along with the level spin
            // count and the player's max coins.
            if (returnRate != string.Empty)
            {
                string strLevelTag = OldLevelCommonFunc.m_strThemeKey;
                if (OldLevelCommonFunc.RELEASE_VERSION)
                {
                    param.Add("returnRate", returnRate);

                    FBHandler.instance.FBEvent("returnRate_" + strLevelTag, param);
                }
                else
                {
                    double fSpinNum = OldLevelCommonFunc.getLevelTotalSpinNum();
                    string strSpinNum = fSpinNum.ToString();
                    UnityEngine.Debug.Log("returnRate_" + strLevelTag + ":  " + returnRate + "   SpinNum: " + strSpinNum);

                    double fMaxCoins = OldLevelCommonFunc.getPlayerMaxCoins();
                    UnityEngine.Debug.Log("-------fMaxCoins: " + fMaxCoins.ToString());
                }
            }
        }

        /// <summary>
        /// Shows exactly one of the two caption labels: the free spin tip when bFreeSpinWinFlag is
        /// true, otherwise the normal total win caption. It writes strInfo to the visible label
        /// only when the text differs.
        /// </summary>
        public void setTotalWinTipInfo(string strInfo, bool bFreeSpinWinFlag=false)
        {
            if (bFreeSpinWinFlag)
            {
                m_textTotalWin.gameObject.SetActive(false);
                m_textFreeSpinWinTipInfo.gameObject.SetActive(true);
                if (m_textFreeSpinWinTipInfo.text != strInfo)
                {
                    m_textFreeSpinWinTipInfo.text = strInfo;
                }
            }
            else
            {
                m_textTotalWin.gameObject.SetActive(true);
                m_textFreeSpinWinTipInfo.gameObject.SetActive(false);
                if (m_textTotalWin.text != strInfo)
                {
                    m_textTotalWin.text = strInfo;
                }
            }
        }
        
        /// <summary>
        /// Instantiates the pop-up prefabs into three canvases. The pay table goes into
        /// PayTableCanvas. The big, mega, epic, five-of-a-kind and six-of-a-kind splashes come from
        /// the base bundle and go into BigWinCanvas. The level's own free spin and bonus splashes
        /// go into GamePopCanvas. Which level splashes are created depends on
        /// m_slotsGame.m_enumLevelType, so this must run after m_slotsGame is set.
        /// </summary>
        public void initPopPanelGameObj()
        {
            int levelType = (int)m_slotsGame.m_enumLevelType;

            // These three parents are kept so that OnDestroy can empty them when the scene
            // controller goes away.
            m_trPayTableNodeParent = GameObject.Find("PayTableCanvas").transform;
            string payTableInfo = "Assets/" + OldLevelCommonFunc.GetLevelPathByName(OldLevelCommonFunc.m_strThemeKey)+ "PayTable.prefab";
            GameObject goPayTableInfo = OldLevelCommonFunc.CallLuaLoadAssetFromAssetBundle(payTableInfo);
            if (goPayTableInfo != null)
            {
                GameObject goPayTable = GameObject.Instantiate(goPayTableInfo);
                goPayTable.transform.SetParent(GameObject.Find("PayTableCanvas").transform, false);
                goPayTable.name = "PayTable";
            }

            string strPath = OldLevelCommonFunc.GetLevelPathByName(OldLevelCommonFunc.m_strThemeKey);
            string freespinbegin = "Assets/" + strPath + "FreeSpinsBegin.prefab";
            string freespinend = "Assets/" + strPath + "FreeSpinsEnd.prefab";
            string jackpotbegin = "Assets/" + strPath + "BonusGameBegin.prefab";
            string jackpotend = "Assets/" + strPath + "BonusGameEnd.prefab";
            string freespinagain = "Assets/" + strPath + "FreeSpinsAgain.prefab";

            // These five paths are shared by every level and are loaded from the base bundle, not
            // from the level's own bundle.
            string bigwin = "InGame/BigWin.prefab";
            string megawin = "InGame/MegaWin.prefab";
            string epicwin = "InGame/EpicWin.prefab";
            string fiveofkind = "InGame/FiveOfKind.prefab";
            string sixofkind = "InGame/SixOfKind.prefab";            

            m_trPopPanelNodeParent = GameObject.Find("GamePopCanvas").transform;
            m_trBigWinNodeParent = GameObject.Find("BigWinCanvas").transform;
            GameObject goPopRoot = GameObject.Find("GamePopCanvas");

            GameObject goAssetBigWin = OldLevelCommonFunc.CallLuaLoadAssetFromBaseBundle(bigwin);
            GameObject uiBigWin = GameObject.Instantiate(goAssetBigWin);
            uiBigWin.transform.SetParent(m_trBigWinNodeParent, false);
            uiBigWin.name = "BigWin";
            m_uiSplashBigWin = uiBigWin.GetComponentInChildren<UISplash>();

            GameObject goAssetMegaWin = OldLevelCommonFunc.CallLuaLoadAssetFromBaseBundle(megawin);
            GameObject uiMegaWin = GameObject.Instantiate(goAssetMegaWin);
            uiMegaWin.transform.SetParent(m_trBigWinNodeParent, false);
            uiMegaWin.name = "MegaWin";
            m_uiSplashMegaWin = uiMegaWin.GetComponentInChildren<UISplash>();            

            GameObject goAssetEpicWin = OldLevelCommonFunc.CallLuaLoadAssetFromBaseBundle(epicwin);
            GameObject uiEpicWin = GameObject.Instantiate(goAssetEpicWin);
            uiEpicWin.transform.SetParent(m_trBigWinNodeParent, false);
            uiEpicWin.name = "EpicWin";
            m_uiSplashEpicWin = uiEpicWin.GetComponentInChildren<UISplash>();

            GameObject goAssetFiveOfKind = OldLevelCommonFunc.CallLuaLoadAssetFromBaseBundle(fiveofkind);
            GameObject ui5OfKind = GameObject.Instantiate(goAssetFiveOfKind);
            ui5OfKind.transform.SetParent(m_trBigWinNodeParent, false);
            ui5OfKind.name = "FiveOfKind";
            m_uiSplash5ofKind = ui5OfKind.GetComponentInChildren<UISplash>();

            GameObject goAssetSixOfKind = OldLevelCommonFunc.CallLuaLoadAssetFromBaseBundle(sixofkind);
            GameObject ui6OfKind = GameObject.Instantiate(goAssetSixOfKind);
            ui6OfKind.transform.SetParent(m_trBigWinNodeParent, false);
            ui6OfKind.name = "SixOfKind";
            m_uiSplash6ofKind = ui6OfKind.GetComponentInChildren<UISplash>();
            // Mardigras gets a pre-free-spin panel, which ShowMardigrasWheelPreUI toggles. It
            // starts hidden.
            if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Mardigras)
            {
                string strFreeSpinPreAbsPath = "Assets/" + strPath + "FreeSpinsPre.prefab";
                GameObject goFreeSpinPreAsset = OldLevelCommonFunc.CallLuaLoadAssetFromAssetBundle(strFreeSpinPreAbsPath);
                m_goMardigrasFreeSpinPre = GameObject.Instantiate(goFreeSpinPreAsset);
                m_goMardigrasFreeSpinPre.transform.SetParent(goPopRoot.transform, false);
                m_goMardigrasFreeSpinPre.name = "FreeSpinsPre";
                m_goMardigrasFreeSpinPre.SetActive(false);
            }            

            // Only RedHat gets the bonus free spin intro, which delayShowFreeSpinBegin shows while
            // RedHatFunc.m_bNeedShowBonusFreeSpinBegin is set.
            if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_RedHat)
            {                
                string freespinbonusbegin = "Assets/" + strPath + "FreeSpinsBonusBegin.prefab";
                GameObject goAssetFreeSpinsBonusBegin = OldLevelCommonFunc.CallLuaLoadAssetFromAssetBundle(freespinbonusbegin);
                GameObject uiFreeSpinsBonusBegin = GameObject.Instantiate(goAssetFreeSpinsBonusBegin);
                uiFreeSpinsBonusBegin.transform.SetParent(goPopRoot.transform, false);
                uiFreeSpinsBonusBegin.name = "FreeSpinsBonusBegin";
                m_uiSplashFreeSpinsBonusBegin = uiFreeSpinsBonusBegin.GetComponentInChildren<UISplash>();
            }


            // ThreePigs and Alice get a FreeSpinsAgain splash, which delayShowFreeSpinBegin shows
            // when their retrigger flag is set.
            if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_ThreePigs || m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Alice)
            {
                GameObject goAssetFreeSpin = OldLevelCommonFunc.CallLuaLoadAssetFromAssetBundle(freespinagain);
                GameObject uiFreeSpinAgain = GameObject.Instantiate(goAssetFreeSpin);
                uiFreeSpinAgain.transform.SetParent(goPopRoot.transform, false);
                uiFreeSpinAgain.name = "FreeSpinsAgain";
                m_uiSplashFreeSpinsAgain = uiFreeSpinAgain.GetComponentInChildren<UISplash>();
            }

            // These five levels take their bonus end splash from jackpotEnd.prefab. Neither Arab
            // nor Ocean is among them, and those two load BonusGameEnd in the switch below, so
            // m_uiSplashBonusGameEnd is assigned at most once.
            bool bShowJackpotEndFlag = m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Irish || m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Pharaoh
                || m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch || m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_LuckyVegas
                || m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_ThreePigs;
            if (bShowJackpotEndFlag)
            {
                string jackpotendEffect = "Assets/" + strPath + "jackpotEnd.prefab";
                GameObject goAssetjackpotEnd = OldLevelCommonFunc.CallLuaLoadAssetFromAssetBundle(jackpotendEffect);
                GameObject uijackpotEnd = GameObject.Instantiate(goAssetjackpotEnd);
                uijackpotEnd.transform.SetParent(goPopRoot.transform, false);
                uijackpotEnd.name = "JackpotEnd";
                m_uiSplashBonusGameEnd = uijackpotEnd.GetComponentInChildren<UISplash>();
            }            

            // Arab and Ocean get all four free spin and bonus splashes. The second group gets only
            // free spin begin and end; Pixie gets the wild selection panel in place of a begin
            // splash. All other levels get nothing here.
            switch (m_slotsGame.m_enumLevelType)
            {
                case enumLEVELTYPE.enumLevelType_Arab:
                case enumLEVELTYPE.enumLevelType_Ocean:
                    GameObject goAssetbegin = OldLevelCommonFunc.CallLuaLoadAssetFromAssetBundle(freespinbegin);
                    GameObject uibegin = GameObject.Instantiate(goAssetbegin);
                    uibegin.transform.SetParent(goPopRoot.transform, false);
                    uibegin.name = "FreeSpinsBegin";
                    m_uiSplashFreeSpinsBegin = uibegin.GetComponentInChildren<UISplash>();

                    GameObject goAssetend = OldLevelCommonFunc.CallLuaLoadAssetFromAssetBundle(freespinend);
                    GameObject uiend = GameObject.Instantiate(goAssetend);
                    uiend.transform.SetParent(goPopRoot.transform, false);
                    uiend.name = "FreeSpinsEnd";
                    m_uiSplashFreeSpinsEnd = uiend.GetComponentInChildren<UISplash>();

                    GameObject goAssetbegin1 = OldLevelCommonFunc.CallLuaLoadAssetFromAssetBundle(jackpotbegin);
                    GameObject uibegin1 = GameObject.Instantiate(goAssetbegin1);
                    uibegin1.transform.SetParent(goPopRoot.transform, false);
                    uibegin1.name = "BonusGameBegin";
                    m_uiSplashBonusGameBegin = uibegin1.GetComponentInChildren<UISplash>();

                    GameObject goAssetend1 = OldLevelCommonFunc.CallLuaLoadAssetFromAssetBundle(jackpotend);
                    GameObject uiend1 = GameObject.Instantiate(goAssetend1);
                    uiend1.transform.SetParent(goPopRoot.transform, false);
                    uiend1.name = "BonusGameEnd";
                    m_uiSplashBonusGameEnd = uiend1.GetComponentInChildren<UISplash>();

                    break;
                case enumLEVELTYPE.enumLevelType_GodOfWealth:
                case enumLEVELTYPE.enumLevelType_Farm:
                case enumLEVELTYPE.enumLevelType_Pharaoh:
                case enumLEVELTYPE.enumLevelType_Zeus:
                case enumLEVELTYPE.enumLevelType_LittleAnimals:
                case enumLEVELTYPE.enumLevelType_WildAfrica:
                case enumLEVELTYPE.enumLevelType_Pixie:
                case enumLEVELTYPE.enumLevelType_India:
                case enumLEVELTYPE.enumLevelType_3X3_Mardigras:
                case enumLEVELTYPE.enumLevelType_Witch:
                case enumLEVELTYPE.enumLevelType_TigerDragon:
                case enumLEVELTYPE.enumLevelType_LuckyVegas:
                case enumLEVELTYPE.enumLevelType_RedHat:
                case enumLEVELTYPE.enumLevelType_ThreePigs:
                case enumLEVELTYPE.enumLevelType_Alice:
                case enumLEVELTYPE.enumLevelType_Troy:
                    if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Pixie)
                    {
                        string strFreeSpinWildSelAbsPath = "Assets/" + strPath + "FreeSpinWildSel.prefab";
                        GameObject goFreeSpinWildSelAsset = OldLevelCommonFunc.CallLuaLoadAssetFromAssetBundle(strFreeSpinWildSelAbsPath);
                        m_goPixieFreeSpinWildSel = GameObject.Instantiate(goFreeSpinWildSelAsset);
                        m_goPixieFreeSpinWildSel.transform.SetParent(m_trPopPanelNodeParent, false);
                        m_goPixieFreeSpinWildSel.name = "FreeSpinWildSel";
                        m_goPixieFreeSpinWildSel.SetActive(false);
                    }
                    else
                    {
                        GameObject goAssetbegin2 = OldLevelCommonFunc.CallLuaLoadAssetFromAssetBundle(freespinbegin);
                        GameObject uibegin2 = GameObject.Instantiate(goAssetbegin2);
                        uibegin2.transform.SetParent(goPopRoot.transform, false);
                        uibegin2.name = "FreeSpinsBegin";
                        m_uiSplashFreeSpinsBegin = uibegin2.GetComponentInChildren<UISplash>();
                    }

                    GameObject goAssetend2 = OldLevelCommonFunc.CallLuaLoadAssetFromAssetBundle(freespinend);
                    GameObject uiend2 = GameObject.Instantiate(goAssetend2);

                    // Pixie's end splash goes under m_trPopPanelNodeParent and the others under
                    // goPopRoot. Both were looked up from GamePopCanvas.
                    if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Pixie)
                    {
                        uiend2.transform.SetParent(m_trPopPanelNodeParent, false);
                    }
                    else
                    {
                        uiend2.transform.SetParent(goPopRoot.transform, false);
                    }
                    
                    uiend2.name = "FreeSpinsEnd";
                    m_uiSplashFreeSpinsEnd = uiend2.GetComponentInChildren<UISplash>();
                   
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Deactivates every splash that initPopPanelGameObj created. Each null check skips the
        /// panels this level type did not load. The Mardigras and Pixie panels are not touched
        /// here, because they are deactivated when they are created.
        /// </summary>
        private void hideAllPopPanelGameObj()
        {
            if (m_uiSplashFreeSpinsBegin != null)
            {
                m_uiSplashFreeSpinsBegin.gameObject.SetActive(false);
            }
            if (m_uiSplashFreeSpinsEnd != null )
            {
                m_uiSplashFreeSpinsEnd.gameObject.SetActive(false);
            }
            if (m_uiSplashBonusGameBegin != null)
            {
                m_uiSplashBonusGameBegin.gameObject.SetActive(false);
            }
            if (m_uiSplashBonusGameEnd != null)
            {
                m_uiSplashBonusGameEnd.gameObject.SetActive(false);
            }
            if (m_uiSplashFreeSpinsAgain != null)
            {
                m_uiSplashFreeSpinsAgain.gameObject.SetActive(false);
            }
            if (m_uiSplashFreeSpinsBonusBegin != null)
            {
                m_uiSplashFreeSpinsBonusBegin.gameObject.SetActive(false);
            }
            if (m_uiSplashBigWin != null)
            {
                m_uiSplashBigWin.gameObject.SetActive(false);
            }
            if (m_uiSplashMegaWin != null)
            {
                m_uiSplashMegaWin.gameObject.SetActive(false);
            }
            if (m_uiSplashEpicWin != null)
            {
                m_uiSplashEpicWin.gameObject.SetActive(false);
            }
            if (m_uiSplash5ofKind != null)
            {
                m_uiSplash5ofKind.gameObject.SetActive(false);
            }
            if (m_uiSplash6ofKind != null)
            {
                m_uiSplash6ofKind.gameObject.SetActive(false);
            }               
        }

        /// <summary>
        /// Switches the bottom bar between normal and free spin mode. Entering sets SpinButton to
        /// its free spin state, shows remaining and total spins and the bet label, prepares
        /// level-specific free spin visuals, and locks spinning for a short delay. Leaving
        /// re-enables the buttons and restores the level visuals.
        /// </summary>
        public void ShowFreeSpinUI(bool bShowFlag)
        {
            m_goBottomUILeftNormal.SetActive(!bShowFlag);
            m_goBottomUILeftFreeSpin.SetActive(bShowFlag);

            bool bPharaohFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_Pharaoh;
            bool bArabFlag = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_Arab;

            if (bShowFlag)
            {
                // Setting NFreeSpin before calling ButtonEnable keeps ButtonEnable out of its auto
                // spin branch, so the buttons follow the free spin rules there.
                SpinButton.instance.m_enumSpinStatus = enumSpinButtonStatus.SpinButtonStatus_NFreeSpin;
                SpinButton.instance.SetButtonSprite(enumButtonType.ButtonType_FreeSpin);
                instance.ButtonEnable(true);
                if (m_textAutoSpinNum.gameObject.activeSelf)
                {
                    m_textAutoSpinNum.gameObject.SetActive(false);
                }

                int iTotalCount = m_slotsGame.gameResult.FreeSpinTotalCount;
                int iCurCount = m_slotsGame.gameResult.FreeSpinCount;
                // Shows spins left over the total: with FreeSpinTotalCount 10 and FreeSpinCount 3
                // the label reads 7/10.
                int iRemainCount = iTotalCount - iCurCount;
                string strInfo = iRemainCount.ToString() + "/" + iTotalCount.ToString();
                m_textFreeSpinNumInfo.text = strInfo;

                bool bRedHatFlag = m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_RedHat;            
                // For RedHat after a full collect, the stored bet becomes the average bet over all
                // spins, truncated to an int: 4500 total over 3 spins gives 1500. The label then
                // reads AVERAGE instead of a number.
                if (bRedHatFlag && m_slotsGame.gameResult.HasFreeSpin() && RedHatFunc.m_RedHatData.bFullCollectSymbolFlag)
                {
                    double fAverageBet = RedHatFunc.m_RedHatData.fAllSpinTotalBets / RedHatFunc.m_RedHatData.nAllSpinNum;
                    m_nTotalBet = (int)fAverageBet;
                }
                if (bRedHatFlag && RedHatFunc.m_RedHatData.bFullCollectSymbolFlag)
                {
                    m_textFreeSpinTotalBetInfo.text = "AVERAGE";
                }
                else
                {
                    m_textFreeSpinTotalBetInfo.text = m_nTotalBet.ToString("N0");
                }

                if (m_uiAliceLevel != null && AliceFunc.m_AliceData.nFreeSpinType == 0)
                {
                    m_uiAliceLevel.m_goFreeSpinWinX3Logo.SetActive(true);
                }

                if (bArabFlag && instance.m_uiArabLevel != null)
                {
                    instance.m_uiArabLevel.m_goFreeSpinMask.SetActive(true);
                }

                if (m_uiThreePigsLevel != null)
                {
                    int nFreeSpinType = ThreePigsFunc.m_ThreePigsData.nFreeSpinType;
                    ThreePigsFunc.initFreeSpinPigTags(nFreeSpinType);
                    m_uiThreePigsLevel.m_goCollectInfo.SetActive(false);
                }

                // Spinning stays locked for 1.2 s, or 2.9 s on Troy, which also calls
                // StickyReel0NvshenWild. Then delaySetAutoSpinEnable reopens it so Update can
                // start the first free spin.
                float fDelayTime = 1.2f;
                if (m_uiTroyLevel != null)
                {
                    fDelayTime = 2.9f;
                    m_uiTroyLevel.StickyReel0NvshenWild();
                }
                instance.btnSpin.interactable = false;             
                SpinButton.instance.m_bEnableSpinFlag = false;
                delaySetAutoSpinEnable(fDelayTime);
            }
            else
            {
                ButtonEnable(true);
                if (m_uiAliceLevel != null)
                {
                    m_uiAliceLevel.m_goFreeSpinWinX3Logo.SetActive(false);
                }

                if (m_uiThreePigsLevel != null)
                {
                    m_uiThreePigsLevel.ShowCollectInfo();
                }
            }
        }

        /// <summary>
        /// Runs after Awake, so m_slotsGame is already set. Sets up reel positions and the bet,
        /// attaches the level UI component that matches the level type from LevelInfo/LevelBG,
        /// registers the event handlers, creates the win counter, restores the free spin background
        /// when free spins are active, and draws the bet and win labels.
        /// </summary>
        void Start()
        {
            UnityEngine.Debug.Log("-------SceneSlotGame -- Start---------");
            
            GameObject goPopCanvas = GameObject.Find("GamePopCanvas");
                      
            // Loaded here, after Awake's start event has already read this field.
            m_fTotalSpinNum = OldLevelCommonFunc.getTotalSpinNum();
                       
            m_slotsGame.initPositionParam();

            m_slotsGame.initReelBGPosition();
            m_slotsGame.initReelSiblingIndex();          

            m_slotsGame.TotalBetSet();
            //set true first to avoid won lines message when enter the game can't show the queen's stock jackpot
            m_slotsGame.InResult = true;
            // SplashActive starts at 0. OnSplashHide and SlotSplashHide add one for each splash
            // handled, and Update resets it to -1 before each automatic spin.
            m_slotsGame.SplashActive = 0;

            Transform levelInfoTr = GameObject.Find("LevelInfo").transform;
            GameObject levelbgSlotsNode = levelInfoTr.Find("LevelBG").gameObject;
            // Each level type fills only its own level UI field and the others stay null. Update,
            // the bet buttons and the splash handlers test these fields for null to choose
            // level-specific behaviour.
            if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_FarmTestVideo)
            {
                m_uiFarmTestVideoLevel = levelbgSlotsNode.GetComponent<FarmTestVideoLevelUI>();
                m_uiFarmTestVideoLevel.InitFarmTestVideo();
            }

            if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragonTestVideo)
            {
                m_uiTigerDragonTestVideoLevel = levelbgSlotsNode.GetComponent<TigerDragonTestVideoLevelUI>();
                m_uiTigerDragonTestVideoLevel.InitTigerDragonTestVideo();
            }

            if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Irish)
            {
                m_uiIrishLevel = levelbgSlotsNode.GetComponent<IrishLevelUI>();
                m_uiIrishLevel.InitIrishJackpotParam();
                m_uiIrishLevel.InitIrishJackPotMask();
            }

            bool bMardigrasFlag = m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Mardigras;
            if (bMardigrasFlag)
            {
                m_uiMardigrasLevel = levelbgSlotsNode.GetComponent<MardigrasLevelUI>();
                m_uiMardigrasLevel.InitMardigrasCoinWheelByTotalBet();
            }

            if(m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Ocean)
            {
                m_uiOceanLevel = levelbgSlotsNode.GetComponent<OceanLevelUI>();
                m_uiOceanLevel.InitOceanBonusGameParam();
            }

            if(m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Arab)
            {
                m_uiArabLevel = levelbgSlotsNode.GetComponent<ArabLevelUI>();
                m_uiArabLevel.InitArabJackPotParam();
            }

            if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch)
            {
                m_uiWitchLevel = levelbgSlotsNode.GetComponent<WitchLevelUI>();
                m_uiWitchLevel.InitWitchLevelParam();
                m_uiWitchLevel.InitGrandJackPotMask();
            }

            if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragon)
            {
                m_uiTigerDragonLevel = levelbgSlotsNode.GetComponent<TigerDragonLevelUI>();
            }

            if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_LuckyVegas)
            {
                m_uiLuckyVegasLevel = levelbgSlotsNode.GetComponent<LuckyVegasLevelUI>();
                m_uiLuckyVegasLevel.InitLuckyVegasJackpotParam();
            }

            if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_RedHat)
            {
                m_uiRedHatLevel = levelbgSlotsNode.GetComponent<RedHatLevelUI>();
                m_uiRedHatLevel.setSlotsGame(m_slotsGame);
                m_uiRedHatLevel.initLevelParam();
                m_uiRedHatLevel.InitCollectCoinEnableMask();
            }

            if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_ThreePigs)
            {
                m_uiThreePigsLevel = levelbgSlotsNode.GetComponent<ThreePigsLevelUI>();
                m_uiThreePigsLevel.initLevelParam();
            }

            if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Alice)
            {
                m_uiAliceLevel = levelbgSlotsNode.GetComponent<AliceLevelUI>();
                m_uiAliceLevel.initLevelParam();
            }

            if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Troy)
            {
                m_uiTroyLevel = levelbgSlotsNode.GetComponent<TroyLevelUI>();
                m_uiTroyLevel.initLevelParam();
            }            

            initCallBackListener();
     
            // The counter uses N0 formatting, is bound to textTotalWin, and gets a zero target
            // before the first UpdateUI.
            m_SlotsNumberWins = new SlotsNumber("N0", 0, 10e10, 0, 2);
            m_SlotsNumberWins.AddUIText(textTotalWin);
            m_SlotsNumberWins.SetTimeEndFlag(true);
            m_SlotsNumberWins.ChangeTo(0, 0);
          
            string strRootNodePath = "NewGameNode";
            string strFreeSpinBgPath = strRootNodePath + "/LevelInfo/LevelBG/Freebg";
            string strNormalReelBgPath = strRootNodePath + "/LevelInfo/LevelBG/ReelBG";
            m_goFreeSpinBackground = GameObject.Find(strFreeSpinBgPath);
            // Only the Witch level hides its normal reel background when the free spin background
            // is shown.
            if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch)
            {
                m_goNormalReelBackground = GameObject.Find(strNormalReelBgPath);
            }
            // If the level opens with free spins active, the free spin background is switched on
            // here when it was found and is not already active.
            if (m_slotsGame.gameResult.InFreeSpin() && m_goFreeSpinBackground != null && !m_goFreeSpinBackground.activeSelf)
            {
                m_goFreeSpinBackground.SetActive(true);
                if (m_goNormalReelBackground != null)
                {
                    m_goNormalReelBackground.SetActive(false);
                }
            }

            UpdateUI();
        }

        /// <summary>
        /// Adds this object's handlers to SlotsGame's five events and to m_ButtonStatusCallback,
        /// creating any event that is null first. With bForcedNew every event is replaced by a new
        /// empty one, which drops handlers added earlier. Without it, a second call adds the same
        /// handlers again, and each would then run once per registration.
        /// </summary>
        public void initCallBackListener(bool bForcedNew=false)
        {
            if (m_slotsGame.m_SpinSwitchStopCallback == null || bForcedNew)
            {
                m_slotsGame.m_SpinSwitchStopCallback = new UnityEvent();
            }
            m_slotsGame.m_SpinSwitchStopCallback.AddListener(OnSpinToStop);

            if (m_slotsGame.SplashEndCallback == null || bForcedNew)
            {
                m_slotsGame.SplashEndCallback = new UnityEvent();
            }
            m_slotsGame.SplashEndCallback.AddListener(OnSplashEnd);

            if (m_slotsGame.SpinEndCallback == null || bForcedNew)
            {
                m_slotsGame.SpinEndCallback = new UnityEvent();
            }
            m_slotsGame.SpinEndCallback.AddListener(OnSpinEnd);

            if (m_slotsGame.ReelStopCallback == null || bForcedNew)
            {
                m_slotsGame.ReelStopCallback = new IntEvent();
            }                  
            m_slotsGame.ReelStopCallback.AddListener(OnReelStop);

            if (m_slotsGame.SplashShowCallback == null || bForcedNew)
            {
                m_slotsGame.SplashShowCallback = new IntEvent();
            }
            m_slotsGame.SplashShowCallback.AddListener(OnSplashShow);

            if (m_ButtonStatusCallback == null || bForcedNew)
            {
                m_ButtonStatusCallback = new IntEvent();
            }
            m_ButtonStatusCallback.AddListener(OnRefreshButtonStatus);

        }

        /// <summary>
        /// Invoked with 0 by OnSplashShow to lock the buttons while a splash plays.
        /// OnRefreshButtonStatus treats 0 as disable and any other value as enable.
        /// </summary>
        [HideInInspector]
        public IntEvent m_ButtonStatusCallback;

        [HideInInspector]
        public bool m_bPlayReelStopAudio = true; // for mardigras, should not play reel stop sound when the reel sound is hiden
        /// <summary>
        /// LeanTween id of the delayed TOTAL WIN caption call that AllReelStopAudioHandle schedules
        /// when reel stop audio plays; -1 until the first one.
        /// </summary>
        [HideInInspector]
        public int m_ltidShowWinTipInfo = -1;

        /// <summary>
        /// Every frame this ticks the win counter and any level jackpot counters. When SpinButton
        /// allows it, it then starts the next spin automatically during auto spin, free spins or
        /// re-spins. A spin starts only when SlotsGame is spinnable and no win line, splash or coin
        /// animation is running.
        /// </summary>
        void Update()
        {
            // In the two test video levels, any mouse press starts a 5-spin auto run, and spinning
            // reopens after 0.2 s.
            if (Input.GetMouseButtonDown(0))
            {
                enumLEVELTYPE curLevelType = m_slotsGame.m_enumLevelType;
                if (curLevelType == enumLEVELTYPE.enumLevelType_FarmTestVideo || curLevelType == enumLEVELTYPE.enumLevelType_TigerDragonTestVideo)
                {
                    m_nAutoSpinNum = 5;
                    SpinButton.instance.m_enumSpinStatus = enumSpinButtonStatus.SpinButtonStatus_AutoSpin;
                    SpinButton.instance.m_bEnableSpinFlag = false;
                    delaySetAutoSpinEnable(0.2f);
                }
            }
         
            m_SlotsNumberWins.Update();

            if (m_uiFarmTestVideoLevel != null)
            {
                m_uiFarmTestVideoLevel.updateSlotsNumber();
            }

            if (m_uiIrishLevel != null)
            {
                m_uiIrishLevel.updateSlotsNumber();
            }

            if (m_uiOceanLevel != null)
            {
                m_uiOceanLevel.updateSlotsNumber();
            }

            if(m_uiArabLevel != null)
            {
                m_uiArabLevel.updateSlotsNumber();
            }

            if (m_uiWitchLevel != null)
            {
                m_uiWitchLevel.updateSlotsNumber();
            }

            if (m_uiLuckyVegasLevel != null)
            {
                m_uiLuckyVegasLevel.updateSlotsNumber();
            }

            if (m_uiThreePigsLevel != null)
            {
                m_uiThreePigsLevel.updateSlotsNumber();
            }

            // delaySetAutoSpinEnable reopens this gate after a delay, and other handlers close it
            // to hold automatic spins. Everything below waits for it.
            if (!SpinButton.instance.m_bEnableSpinFlag)
            {
                return;
            }
            
            bool bAutoSpinFlag = false;
            if (SpinButton.instance.m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_AutoSpin)
            {
                bAutoSpinFlag = true;
            }

            bool bHasFreeSpinFlag = m_slotsGame.gameResult.HasFreeSpin();
            bool bHasReSPinFlag = m_slotsGame.gameResult.HasReSpin();
            bool bReelPlayEndFlag = false;
            // The reels count as finished when SplashActive has reached 11 or when
            // m_bPlayReelStopAudio is set.
            if (SlotsGame.instance.SplashActive >= 11)
            {
                bReelPlayEndFlag = true;
            }
            if (m_bPlayReelStopAudio)
            {
                bReelPlayEndFlag = true;
            }
            if (bAutoSpinFlag || bHasFreeSpinFlag || bHasReSPinFlag)
            {
                // All win presentation must be over before the next automatic spin. The splash
                // state is reset just before spinning, so the next result starts from SplashActive
                // -1.
                if (m_slotsGame.Spinable() && !m_slotsGame.m_bInSplashShowAllWinLines && 
                    !m_slotsGame.m_bCoinAniTimeFlag && !m_slotsGame.m_bShowWinLines && bReelPlayEndFlag)
                {
                    // reset splash status when spin is enabled. 
                    SlotsGame.instance.InSplashShow = false;
                    SlotsGame.instance.SplashActive = -1;
                    m_slotsGame.m_bInSplashShowAllWinLines = false; // for mardigras, play spin effect done
                    if (bAutoSpinFlag)
                    {
                        // The counter is checked before it is decremented, so choosing 5 gives
                        // exactly 5 spins. Each spin takes it from 5 down to 0, and the next pass
                        // at 0 ends auto spin. Free spins and re-spins continue even when the
                        // counter is 0.
                        if (m_nAutoSpinNum <= 0 && !bHasFreeSpinFlag && !bHasReSPinFlag)
                        {
                            SpinButton.instance.m_enumSpinStatus = enumSpinButtonStatus.SpinButtonStatus_SpinEnable;
                            m_textAutoSpinNum.gameObject.SetActive(false);
                            ButtonEnable(true);
                            return;
                        }
                        m_nAutoSpinNum--;
                        m_textAutoSpinNum.text = m_nAutoSpinNum.ToString();
                    }
                    SpinButton.instance.SpinFunction();
                }
            }
        }

        /// <summary>
        /// Quits the application only for value 0. Any other value does nothing.
        /// </summary>
        public void MessageQuitResult(int value)
        {
            if (value == 0) Application.Quit();
        }

        /// <summary>
        /// Starts auto spin with num spins. It shows the counter, hides the count list, switches
        /// SpinButton to the auto state and sprite, locks the bet buttons, and holds both the spin
        /// gate and the spin button for 1.5 s before Update may start spinning.
        /// </summary>
        public void OnButtonAutoSpinNum(int num)
        {
            OldLevelAudioManager.PlayAutoSpinBtnSound();
            UnityEngine.Debug.Log("----OnButtonAutoSpinNum: " + num.ToString());
            m_nAutoSpinNum = num;
            if (!m_textAutoSpinNum.IsActive())
            {
                m_textAutoSpinNum.gameObject.SetActive(true);
            }
            
            m_textAutoSpinNum.text = m_nAutoSpinNum.ToString();
            m_goAutoSpinNum.SetActive(false);
            SpinButton.instance.m_bSelAutoSpinNumFlag = false;
            SpinButton.instance.m_enumSpinStatus = enumSpinButtonStatus.SpinButtonStatus_AutoSpin;
            SpinButton.instance.SetButtonSprite(enumButtonType.ButtonType_Auto);
            // The status is already AutoSpin here, so ButtonEnable(false) takes its auto branch.
            // That branch disables the bet and lobby buttons but leaves the spin button
            // interactable, so the next lines lock it until the delay ends.
            ButtonEnable(false);

            SpinButton.instance.m_bEnableSpinFlag = false;
            instance.btnSpin.interactable = false;
            delaySetAutoSpinEnable(1.5f);
        }

        /// <summary>
        /// LeanTween ids kept in this list are cancelled in OnDestroy if they are still running,
        /// and the list is then cleared.
        /// </summary>
        public List<int> m_listLeantweenIDs = new List<int>();
        /// <summary>
        /// Ends the spin in both data handlers, removes the SpinButton component, destroys
        /// everything under the pay table, pop-up and big win canvases, and cancels the tracked
        /// tweens. Unity defers Destroy until the end of the frame, so childCount stays the same
        /// while each loop walks the children by index.
        /// </summary>
        private void OnDestroy()
        {
            OldLevelCommonFunc.DBHandlerEndSpin();
            OldLevelCommonFunc.LevelDataHandlerEndSpin();

            GameObject goSpinBtn = m_trBottom.FindDeepChild("ButtonSpin").gameObject;
            Destroy(goSpinBtn.GetComponent<SpinButton>());
            
            int nChildCount = m_trPopPanelNodeParent.childCount;
            for (int idx = 0; idx < nChildCount; ++idx)
            {
                GameObject goChildNode = m_trPopPanelNodeParent.GetChild(idx).gameObject;
                Destroy(goChildNode);
            }

            nChildCount = m_trBigWinNodeParent.childCount;
            for (int idx = 0; idx < nChildCount; ++idx)
            {
                GameObject goChildNode = m_trBigWinNodeParent.GetChild(idx).gameObject;
                Destroy(goChildNode);
            }

            nChildCount = m_trPayTableNodeParent.childCount;
            for (int idx = 0; idx < nChildCount; ++idx)
            {
                GameObject goChildNode = m_trPayTableNodeParent.GetChild(idx).gameObject;
                Destroy(goChildNode);
            }

            for (int idx = 0, icnt = m_listLeantweenIDs.Count; idx < icnt; ++idx)
            {
                int tweenid = m_listLeantweenIDs[idx];
                if (LeanTween.isTweening(tweenid))
                {
                    LeanTween.cancel(tweenid);
                }
            }
            m_listLeantweenIDs.Clear();
        }

        /// <summary>
        /// When set, the next OnSpinToStop clears it and returns without changing the button.
        /// OnSpinEnd also clears it.
        /// </summary>
        public bool m_bPlayerCancelAutoFlag = false;
        /// <summary>
        /// Runs the wait as a coroutine on this object, so destroying this object or deactivating
        /// its GameObject stops a pending re-enable.
        /// </summary>
        private void delaySetAutoSpinEnable(float ftime)
        {
            StartCoroutine(delaySetAutoSpinEnableFun(ftime));
        }

        /// <summary>
        /// After ftime seconds it reopens the spin gate that Update checks, then makes the spin
        /// button interactable and selected.
        /// </summary>
        IEnumerator delaySetAutoSpinEnableFun(float ftime)
        {
            yield return YieldCache.Wait(ftime);
            SpinButton.instance.m_bEnableSpinFlag = true;
            instance.btnSpin.interactable = true;
            instance.btnSpin.Select();
        }

        /// <summary>
        /// Plays the button sound and opens the pay table through UIPayTable.Show.
        /// </summary>
        public void OnButtonPayTable()
        {
            OldLevelAudioManager.PlayBtnSound();
            UIPayTable.Show();
        }

        /// <summary>
        /// Steps the bet down to the nearest lower entry in the total bet list. With the ascending
        /// list 100, 200, 500: from 500 it picks 200. From 100 nothing is lower, so it wraps to the
        /// last entry, 500, disables the max bet button and lights its lamp. The new bet is then
        /// saved and pushed to the level UIs whose values depend on the bet.
        /// </summary>
        public void OnButtonSubBet()
        {       
            List<int> totalBetList = OldLevelCommonFunc.getTotalBetList();
            int cnt = totalBetList.Count;
            int curTotalBet = m_nTotalBet;

            bool bHasSub = false;
            // Searching from the end means the first entry below the current bet is the largest
            // lower one when the list is ascending.
            for (int i = cnt - 1; i >= 0; --i)
            {
                if (totalBetList[i] < curTotalBet)
                {
                    m_nTotalBet= totalBetList[i];
                    bHasSub = true;
                    break;
                }
            }

            // On a normal step down, the max bet button is re-enabled and its lamp override
            // cleared only if it was disabled.
            if (!bHasSub)
            {
                m_nTotalBet = totalBetList[cnt - 1];
                btnMaxBet.interactable = false;
                m_imageBtnMaxBetLamp0.overrideSprite = m_imageBtnMaxBetLamp1.sprite;
            }
            else
            {
                if (!btnMaxBet.interactable)
                {
                    btnMaxBet.interactable = true;
                    m_imageBtnMaxBetLamp0.overrideSprite = null;
                }
            }

            // PlayDescBetSound gets true only for the wrap to the top bet.
            OldLevelAudioManager.PlayDescBetSound(!bHasSub);
            OldLevelCommonFunc.SetCurTotalBet(m_nTotalBet);

            // Each block refreshes one level's bet-dependent values. Start sets only the field for
            // the current level type.
            if (m_uiIrishLevel != null)
            {
                m_uiIrishLevel.modifyIrishGemValueByTotalBet(false);
                m_uiIrishLevel.InitIrishJackPotMask();
            }

            if (m_uiOceanLevel != null)
            {
                m_uiOceanLevel.modifyOceanBonusGameValueByTotalBet(false);
            }

            if (m_uiMardigrasLevel != null)
            {
                m_uiMardigrasLevel.InitMardigrasCoinWheelByTotalBet();
            }

            if (m_uiWitchLevel != null)
            {
                m_uiWitchLevel.modifyJackPotValueByTotalBet(false);
                m_uiWitchLevel.InitGrandJackPotMask();
            }

            if (m_uiLuckyVegasLevel != null)
            {
                m_uiLuckyVegasLevel.modifyLuckyVegasValueByTotalBet(false);
            }

            if (m_uiRedHatLevel != null)
            {
                m_uiRedHatLevel.InitCollectCoinEnableMask();
            }

            UpdateUI();
        }

        /// <summary>
        /// Steps the bet up to the first list entry above the current one, and wraps to the first
        /// entry past the top. With 100, 200, 500: from 200 it picks 500, the last index, which
        /// sets bSetMaxBetFlag and disables max bet. From 500 it wraps to 100 and re-enables max
        /// bet.
        /// </summary>
        public void OnButtonAddBet()
        {
            List<int> totalBetList = OldLevelCommonFunc.getTotalBetList();
            int cnt = totalBetList.Count;
            int curTotalBet = m_nTotalBet;

            bool bHasAdd = false;
            int curTotalBetIndex = 0;
            bool bSetMaxBetFlag = false;
            // Scanning from the front means the first entry above the current bet is the smallest
            // higher one when the list is ascending.
            for (int i = 0; i < cnt; ++i)
            {
                if (totalBetList[i] > curTotalBet)
                {
                    curTotalBetIndex = i;
                    if (i == cnt - 1)
                    {
                        bSetMaxBetFlag = true;
                    }
                     m_nTotalBet = totalBetList[i];
                    bHasAdd = true;
                    break;
                }
            }

            if (!bHasAdd)
            {
                m_nTotalBet = totalBetList[0];
                curTotalBetIndex = 0;               
            }

            // cnt == 1 covers a single-entry list, where the wrap to index 0 never sets
            // bSetMaxBetFlag but the only bet is also the maximum.
            if (bSetMaxBetFlag || cnt == 1)
            {
                btnMaxBet.interactable = false;
                m_imageBtnMaxBetLamp0.overrideSprite = m_imageBtnMaxBetLamp1.sprite;
            }
            else
            {
                if (!btnMaxBet.interactable)
                {
                    btnMaxBet.interactable = true;
                    m_imageBtnMaxBetLamp0.overrideSprite = null;
                }
            }

            OldLevelAudioManager.PlayAscBetSound(bSetMaxBetFlag);
            OldLevelCommonFunc.SetCurTotalBet(m_nTotalBet);
            
            if (m_uiOceanLevel != null)
            {
                m_uiOceanLevel.modifyOceanBonusGameValueByTotalBet(false);
            }

            if (m_uiMardigrasLevel != null)
            {
                m_uiMardigrasLevel.InitMardigrasCoinWheelByTotalBet();
            }

            if (m_uiWitchLevel != null)
            {
                m_uiWitchLevel.modifyJackPotValueByTotalBet(false);
                m_uiWitchLevel.InitGrandJackPotMask();
            }

            if (m_uiIrishLevel != null)
            {
                m_uiIrishLevel.modifyIrishGemValueByTotalBet(false);
                m_uiIrishLevel.InitIrishJackPotMask();
            }

            if (m_uiLuckyVegasLevel != null)
            {
                m_uiLuckyVegasLevel.modifyLuckyVegasValueByTotalBet(false);
            }

            if (m_uiRedHatLevel != null)
            {
                m_uiRedHatLevel.InitCollectCoinEnableMask();
            }

            UpdateUI();
        }

        /// <summary>
        /// Jumps straight to the last entry of the total bet list, saves it and refreshes the level
        /// UIs the same way the step buttons do. It then disables the max bet button and lights its
        /// lamp after UpdateUI.
        /// </summary>
        public void OnButtonMaxBet()
        {
            List<int> totalBetList = OldLevelCommonFunc.getTotalBetList();
            
            int cnt = totalBetList.Count;
            int maxBet = totalBetList[cnt - 1];
            m_nTotalBet = maxBet;

            OldLevelAudioManager.PlayAscBetSound(true);
            OldLevelCommonFunc.SetCurTotalBet(m_nTotalBet);

            if (m_uiIrishLevel != null)
            {
                m_uiIrishLevel.modifyIrishGemValueByTotalBet(false);
                m_uiIrishLevel.InitIrishJackPotMask();
            }

            if (m_uiOceanLevel != null)
            {
                m_uiOceanLevel.modifyOceanBonusGameValueByTotalBet(false);
            }

            if (m_uiMardigrasLevel != null)
            {
                m_uiMardigrasLevel.InitMardigrasCoinWheelByTotalBet();
            }

            if (m_uiWitchLevel != null)
            {
                m_uiWitchLevel.modifyJackPotValueByTotalBet(false);
                m_uiWitchLevel.InitGrandJackPotMask();
            }

            if (m_uiLuckyVegasLevel != null)
            {
                m_uiLuckyVegasLevel.modifyLuckyVegasValueByTotalBet(false);
            }

            if (m_uiRedHatLevel != null)
            {
                m_uiRedHatLevel.InitCollectCoinEnableMask();
            }

            UpdateUI();

            btnMaxBet.interactable = false;
            m_imageBtnMaxBetLamp0.overrideSprite = m_imageBtnMaxBetLamp1.sprite;
        }

        public void OnButtonDouble()
        {
        }

        public void OnButtonSpin()
        {

        }

        public void AutoSpinToggled(bool value)
        {
        }

        /// <summary>
        /// Writes the bet with thousands separators and updates the win display. A win above 0.001
        /// animates the counter towards GameWin over m_fCurWinCoinTime. Otherwise the label is set
        /// straight to 0 and the counter is ended at 0; double.ToString with an empty format uses
        /// the general format, so it prints 0.
        /// </summary>
        public void UpdateUI()
        {
            textTotalBet.text = m_nTotalBet.ToString("N0");
            
            if (m_slotsGame.gameResult.GameWin > 1f / 1000)
            {
                m_SlotsNumberWins.ChangeTo(m_slotsGame.gameResult.GameWin, m_fCurWinCoinTime);
            }
            else
            {
                double totalWin = 0;
                string strWin = totalWin.ToString(string.Empty);
                textTotalWin.text = strWin;
                m_SlotsNumberWins.End(0);
            }
        }

        /// <summary>
        /// Handler for m_ButtonStatusCallback. Nonzero enables, 0 disables, and a started bonus
        /// forces disable. The spin and lobby buttons take that result, and the pay table and bet
        /// buttons are also forced off during free or auto spin. CheckMaxBetBtnStatus runs last, so
        /// at max bet its button ends up disabled even if enabled here.
        /// </summary>
        public void OnRefreshButtonStatus(int value)
        {
            bool bEnable = value == 0 ? false : true;

            if (m_slotsGame.gameResult.m_bBonusStartFlag == true)
            {
                bEnable = false;
            }

            btnSpin.interactable = bEnable;
            OldLevelCommonFunc.SetBtnLobbyStatus(bEnable);

            bool bHasFreeSpinFlag = m_slotsGame.gameResult.HasFreeSpin();
            bool bAutoSpinFlag = (SpinButton.instance.m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_AutoSpin) ? true : false;
            if (bHasFreeSpinFlag || bAutoSpinFlag)
            {
                bEnable = false;
            }

            btnPayTable.interactable = bEnable;
            btnAddBet.interactable = bEnable;
            btnSubBet.interactable = bEnable;
            btnMaxBet.interactable = bEnable;


            CheckMaxBetBtnStatus();
        }

        /// <summary>
        /// Sets the bottom buttons from bEnable and SpinButton's status. A re-spin locks only the
        /// spin button and returns. Free spin keeps max bet off, auto spin keeps spin on with bet
        /// and lobby off, and otherwise the buttons follow bEnable. When enabling, it then moves
        /// SpinButton out of its stop states, and it finishes with CheckMaxBetBtnStatus.
        /// </summary>
        public void ButtonEnable(bool bEnable)
        {
            bool bInReSpinFlag = m_slotsGame.gameResult.InReSpin();
            if (bInReSpinFlag)
            {
                btnSpin.interactable = false;
                return;
            }

            bool bAutoSpinFlag = (SpinButton.instance.m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_AutoSpin) ? true : false;
            bool bFreeSpinFlag = m_slotsGame.gameResult.HasFreeSpin();
            if (bFreeSpinFlag)
            {
                btnMaxBet.interactable = false;
                if (m_textAutoSpinNum.gameObject.activeSelf)
                {
                    m_textAutoSpinNum.gameObject.SetActive(false);
                }
            }
            else
            {
                if (bAutoSpinFlag == false)
                {
                    btnPayTable.interactable = bEnable;
                    btnAddBet.interactable = bEnable;
                    btnSubBet.interactable = bEnable;
                    btnMaxBet.interactable = bEnable;
                }
            }

            // bStatusFlag is read before the state changes below, so the plain spin sprite is set
            // here only when the status was already SpinEnable on entry.
            bool bStatusFlag = (SpinButton.instance.m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_SpinEnable) ? true : false; 
            if (bAutoSpinFlag == false)
            {
                btnSpin.interactable = bEnable;
                OldLevelCommonFunc.SetBtnLobbyStatus(bEnable);
            }
            else
            {
                // during auto spin (free spins included) the bet and lobby buttons stay disabled
                btnSpin.interactable = true;
                btnPayTable.interactable = false;
                btnAddBet.interactable = false;
                btnSubBet.interactable = false;
                btnMaxBet.interactable = false;

                OldLevelCommonFunc.SetBtnLobbyStatus(false);
                if (!m_textAutoSpinNum.gameObject.activeSelf)
                {
                    m_textAutoSpinNum.gameObject.SetActive(true);
                }
            }

            if (bEnable && bStatusFlag)
            {
                SpinButton.instance.SetButtonSprite(enumButtonType.ButtonType_Spin);
            }

            bool bFreeSpinOnlyStopFlag = false;
            // True when the free spin button is showing and the last free spin has been played,
            // for example FreeSpinCount 10 of FreeSpinTotalCount 10.
            if (SpinButton.instance.m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_NFreeSpin && m_slotsGame.gameResult.FreeSpinCount 
                ==m_slotsGame.gameResult.FreeSpinTotalCount)
            {
                bFreeSpinOnlyStopFlag = true;
            }

            if (SpinButton.instance.m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_InStop || SpinButton.instance.m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_StopEnable || bFreeSpinOnlyStopFlag)
            {
                if (bEnable)
                {
                    //FreeSpin Only Stop And Set AutoSpin
                    if (bFreeSpinOnlyStopFlag)
                    {
                        // Auto spin resumes after free spins only if spins are left on the
                        // counter. Otherwise the button returns to plain spin.
                        if (m_nAutoSpinNum > 0)
                        {
                            SpinButton.instance.m_enumSpinStatus = enumSpinButtonStatus.SpinButtonStatus_AutoSpin;

                            btnSpin.interactable = true;
                            btnPayTable.interactable = false;
                            btnAddBet.interactable = false;
                            btnSubBet.interactable = false;
                            btnMaxBet.interactable = false;

                            OldLevelCommonFunc.SetBtnLobbyStatus(false);
                            if (!m_textAutoSpinNum.gameObject.activeSelf)
                            {
                                m_textAutoSpinNum.gameObject.SetActive(true);
                            }

                            SpinButton.instance.SetButtonSprite(enumButtonType.ButtonType_Auto);
                        }
                        else
                        {
                            SpinButton.instance.m_enumSpinStatus = enumSpinButtonStatus.SpinButtonStatus_SpinEnable;
                            SpinButton.instance.SetButtonSprite(enumButtonType.ButtonType_Spin);
                            btnSpin.interactable = true;
                        }
                    }
                    else
                    {                       
                        // A stop in normal play returns to plain spin. If the auto counter is
                        // still visible, it is zeroed and hidden, which ends any remaining auto
                        // spins.
                        SpinButton.instance.m_enumSpinStatus = enumSpinButtonStatus.SpinButtonStatus_SpinEnable;

                        SpinButton.instance.SetButtonSprite(enumButtonType.ButtonType_Spin);
                        btnSpin.interactable = true;

                        if (m_textAutoSpinNum.gameObject.activeSelf)
                        {
                            m_nAutoSpinNum = 0;
                            m_textAutoSpinNum.gameObject.SetActive(false);
                        }
                    }
                }
            }

            // After a stop during free spins, enabling puts the button back into its free spin
            // state and sprite.
            if (SpinButton.instance.m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_NFreeStop && bEnable)
            {                
                SpinButton.instance.m_enumSpinStatus = enumSpinButtonStatus.SpinButtonStatus_NFreeSpin;
                SpinButton.instance.SetButtonSprite(enumButtonType.ButtonType_FreeSpin);
                btnSpin.interactable = true;
            }

            CheckMaxBetBtnStatus();
        }

        /// <summary>
        /// At max bet it disables the max bet button and lights the lamp, but only if the button
        /// was still interactable. Below max bet it clears the lamp override without re-enabling
        /// the button. During free spins, max bet and the lobby button are always turned off.
        /// </summary>
        public void CheckMaxBetBtnStatus()
        {
            enumLEVELTYPE curLevelType = m_slotsGame.m_enumLevelType;
            bool bMaxBetFlag = OldLevelCommonFunc.isMaxBet();
            if (bMaxBetFlag)
            {
                if (instance.btnMaxBet.interactable)
                {
                    instance.btnMaxBet.interactable = false;
                    m_imageBtnMaxBetLamp0.overrideSprite = m_imageBtnMaxBetLamp1.sprite;
                }
            }
            else
            {
                m_imageBtnMaxBetLamp0.overrideSprite = null;
            }

            bool bFreeSpinFlag = m_slotsGame.gameResult.HasFreeSpin();
            if (bFreeSpinFlag)
            {
                btnMaxBet.interactable = false;
                OldLevelCommonFunc.SetBtnLobbyStatus(false);
            }            
        }

        /// <summary>
        /// Handler for m_SpinSwitchStopCallback; it turns the spin button into a stop button once a
        /// spin is under way. It does nothing during re-spins, uses up m_bPlayerCancelAutoFlag
        /// once, and ignores the auto spin and NFreeStop states.
        /// </summary>
        public void OnSpinToStop()
        {
            bool bInReSpin = m_slotsGame.gameResult.InReSpin();
            if (bInReSpin)
            {
                return;
            }

            if (m_bPlayerCancelAutoFlag)
            {
                m_bPlayerCancelAutoFlag = false;
                return;
            }

            // 长按会执行两次SpinToStop, 需要过滤掉
            if (SpinButton.instance.m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_AutoSpin) return;

            // 老虎机的Spin按钮在，强制停止后立即变为非按下状态，并且变透明，导致不能按下，无用。现在将其改为 Stop
            // 按钮， 按下之后，才变为 SpinEnable 状态，就可以正常使用。
            if (SpinButton.instance.m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_NFreeStop) return;

            // Free spins go to NFreeStop and everything else to StopEnable. ButtonEnable maps both
            // back to a spin state once the buttons are enabled again.
            if (SpinButton.instance.m_enumSpinStatus != enumSpinButtonStatus.SpinButtonStatus_NFreeSpin)
            {
                SpinButton.instance.m_enumSpinStatus = enumSpinButtonStatus.SpinButtonStatus_StopEnable;
            }
            else
            {
                SpinButton.instance.m_enumSpinStatus = enumSpinButtonStatus.SpinButtonStatus_NFreeStop;
            }
            
            SpinButton.instance.SetButtonSprite(enumButtonType.ButtonType_Stop);
            instance.btnSpin.interactable = true;
        }

        /// <summary>
        /// Shows or hides the Mardigras pre-free-spin panel and sets the pay table, bet and lobby
        /// buttons to the opposite state while keeping spin usable. Only the Mardigras level
        /// creates this panel in initPopPanelGameObj.
        /// </summary>
        public void ShowMardigrasWheelPreUI(bool bShow)
        {
            m_goMardigrasFreeSpinPre.SetActive(bShow);
            btnPayTable.interactable = !bShow;
            btnAddBet.interactable = !bShow;
            btnSubBet.interactable = !bShow;
            btnMaxBet.interactable = !bShow;

            OldLevelCommonFunc.SetBtnLobbyStatus(!bShow);
            btnSpin.interactable = true;

            CheckMaxBetBtnStatus();
        }

        /// <summary>
        /// Looks for a symbol tagged normalWild on reel nReelIndex. If one is found, it schedules
        /// the reveal sound, spawns part 1 of the three-part wild at the middle row with its change
        /// effect, and after 1.5 s swaps the reel's three symbols for wild parts 2, 1 and 3.
        /// Returns whether a wild was found.
        /// </summary>
        bool checkTroyReelNormalWildAni(int nReelIndex)
        {
            bool bHasNormalWildFlag = false;
            int reelIndex = nReelIndex;
            for (int i = 0; i < m_slotsGame.RowCount; ++i)
            {
                // The deck is flat and stored reel by reel: with RowCount 3, reel 2 row 1 is index
                // 7.
                int flatIndex = m_slotsGame.RowCount * reelIndex + i;
                int symbolIndex = m_slotsGame.Deck[flatIndex];
                string strAniType = m_slotsGame.GetSymbol(symbolIndex).m_strKindTag;
                if (strAniType == "normalWild")
                {
                    bHasNormalWildFlag = true;
                    break;
                }
            }
            if (!bHasNormalWildFlag)
            {
                return false;
            }
            // play the reveal wild sound only once per spin when the player stops the spin.
            if (!AliceFunc.m_bUserStopSpinRevealWildSoundPlagFlag)
            {
                // The flag is raised only when the player stopped the spin. In a spin the player
                // did not stop, every reel with a normal wild schedules the sound.
                if (SpinButton.instance.m_bUserStopSpin)
                {
                    AliceFunc.m_bUserStopSpinRevealWildSoundPlagFlag = true;
                }
                LeanTween.delayedCall(0.5f, () =>
                {
                    OldLevelAudioManager.PlayRevealWild();
                });
            }

            int nNormalWildID1 = m_slotsGame.GetSymbolIdByTypeAndKindTag(SymbolType.Wild, "normalWild_1");
            int nNormalWildID2 = m_slotsGame.GetSymbolIdByTypeAndKindTag(SymbolType.Wild, "normalWild_2");
            int nNormalWildID3 = m_slotsGame.GetSymbolIdByTypeAndKindTag(SymbolType.Wild, "normalWild_3");
            Symbol symbolWild = m_slotsGame.GetSymbol(nNormalWildID1);
            GameObject goWild1 = SymbolObjectPool.Spawn(symbolWild.prfab);
            goWild1.transform.SetParent(m_slotsGame.Reels[reelIndex].transform);
            goWild1.transform.localScale = Vector3.one;
            // Uses SymbolPos[1], the middle row. The swap below touches only rows 0 to 2.
            goWild1.transform.localPosition = m_slotsGame.Reels[reelIndex].SymbolPos[1];
            MultiClipEffectObj multiClipEffect = goWild1.GetComponent<MultiClipEffectObj>();
            multiClipEffect.playMultiClipEffect(enumMultiClipEffectType.EnumChangeEffectClip);
            multiClipEffect.delayResetEffectType(2.6f);
            
            // After 1.5 s the three pooled symbols go back to the pool, and replaceSymbol puts
            // parts 2 and 3 at the top and bottom. The middle slot takes the spawned object
            // directly, so Deck, m_curSymbolIds and Symbols all name part 1 there.
            LeanTween.delayedCall(1.5f, () =>
            {
                SymbolObjectPool.Unspawn(m_slotsGame.Reels[reelIndex].Symbols[0]);
                SymbolObjectPool.Unspawn(m_slotsGame.Reels[reelIndex].Symbols[1]);
                SymbolObjectPool.Unspawn(m_slotsGame.Reels[reelIndex].Symbols[2]);
                
                int flatStPos = m_slotsGame.RowCount * reelIndex;
                int flatMidPos = flatStPos + 1;
                int flatEndPos = flatStPos + 2;
                LevelCommonFunctions.replaceSymbol(flatStPos, nNormalWildID2, false);
                LevelCommonFunctions.replaceSymbol(flatEndPos, nNormalWildID3, false);
                m_slotsGame.Deck[flatMidPos] = nNormalWildID1;
                m_slotsGame.Reels[reelIndex].m_curSymbolIds[1] = nNormalWildID1;
                m_slotsGame.Reels[reelIndex].Symbols[1] = goWild1;
            });

            return true;            
        }

        /// <summary>
        /// Plays the three-part nvshen wild on reel 0 starting from row nNvshenRow. It spawns part
        /// 1 at that row, plays its clip and any spine animation, and hides the original symbol.
        /// After 1.8 s it writes parts 2, 1 and 3 into flat positions 0, 1 and 2.
        /// </summary>
        void checkTroyReel0NvshenWildAni(int nNvshenRow)
        {
            //level: trieger nvshen wild animal
            int nNvshenWildID1 = m_slotsGame.GetSymbolIdByTypeAndKindTag(SymbolType.Wild, "nvshenWild_1");
            int nNvshenWildID2 = m_slotsGame.GetSymbolIdByTypeAndKindTag(SymbolType.Wild, "nvshenWild_2");
            int nNvshenWildID3 = m_slotsGame.GetSymbolIdByTypeAndKindTag(SymbolType.Wild, "nvshenWild_3");
            Symbol symbolWild = m_slotsGame.GetSymbol(nNvshenWildID1);
            GameObject goNvshen1 = SymbolObjectPool.Spawn(symbolWild.prfab);
            goNvshen1.transform.SetParent(m_slotsGame.Reels[0].transform);
            goNvshen1.transform.localScale = Vector3.one;
            goNvshen1.transform.localPosition = m_slotsGame.Reels[0].SymbolPos[nNvshenRow];
            
            Vector2 reelPos = m_slotsGame.Reels[0].transform.localPosition;
            Vector2 symPos = m_slotsGame.Reels[0].Symbols[nNvshenRow].transform.localPosition;
            Vector2 gameReelPos = SlotsGame.instance.Reels[0].Symbols[1].transform.localPosition;
            // The slide target is the middle row's symbol position offset by the reel's and
            // SlotsGame's local positions.
            Vector2 effectPosCent = reelPos + gameReelPos + (Vector2)m_slotsGame.transform.localPosition;
            MultiClipEffectObj multiClipEffect = goNvshen1.GetComponent<MultiClipEffectObj>();
            multiClipEffect.playMultiClipEffect(enumMultiClipEffectType.EnumClipEffectAniClip);
            multiClipEffect.delayResetEffectType(0.5f);
            SpineEffect spineEffect = goNvshen1.GetComponent<SpineEffect>();
            if (spineEffect != null)
            {
                spineEffect.PlayActiveAnimation(enumSpinAnimationType.EnumSpinType_Normal, false, 1.6f);
                LeanTween.delayedCall(1.7f, () =>
                {
                    spineEffect.StopActiveAnimation();
                });
            }

            SlotsGame.instance.Reels[0].Symbols[nNvshenRow].SetActive(false);
            // Row 1 is already the middle, so only a wild on row 0 or 2 slides there, starting at
            // 0.8 s and taking 0.25 s.
            if (nNvshenRow != 1)
            {
                LeanTween.delayedCall(0.8f, () =>
                {
                    LeanTween.move(goNvshen1, effectPosCent, 0.25f);
                });
            }
            LeanTween.delayedCall(1.8f, () =>
            {
                SymbolObjectPool.Unspawn(m_slotsGame.Reels[0].Symbols[0]);
                SymbolObjectPool.Unspawn(m_slotsGame.Reels[0].Symbols[1]);
                SymbolObjectPool.Unspawn(m_slotsGame.Reels[0].Symbols[2]);
                LevelCommonFunctions.replaceSymbol(0, nNvshenWildID2, false);
                LevelCommonFunctions.replaceSymbol(2, nNvshenWildID3, false);
                m_slotsGame.Deck[1] = nNvshenWildID1;
                m_slotsGame.Reels[0].m_curSymbolIds[1] = nNvshenWildID1;
                m_slotsGame.Reels[0].Symbols[1] = goNvshen1;
            });
        }
        /// <summary>
        /// Handler for ReelStopCallback; value is the index of the reel that stopped. Mardigras
        /// hands the event to its level UI and returns. Troy checks reel 0 for the nvshen wild in
        /// the base game. It checks later reels for normal wilds during free spins, or when reel 0
        /// had one. The last reel re-arms the per-spin reveal sound flag.
        /// </summary>
        public void OnReelStop(int value)
        {
            bool bCollectLevelsFlag = LevelCommonFunctions.isStackedLevel();
            if (bCollectLevelsFlag == true)
            {
                ChoiceCommonFunc.RefreshReelSymbolID();
            }

            bool bMardigrasFlag = m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Mardigras;
            if (bMardigrasFlag)
            {
                m_uiMardigrasLevel.OnMardigrasReelStop(value);
                return;
            }

            bool bTroyFlag = m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Troy;
            if (bTroyFlag)
            {
                bool bNeedPlayRevealWildFlag = false;
                bool bShowSomeSymtomFlag = false;
                float fWaitReelActiveOverTime = 2.5f;

                bool bInFreeSpinFlag = m_slotsGame.gameResult.InFreeSpin();
                if (bInFreeSpinFlag && value > 0)
                {
                    bNeedPlayRevealWildFlag = true;
                }

                if (!bInFreeSpinFlag && value == 0)
                {
                    int nCheckNvshenRow = -1;
                    // TroyFunc.m_bReel0WildFlag is written at reel 0 of a base game spin, and
                    // later reels of the same spin read it.
                    TroyFunc.m_bReel0WildFlag = TroyFunc.IsReel0HasNvshen(ref m_slotsGame.Deck, out nCheckNvshenRow);
                    if (TroyFunc.m_bReel0WildFlag)
                    {
                        LeanTween.delayedCall(0.8f, () =>
                        {
                            OldLevelAudioManager.PlayRevealWild();
                        });
                        checkTroyReel0NvshenWildAni(nCheckNvshenRow);

                        bShowSomeSymtomFlag = true;
                        fWaitReelActiveOverTime = 1.9f;

                        if (SpinButton.instance.m_bUserStopSpin)
                        {
                            AliceFunc.m_bUserStopSpinRevealWildSoundPlagFlag = true;
                        }                        
                    }
                }

                if (!bInFreeSpinFlag && value > 0 && TroyFunc.m_bReel0WildFlag)
                {
                    bNeedPlayRevealWildFlag = true;
                }

                if (bNeedPlayRevealWildFlag)
                {
                    bool bHasNormalWild = checkTroyReelNormalWildAni(value);
                    if (bHasNormalWild)
                    {
                        bShowSomeSymtomFlag = true;
                    }
                }

                if (bShowSomeSymtomFlag)
                {
                    // The stopped reel is marked busy for the animation window: 2.5 s, or 1.9 s
                    // when reel 0's nvshen animation ran on that reel.
                    m_slotsGame.Reels[(int)value].m_bReelAniPlaying = true;
                    LeanTween.delayedCall(fWaitReelActiveOverTime, () =>
                    {
                        m_slotsGame.Reels[(int)value].m_bReelAniPlaying = false;
                    });
                }

                // Clearing the flag on the last reel lets the next spin play the reveal sound
                // again.
                if (value == (int)m_slotsGame.Reels.Count - 1)
                {
                    AliceFunc.m_bUserStopSpinRevealWildSoundPlagFlag = false;
                }
            }
        }

        /// <summary>
        /// Works out how long to wait for the win presentation, fRt, from the audio handlers and
        /// several level overrides. From fRt it then sets the win counter time, the next spin
        /// delay, the coin display time and the delayed TOTAL WIN caption. bPlayReelStopAudio false
        /// means the reel stop audio is silenced.
        /// </summary>
        public void AllReelStopAudioHandle(bool bPlayReelStopAudio)
        {
            float fRt = 0;
            // The spin button becomes usable unless a re-spin is running or Alice's pre-free-spin
            // display is pending.
            if (!m_slotsGame.gameResult.InReSpin() && !AliceFunc.m_bShowPreFreeSpinFlag)
            {
                btnSpin.interactable = true;
            }

            bool bLevelWitch = m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch;
            //is 3 cauldron jackpot, should delay show win
            bool bCauldronJackpotFlag = bLevelWitch && m_slotsGame.SplashCount[8] == 1;
            //is 3 blackcate freespin logo
            bool bMagicGridFreeSpinFlag = bLevelWitch && m_slotsGame.SplashCount[6] == 1; 

            bool bInFreeSpinFlag = m_slotsGame.gameResult.InFreeSpin();
            if (bInFreeSpinFlag || WitchFunc.m_bFreeReSpinFlag)
            {
                // The audio handler gets the win as a multiple of the bet: a 500-coin spin win at
                // a 100 bet gives 5. With reel stop audio silenced it gets 0.
                float fBetSpinWin = m_slotsGame.gameResult.SpinWin  / m_nTotalBet ;

                if (!bPlayReelStopAudio)
                {
                    fBetSpinWin = 0;
                }

                fRt = OldLevelAudioManager.HandleAllReelStopAudioFreeGame(fBetSpinWin);
            }
            else
            {
                float fGameWin = m_slotsGame.gameResult.GameWin / m_nTotalBet;

                if (!bPlayReelStopAudio && !bMagicGridFreeSpinFlag)
                {
                    fGameWin = 0;
                }

                // m_bLevel3X3_2BonusFlag zeroes the win passed to the audio handler. Further down
                // it forces a 2.5 s wait with the spin button locked, and OnSpinEnd then keeps the
                // buttons disabled.
                if (m_slotsGame.gameResult.m_bLevel3X3_2BonusFlag)
                {
                    fGameWin = 0;
                }
                // During auto spin, the base game handler is told so through its second argument.
                // The test video levels skip the handler here and get fixed times below.
                if (SpinButton.instance.m_enumSpinStatus == enumSpinButtonStatus.SpinButtonStatus_AutoSpin)
                {
                    enumLEVELTYPE curLevelType = m_slotsGame.m_enumLevelType;
                    if (curLevelType != enumLEVELTYPE.enumLevelType_FarmTestVideo && 
                        curLevelType != enumLEVELTYPE.enumLevelType_TigerDragonTestVideo)
                    {
                        fRt = OldLevelAudioManager.HandleAllReelStopAudioBaseGame(fGameWin, true);
                    }
                }
                else
                {
                    fRt = OldLevelAudioManager.HandleAllReelStopAudioBaseGame(fGameWin, false);
                }
            }

            var bIsPharoah = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_Pharaoh;
            if (bIsPharoah)
            {
                if (m_slotsGame.SplashCount[8] == 1 )
                {
                    fRt = OldLevelAudioManager.PlayJackpotHit();
                }
            }

            // These overrides run in order, so later ones win: silenced audio or the bonus flag
            // sets 2.5 s, and the test video levels replace that with 2.2 s or 2.9 s.
            if (!bPlayReelStopAudio && !bMagicGridFreeSpinFlag)
            {
                fRt = 2.5f;
            }

            if (m_slotsGame.gameResult.m_bLevel3X3_2BonusFlag)
            {
                fRt = 2.5f;
                btnSpin.interactable = false;
            }

            if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_FarmTestVideo)
            {
                UnityEngine.Debug.Log("-----------time: " + Time.time);
                fRt = 2.2f;
                m_uiFarmTestVideoLevel.playTestEffect(fRt);
            }

            if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragonTestVideo)
            {
                UnityEngine.Debug.Log("-----------time: " + Time.time);
                fRt = 2.9f;
                m_uiTigerDragonTestVideoLevel.playTestEffect(fRt);
                m_slotsGame.m_bShowWinLines = true;
                LeanTween.delayedCall(fRt, () =>
                {
                    m_slotsGame.m_bShowWinLines = false;
                });
            }

            // The counter finishes at 80 percent of the wait: fRt 2.5 gives 2.0 s. When
            // bCauldronJackpotFlag is set, the counter runs 10.2 s, the next spin delay drops to
            // 0.5 s and the coin display gets 12.2 s.
            m_fCurWinCoinTime = fRt * 0.8f;
            if (bCauldronJackpotFlag)
            {
                m_fCurWinCoinTime = 10.2f;
                fRt = 0.5f;
            }
            m_slotsGame.setDelaySpinTime(fRt);
            LeanTween.delayedCall(fRt * 1.0f,
                () =>
                {
                    if (m_bPlayReelStopAudio)
                    {
                        m_slotsGame.m_bInSplashShowAllWinLines = false;
                    }

                });
            float fCoinUITime = fRt;
            if(bCauldronJackpotFlag)
            {
                fCoinUITime = 12.2f;
            }

            OldLevelCommonFunc.updateCoinCountInUi(fCoinUITime);

            // UpdateUI runs after m_fCurWinCoinTime has been set, so the counter animates over
            // this spin's duration.
            UpdateUI();

            // for mardigras; no reels stop sound, wait splash animation over and set button enable!
            if (!m_bPlayReelStopAudio)
            {
                m_slotsGame.m_bShowWinLines = true;

                LeanTween.delayedCall(fRt, () =>
                {
                    m_slotsGame.m_bShowWinLines = false;
                    if (m_slotsGame.SplashCount[4] == 1)
                    {
                        m_slotsGame.SplashCount[4] = 0;
                        m_slotsGame.SplashActive++;
                        m_slotsGame.InSplashShow = false;
                        m_slotsGame.MatchLineHide(true);
                    }

                    setTotalWinTipInfo("TOTAL WIN");

                });
                
            }
            else // for mardigras; play reel stop sound, have win lines, set total win, then show win lines
            {
                // Only this branch records its tween id in m_ltidShowWinTipInfo; the silenced
                // branch above does not keep its id.
                m_ltidShowWinTipInfo = LeanTween.delayedCall(fRt, () =>
                {
                    setTotalWinTipInfo("TOTAL WIN");

                }).id;
            }
        }

        /// <summary>
        /// Handler for SpinEndCallback. Outside free spins it credits the spin's win coins and adds
        /// them to the player's win total; in free spins they are not credited here, and the field
        /// is reset either way. It re-enables the buttons unless the bonus flag, Alice's
        /// pre-free-spin display or Arab's full progress effect is pending. It then closes the spin
        /// in both data handlers.
        /// </summary>
        public void OnSpinEnd()
        {
            m_bPlayerCancelAutoFlag = false;
            bool bInFreeSpinFlag = m_slotsGame.gameResult.InFreeSpin();
            if (!bInFreeSpinFlag)
            {
                OldLevelCommonFunc.addSpinCoin(m_fCurSpinWinCoins);
                int m_iCurSlotType = (int)m_slotsGame.m_enumLevelType;
                double fPlayerWinCoins = OldLevelCommonFunc.getPlayerWinCoins();
                fPlayerWinCoins += m_fCurSpinWinCoins;
                OldLevelCommonFunc.setPlayerWinCoins(fPlayerWinCoins);
            }
            m_fCurSpinWinCoins = 0;


            bool bRedHatNeedCollcetCoinsFlag = m_slotsGame.gameResult.m_bLevel3X3_2BonusFlag;
            bool bAliceShowPreFreeSpinFlag = AliceFunc.m_bShowPreFreeSpinFlag;

            //Arab must wait progbar full effect play over before collect free spin.
            bool bArabFullProgBarEffectFlag = false;
            if(SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_Arab &&
                instance.m_uiArabLevel.m_goGemProgressFullEffect.activeSelf)
            {
                bArabFullProgBarEffectFlag = true;
            }

            if (!bRedHatNeedCollcetCoinsFlag && !bAliceShowPreFreeSpinFlag && !bArabFullProgBarEffectFlag)
            {
                ButtonEnable(true);
            }
            else
            {
                // ButtonEnable(false) can leave the spin button on in its auto branch, so it is
                // locked explicitly here.
                ButtonEnable(false);
                btnSpin.interactable = false;
            }

            OldLevelCommonFunc.DBHandlerEndSpin();
            OldLevelCommonFunc.LevelDataHandlerEndSpin();
        }
        
		/// <summary>
		/// Coroutine that OnSplashShow starts for a bonus. It waits fDelay, skipping waits of 0.01
		/// s or less, plays the popup sound and shows the bonus begin splash with 7. Then it turns
		/// off the trigger effects: Arab hides only its progress effect, and other levels clear the
		/// scatter effects.
		/// </summary>
		public IEnumerator delayShowBonusGameBegin(float fDelay)
        {
            if (fDelay > 0.01f)
            {
                yield return YieldCache.Wait(fDelay);
            }
            OldLevelAudioManager.PlayBonusGamePopupStart();
            int value = 7;
            m_uiSplashBonusGameBegin.Show(value);

            // when bonus game trigger, should turn off scatter effect. 
            if (m_uiArabLevel != null)
            {
                m_uiArabLevel.m_goGemProgressFullEffect.SetActive(false);
            }
            else
            {
                HideScatterBonusEffect();
            }
        }

        /// <summary>
        /// Coroutine that OnSplashShow starts for free spins. After the delay it shows one intro,
        /// checked in this order: RedHat's bonus intro when
        /// RedHatFunc.m_bNeedShowBonusFreeSpinBegin is set (the flag is consumed), Pixie's wild
        /// selection panel, FreeSpinsAgain on a ThreePigs or Alice retrigger, or the normal begin
        /// splash. The sound and scatter cleanup follow in every case.
        /// </summary>
        public IEnumerator delayShowFreeSpinBegin(float fDelay)
        {
            if (fDelay > 0.01f)
            {
                yield return YieldCache.Wait(fDelay);
            }
 
            bool bRedHatFullProgressFlag = false;
            if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_RedHat && RedHatFunc.m_bNeedShowBonusFreeSpinBegin)
            {
                RedHatFunc.m_bNeedShowBonusFreeSpinBegin = false;
                bRedHatFullProgressFlag = true;
            }

            if (bRedHatFullProgressFlag)
            {
                int value = 9;
                m_uiSplashFreeSpinsBonusBegin.Show(value);
                m_uiSplashFreeSpinsBonusBegin.initRedHatStickyLogoInfo();
            }
            else if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Pixie)
            {
                FreeSpinWildSel wildSel = m_goPixieFreeSpinWildSel.GetComponent<FreeSpinWildSel>();
                wildSel.Show();
            }
            else if (ThreePigsFunc.m_bRetrigerFreeSpinBeginFlag || AliceFunc.m_bRetrigerFreeSpinBeginFlag)
            {
                int value = 9;
                m_uiSplashFreeSpinsAgain.Show(value);
            }
            else
            {
                int value = 9;
                m_uiSplashFreeSpinsBegin.Show(value);
            }                            

            OldLevelAudioManager.PlayFreeGamePopupSound();
            HideScatterBonusEffect();
        }

        /// <summary>
        /// Witch only: plays the win animation once on each sticky symbol. Each position is
        /// recorded in m_mapHitLineEffect2 with a null effect as a marker, so no position is
        /// animated twice before HideScatterBonusEffect clears the maps.
        /// </summary>
        void ShowRespinTrigerEffect()
        {
            bool bWitchLevelFlag = m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch;
            if (!bWitchLevelFlag)
            {
                return;
            }

            for (int reelIndex = 0; reelIndex < m_slotsGame.Reels.Count; ++reelIndex)
            {
                int nStickyRow = m_slotsGame.Reels[reelIndex].m_nReelRow;
                for (int rowIndex = 0; rowIndex < nStickyRow; ++rowIndex)
                {     
                    int nStickySymbolIndex;
                    bool bIsStickyFlag = SlotsGame.instance.Reels[reelIndex].isStickyPos(rowIndex, out nStickySymbolIndex);
                    if (bIsStickyFlag)
                    {
                        GameObject goSymbol = SlotsGame.instance.Reels[reelIndex].m_listStickySymbol[nStickySymbolIndex].m_goSymbol;
                        int nStartFlatPos = m_slotsGame.RowCount * reelIndex + rowIndex;
                        bool bContainFlag = m_mapHitLineEffect2.ContainsKey(nStartFlatPos);
                        if (!bContainFlag)
                        {
                            m_mapHitLineEffect2.Add(nStartFlatPos, null);
                            SpineEffect spine = goSymbol.GetComponent<SpineEffect>();
                            if (spine != null)
                            {
                                spine.PlayActiveAnimation(enumSpinAnimationType.EnumSpinType_MagicBallWin, false, 1);
                                m_mapSpineEffects2.Add(nStartFlatPos, spine);
                            }
                        }                
                    }
                }
            }
        }

        /// <summary>
        /// Effects started by ShowScatterBonusEffect and ShowRespinTrigerEffect, keyed by flat deck
        /// position, RowCount * reel + row. The spine and clip maps are added to only for a key
        /// that is new to m_mapHitLineEffect2, and all three are cleared together, so their Add
        /// calls never meet a duplicate key.
        /// </summary>
        private Dictionary<int, EffectObj> m_mapHitLineEffect2 = new Dictionary<int, EffectObj>();
        private Dictionary<int, SpineEffect> m_mapSpineEffects2 = new Dictionary<int, SpineEffect>();
        private Dictionary<int, MultiClipEffectObj> m_mapMultiClipEffects2 = new Dictionary<int, MultiClipEffectObj>();

        /// <summary>
        /// Highlights the symbols that triggered a splash. For SplashType.Bonus that means Bonus
        /// symbols. For free spins it means Scatter symbols, Big3_1_1 symbols carrying the
        /// scatter's kind tag, or BigA4A_1 on Zeus. Each hit gets an effect, its spine animation
        /// and its clip effect, all recorded for HideScatterBonusEffect. Nothing is shown while
        /// RedHatFunc.m_bCollectFullNeedSticky is set.
        /// </summary>
        void ShowScatterBonusEffect(SplashType st)
        {
            if(RedHatFunc.m_bCollectFullNeedSticky)
            {
                return;
            }

            bool bOceanLevelFlag = m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Ocean;
            if (st == SplashType.Bonus && bOceanLevelFlag)
            {
                OldLevelAudioManager.PlayBonusGameTriggered();
            }

            bool bPixieFlag = m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Pixie;
            bool bZeusFlag = m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Zeus;
            bool bTigerDragonFlag = m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragon;
            bool bLuckyVegasFlag = m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_LuckyVegas;
            bool bRedHatFlag = m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_RedHat;

            // for adding scatter effect on reel stop, before entering advanced next level show.
            for (int reelIndex = 0; reelIndex < m_slotsGame.Reels.Count; ++reelIndex)
            {
                // set the reel symbol row when zeus level. for zeus scatter spine anim. 
                int nReelSymbolRow = m_slotsGame.Reels[reelIndex].m_nReelRow;
                // Zeus inspects only row 0 of each reel.
                if (bZeusFlag)
                {
                    nReelSymbolRow = 1;
                }

                bool bShowOnceOnly = false;
                for (int rowIndex = 0; rowIndex < nReelSymbolRow; ++rowIndex)
                {
                    int nCurSymbolID = m_slotsGame.Deck[m_slotsGame.RowCount * reelIndex + rowIndex];
                    SymbolType stType = m_slotsGame.GetSymbol(nCurSymbolID).type;
                    if (st == SplashType.Bonus && stType != SymbolType.Bonus)
                    {
                        continue;
                    }

                    bool bHaveFreeSpinSymbolFlag = false;
                    if (st == SplashType.FreeSpin)
                    {
                        if (bZeusFlag)
                        {
                            if (stType != SymbolType.BigA4A_1)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (stType != SymbolType.Scatter)
                            {
                                if (stType == SymbolType.Big3_1_1)
                                {
                                    string strSymbTag = m_slotsGame.GetSymbol(nCurSymbolID).m_strKindTag;
                                    if (strSymbTag == m_slotsGame.GetSymbolByType(SymbolType.Scatter).m_strKindTag)
                                    {
                                        bHaveFreeSpinSymbolFlag = true;
                                    }
                                }

                                if (!bHaveFreeSpinSymbolFlag)
                                {
                                    continue;
                                }
                            }
                            else if (bRedHatFlag)
                            {
                                bShowOnceOnly = true;
                            }
                        }

                    }

                    int nStartFlatPos = m_slotsGame.RowCount * reelIndex + rowIndex;
                    bool bContainFlag = m_mapHitLineEffect2.ContainsKey(nStartFlatPos);
                    if (!bContainFlag)
                    {
                        Vector2 reelPos = (Vector2)m_slotsGame.Reels[reelIndex].transform.localPosition;
                        Vector2 symPos = (Vector2)m_slotsGame.Reels[reelIndex].Symbols[rowIndex].transform.localPosition;
                        Vector2 effectPosCent = reelPos + symPos + (Vector2)m_slotsGame.transform.localPosition;
                        EffectObj effObj = null;
                        // Big-symbol scatters, TigerDragon, Pixie and Zeus get no pay line effect;
                        // Zeus gets a scatter effect at the reel background position instead. A
                        // null effect is still stored, so the position counts as marked.
                        if (!bHaveFreeSpinSymbolFlag && !bTigerDragonFlag && !bPixieFlag && !bZeusFlag)
                        {                            
                            effObj = EffectObj.CreateAndShow(effectPosCent, enumEffectType.EnumEffectType_PayLineSymbol);
                        }

                        if (bZeusFlag)
                        {
                            effectPosCent = m_slotsGame.getReelBGPosByReelID(reelIndex);
                            effObj = EffectObj.CreateAndShow(effectPosCent, enumEffectType.EnumEffectType_ScatterEffect);
                        }
                        m_mapHitLineEffect2.Add(nStartFlatPos, effObj);
                        SpineEffect spine = m_slotsGame.Reels[reelIndex].Symbols[rowIndex].GetComponent<SpineEffect>();
                        if (spine != null)
                        {
                            spine.PlayActiveAnimation(true);
                            m_mapSpineEffects2.Add(nStartFlatPos, spine);
                        }
                        MultiClipEffectObj clipEffect = m_slotsGame.Reels[reelIndex].Symbols[rowIndex].GetComponent<MultiClipEffectObj>();
                        if (clipEffect != null)
                        {
                            if (bPixieFlag)
                            {
                                clipEffect.playMultiClipEffect(enumMultiClipEffectType.EnumPixieScatter_Ani);
                            }
                            else
                            {
                                clipEffect.playMultiClipEffect(enumMultiClipEffectType.EnumClipEffectAniClip);
                            }
                            
                            m_mapMultiClipEffects2.Add(nStartFlatPos, clipEffect);
                        }
                    }                    
                }

                // On RedHat the scan stops at the first reel without a scatter: scatters on reels
                // 0, 1 and 3 light only reels 0 and 1. For a RedHat bonus splash bShowOnceOnly is
                // never set, so only reel 0 is scanned.
                if (bRedHatFlag && !bShowOnceOnly)
                {
                    break;
                }
            }
        }

        void HideRespinTrigerEffect()
        {                
            HideScatterBonusEffect();
        }

        /// <summary>
        /// Returns pay line effects to their cache, stops the spine animations, resets the clip
        /// effects and empties all three maps, so the next highlight starts from nothing.
        /// </summary>
        void HideScatterBonusEffect()
        {
            foreach (EffectObj eff in m_mapHitLineEffect2.Values)
            {
                if (eff != null)
                {
                    eff.reuseCacheEffect();
                }
            }

            m_mapHitLineEffect2.Clear();

            foreach (SpineEffect spine in m_mapSpineEffects2.Values)
            {
                spine.StopActiveAnimation();
            }

            m_mapSpineEffects2.Clear();

            foreach (MultiClipEffectObj clip in m_mapMultiClipEffects2.Values)
            {
                clip.resetEffectType();
            }
            
            m_mapMultiClipEffects2.Clear();
        }

        /// <summary>
        /// Handler for SplashShowCallback; value is cast to SplashType. Most branches first lock
        /// the buttons through m_ButtonStatusCallback and then show their panel, some after a
        /// per-level delay. Any value not matched below plays nothing and goes straight to
        /// OnSplashHide, so the splash sequence still moves on.
        /// </summary>
        public void OnSplashShow(int value)
        {
            bool bMardigrasLevel = m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Mardigras;
            
            SplashType splash = (SplashType)value;            
            if (splash == SplashType.FreeSpin)
            {
                enumLEVELTYPE curLevelType = m_slotsGame.m_enumLevelType;

                m_ButtonStatusCallback.Invoke(0);
                // Free spin intro delay: 3.0 s by default, 3.2 s Pixie, 4.2 s Zeus, 4.5 s
                // LuckyVegas, 5.0 s Witch and Troy, 1.0 s Mardigras. RedHat uses 2.8 s for its
                // bonus intro and 4.5 s otherwise.
                float fDelay = 3.0f;
                
                if (curLevelType == enumLEVELTYPE.enumLevelType_Pixie)
                {
                    fDelay = 3.2f;
                }
                if (curLevelType == enumLEVELTYPE.enumLevelType_Zeus)
                {
                    fDelay = 4.2f;
                }
                if (curLevelType == enumLEVELTYPE.enumLevelType_LuckyVegas)
                {
                    fDelay = 4.5f;
                }
                if (curLevelType == enumLEVELTYPE.enumLevelType_Witch)
                {
                    fDelay = 5.0f;
                }

                if (bMardigrasLevel)
                {
                    fDelay = 1.0f;
                }
                
                if (curLevelType == enumLEVELTYPE.enumLevelType_Troy)
                {
                    fDelay = 5.0f;
                }

                if (curLevelType == enumLEVELTYPE.enumLevelType_RedHat)
                {
                    if (RedHatFunc.m_bNeedShowBonusFreeSpinBegin)
                    {
                        fDelay = 2.8f;
                    }
                    else
                    {
                        fDelay = 4.5f;
                    }
                }

                // Alice shows the intro at once, or after 2.5 s on a retrigger, and plays no
                // trigger sound here. Without a retrigger it also skips the scatter highlight.
                bool bShowPreFreeSpinFlag = curLevelType == enumLEVELTYPE.enumLevelType_Alice;
                bool bDoNotShowFreeSpinAFlag = false;
                if (bShowPreFreeSpinFlag)
                {
                    fDelay = 0;
                    if (m_bNeedPlayRetrigerSound)
                    {
                        fDelay = 2.5f;
                    }
                    else
                    {
                        bDoNotShowFreeSpinAFlag = true;
                    }
                }

                StartCoroutine(delayShowFreeSpinBegin(fDelay));
                if (!bShowPreFreeSpinFlag)
                {
                    if (m_bNeedPlayRetrigerSound)
                    {
                        OldLevelAudioManager.PlayRetriggerSound();
                        m_bNeedPlayRetrigerSound = false;
                    }
                    else
                    {
                        OldLevelAudioManager.PlayFreeGameTriggeredSound();
                    }
                }

                // When m_bResetGameMardigrasFlag or the Alice case suppresses the highlight,
                // m_bResetGameMardigrasFlag is cleared, so it suppresses one highlight only.
                if (!m_slotsGame.m_bResetGameMardigrasFlag && !bDoNotShowFreeSpinAFlag)
                {
                    ShowScatterBonusEffect(splash);
                }
                else
                {
                    m_slotsGame.m_bResetGameMardigrasFlag = false;
                }
            }
            else if (splash == SplashType.FreeSpinEnd)
            {
                // Free spin end locks the buttons and shows the end splash at once, passing the
                // SplashType value through.
                m_ButtonStatusCallback.Invoke(0);
                OldLevelAudioManager.PlayFreeGamePopupEndSound();
                m_uiSplashFreeSpinsEnd.Show(value);
            }
            else if (splash == SplashType.ReSpin)
            {
                // The re-spin trigger effect plays for 3 s. Then OnSplashHide(5) marks that splash
                // done, the re-spin music loads and the effects are cleared.
                m_ButtonStatusCallback.Invoke(0);
                float fDelay = 3.0f;
                ShowRespinTrigerEffect();
                if (m_uiWitchLevel != null)
                {
		            m_uiWitchLevel.ShowReSpinInfo(true);
                }
                LeanTween.delayedCall(fDelay, () =>
                {
                    OnSplashHide(5);
                    m_bUIState = false;
                    OldLevelAudioManager.LoadAndPlayRespinGameMusic();

                    HideRespinTrigerEffect();
                });
            }
            else if (splash == SplashType.ReSpinEnd)
            {
                // Clears SplashCount slot 6, the sticky symbols and both re-spin counters, in
                // memory and in saved data. It then loads free or base game music depending on
                // whether free spins are active; only the base game path re-enables the buttons.
                OnSplashHide(6);
                btnSpin.interactable = true;
                m_slotsGame.resetStickySymbols();

                int nSumBigValue = 0;
                m_slotsGame.gameResult.ReSpinCount = 0;
                m_slotsGame.gameResult.ReSpinTotalCount = nSumBigValue;
                OldLevelCommonFunc.setReSpinCount(nSumBigValue);
                if (m_uiWitchLevel != null)
                {
                    m_uiWitchLevel.ShowReSpinInfo(false);
                    WitchFunc.m_nBigValueMagicBalls = 0;
                }                
                
                bool bInFreeSpinFlag = m_slotsGame.gameResult.InFreeSpin();
                if (bInFreeSpinFlag)
                {
                    OldLevelAudioManager.LoadFreeGameMusic();
                }
                else
                {
                    OldLevelAudioManager.LoadBaseGameMusic();
                    ButtonEnable(true);
                }
            }
            else if (splash == SplashType.Bonus)
            {
                m_ButtonStatusCallback.Invoke(0);

                // Bonus intro delay: 3.2 s, or 2.2 s on Arab. When m_bResetGameBonusFlag is set,
                // the scatter highlight is skipped, the flag is cleared, and Ocean drops to 1.0 s.
                float fDelay = 3.2f;

                if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Arab)
                {
                    fDelay = 2.2f;
                }

                if (!m_slotsGame.m_bResetGameBonusFlag)
                {
                    ShowScatterBonusEffect(splash);
                }
                else
                {
                    m_slotsGame.m_bResetGameBonusFlag = false;
                    if (m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Ocean)
                    {
                        fDelay = 1.0f;
                    }
                }                

                StartCoroutine(delayShowBonusGameBegin(fDelay));
            }
            else if (splash == SplashType.BonusGameEnd)
            {
                bool bIrishLevelFlag = m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Irish;
                bool bPharaohFlag = m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Pharaoh;
                bool bLuckyVegasFlag = m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_LuckyVegas;
                bool bThreePigsFlag = m_slotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_ThreePigs;             
                 
                m_ButtonStatusCallback.Invoke(0);
                // LuckyVegas shows its end splash after 0.2 s and returns early, skipping the
                // shared sound choice below.
                if (bLuckyVegasFlag)
                {                   
                    LeanTween.delayedCall(0.2f, () =>
                    {
                        OldLevelAudioManager.PlayJackpotPopup();
                        m_uiSplashBonusGameEnd.Show(value);
                    });
                    
                    return;
                }

                if (bIrishLevelFlag || bPharaohFlag || bThreePigsFlag)
                {                   
                    OldLevelAudioManager.PlayJackpotPopup();
                }
                else
                {
                    OldLevelAudioManager.PlayBonusGamePopupEnd();
                }

                m_uiSplashBonusGameEnd.Show(value);
            }
            else if ((int)splash == 0)
            {
                // SplashType 0 shows the five- or six-of-a-kind splash according to reel count.
                // Any other reel count shows nothing.
                OldLevelAudioManager.Play5or6Kind();
                int width = m_slotsGame.Reels.Count;
                if(width == 5)
                {
                    m_uiSplash5ofKind.Show(value);
                }
                else if(width == 6)
                {
                    m_uiSplash6ofKind.Show(value);
                }
                else
                {

                }
            }
            else if (splash == SplashType.BigWin)
            {
				// The splash stays up for the big win music length plus 2 s: music of 6 s gives a
				// life of 8 s.
				m_uiSplashBigWin.m_fLife = OldLevelAudioManager.PlayBigWinMusic() + 2f;
                m_uiSplashBigWin.Show(value);
                m_ButtonStatusCallback.Invoke(0);
            }
            else if (splash == SplashType.MegaWin)
            {
                m_uiSplashMegaWin.m_fLife = OldLevelAudioManager.PlayMegaWinMusic() + 2f;
                m_uiSplashMegaWin.Show(value);
                m_ButtonStatusCallback.Invoke(0);
            }
            else if (splash == SplashType.EpicWin)
            {
                // Epic win reuses the mega win music to set its splash life.
                float time = OldLevelAudioManager.PlayMegaWinMusic();
                m_uiSplashEpicWin.m_fLife = time + 2f;
                m_uiSplashEpicWin.Show(value);
                m_ButtonStatusCallback.Invoke(0);
            }
            else
            {   // for mardigras show scatter effect;
                // Unhandled types are closed at once so that SplashActive still advances.
                OnSplashHide(value);
            }
        }

        /// <summary>
        /// Marks a splash as handled: clears its SplashCount slot, adds one to SplashActive and
        /// clears InSplashShow. A negative value has no slot, so it only advances and clears.
        /// </summary>
        public void OnSplashHide(int value)
        {
            if (value < 0)
            {
                m_slotsGame.SplashActive += 1;
                m_slotsGame.InSplashShow = false;
                return;
            }
            m_slotsGame.SplashCount[value] = 0;
            m_slotsGame.SplashActive += 1;
            m_slotsGame.InSplashShow = false;
        }

        public void OnSplashEnd()
        {
        }

        /// <summary>
        /// Reports whether SplashCount slot 9 or 10 is pending; the loop bounds cover exactly those
        /// two slots.
        /// </summary>
        public bool hasSplashUI()
        {
            for (int i = 9; i < 11; ++i)
            {
                if (SlotsGame.instance.SplashCount[i] == 1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Coroutine form of OnSplashHide for non-negative values, run after an optional delay.
        /// With a delay of 0.01 s or less there is no yield, so the body completes inside the
        /// StartCoroutine call.
        /// </summary>
        public IEnumerator SlotSplashHide(int value, float fDelay)
        {
            if (fDelay > 0.01f)
            {
                yield return YieldCache.Wait(fDelay);
            }

            m_slotsGame.SplashCount[value] = 0;
            m_slotsGame.SplashActive += 1;
            m_slotsGame.InSplashShow = false;
        }

        /// <summary>
        /// Settles a finished free spin run. It zeroes the saved free spin count by adding its
        /// negative, credits the saved free spin win to the coins and zeroes that total the same
        /// way. It then refreshes the coin display over fTime, 2 s by default, adds the win to the
        /// player's win total and closes the spin in both data handlers. A saved win of 3200 is
        /// added to the coins and 3200 is subtracted from the stored total.
        /// </summary>
        public void collectFreeSpinTotalWins(float fTime=2.0f)
        {
            int m_iCurSlotType = (int)m_slotsGame.m_enumLevelType;
            int nTotalFreeSpinCount = OldLevelCommonFunc.getTotalFreeSpinCount();
            OldLevelCommonFunc.addTotalFreeSpinCount(-nTotalFreeSpinCount);
            
            double fFreeSpinWinCoins = OldLevelCommonFunc.getFreeSpinTotalWin();
            OldLevelCommonFunc.addSpinCoin(fFreeSpinWinCoins);
            // The stored total is a whole number (getFreeSpinTotalWin reads an int), so the cast
            // back to int loses nothing and the total ends at 0.
            OldLevelCommonFunc.addFreeSpinTotalWin((int)(-fFreeSpinWinCoins));
            OldLevelCommonFunc.updateCoinCountInUi(fTime);

            double fPlayerWinCoins = OldLevelCommonFunc.getPlayerWinCoins();
            fPlayerWinCoins += fFreeSpinWinCoins;
            OldLevelCommonFunc.setPlayerWinCoins(fPlayerWinCoins);

            OldLevelCommonFunc.DBHandlerEndSpin();
            OldLevelCommonFunc.LevelDataHandlerEndSpin();
        }
    }
}
