/*
 * Runs one slot level's spin cycle, keeping a deck of symbol ids laid out reel by reel with
 * RowCount cells per reel. Spin charges the bet, gets a deck from GetDeck, gives each reel its
 * rows and stops reel 0. Update then passes each landed reel's stop on to the next reel, and once
 * every reel rests it runs the level's pre-check or CheckWinEnd. CheckWinEnd scores Deck into
 * gameResult through CheckSpinWin or CheckSpinWinNoPayLine, credits and reports the win, and has
 * ShowSpinResult mark the SplashCount steps that UpdateSplash walks frame by frame through the
 * callbacks. Per-level static helpers replace or adjust steps through switches on m_enumLevelType.
 * Simulation runs the same deck and win path with the simulation flag set and a bet of 1, then
 * logs a return rate.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DalnoTo
{
    /// <summary>
    /// What Spin() returns. InSpin means a spin is still running or the first Update has not yet
    /// set up the reels. NoGold means a paid spin would cost more coins than the player holds.
    /// </summary>
    public enum SlotReturnCode
    {
        OK = 0,
        InSpin,
        NoGold,
    }

    /// <summary>
    /// The slot machine of a level: reels, symbols, lines, the deck of each spin, the win check and
    /// the splash sequence after it. The component sits on the level prefab's LevelData node.
    /// </summary>
    public class SlotsGame : MonoBehaviour
    {
        /// <summary>
        /// Awake sets this to the component that woke last. The level helpers and
        /// initReelsAndResume reach the running game through it. Simulation reads it again after
        /// RedHat's run, because that run can replace it.
        /// </summary>
        public static SlotsGame instance = null;

        // win / total bet at which the big, mega and epic win splashes show
        public const float BIGWIN_RATE = 10f;
        public const float MEGAWIN_RATE = 25f;
        public const float EPICWIN_RATE = 50f;

        #region level data
        public enumLEVELTYPE m_enumLevelType;
        /// <summary>
        /// The reel order is the column order of Deck and of each line's Slots: reel i owns the
        /// deck cells from RowCount*i to RowCount*i+RowCount-1.
        /// </summary>
        public List<SlotsReel> Reels = new List<SlotsReel>();
        /// <summary>
        /// A symbol's index in this list is the id stored in Deck, in the reels' m_curSymbolIds and
        /// in win items. The lookups by type return the first match, so a repeated type resolves to
        /// its lowest index.
        /// </summary>
        public List<Symbol> Symbols = new List<Symbol>();
        /// <summary>
        /// Each line's Slots[j] is its row on reel j. checkPayLines splits the total bet evenly
        /// over Lines.Count.
        /// </summary>
        public List<Line> Lines = new List<Line>();
        /// <summary>
        /// Rows per reel in Deck, where a cell index is RowCount*reel+row. With 3 rows, reel 2 row
        /// 1 is cell 7. Win counts read only rows below the reel's own m_nReelRow.
        /// </summary>
        public int RowCount = 3;

        public List<int> m_listGroup0 = new List<int>();
        public List<int> m_listGroup1 = new List<int>();
        public List<int> m_listGroup2 = new List<int>();
        public List<int> m_listGroup3 = new List<int>();
        public List<int> m_listGroup4 = new List<int>();
        public List<int> m_listGroup5 = new List<int>();
        public List<int> m_listGroup6 = new List<int>();
        public List<int> m_listGroup7 = new List<int>();
        public List<int> m_listGroup8 = new List<int>();
        public List<int> m_listGroup9 = new List<int>();

        /// <summary>
        /// m_fSymbolHeight is the vertical step between symbol slots that initPositionParam lays
        /// out.
        /// </summary>
        public float m_fSymbolWidth = 100f;
        public float m_fSymbolHeight = 100f;
        public float DampingHeight = 20f;
        /// <summary>
        /// initReelSiblingIndex moves this after all reels, so the sticky symbols under it draw
        /// above the reel faces.
        /// </summary>
        public GameObject m_goStickySymbolsDir;
        /// <summary>
        /// One background per reel, by reel index. initReelBGPosition aligns each one to its reel.
        /// </summary>
        public List<GameObject> m_listReelBG = new List<GameObject>();
        #endregion

        #region return rate and simulation
        public bool m_bReturnRateEnable = false;
        public float m_fReturnRate300 = 0f;
        public float m_fReturnRate140 = 0f;
        public float m_fReturnRate50 = 0f;
        public float m_fReturnRate70 = 0f;
        public int m_nReturnRateBaseRandom = 0;

        /// <summary>
        /// When above zero, the first Update runs Simulation for this many spins and then sets it
        /// back to 0.
        /// </summary>
        public int m_SimulationCount = 0;
        /// <summary>
        /// Null makes genericSimulation cycle through the tiers. Any other value runs the whole
        /// simulation at that one tier.
        /// </summary>
        public enumReturnRateTYPE m_enumSimRateType = enumReturnRateTYPE.enumReturnType_Null;
        public bool m_bSimulationSetMaxCoin = false;
        public int m_nSimulationMaxCoins = 0;
        public int m_nSimulationCoin0Count = 0;
        #endregion

        #region runtime
        [HideInInspector]
        public List<int> Deck = new List<int>();
        [HideInInspector]
        public GameResult gameResult;
        [HideInInspector]
        public GameResult resultTest;
        [HideInInspector]
        public SlotsRandomChoice[] choice;
        [HideInInspector]
        public SlotsStackedChoice[] m_stackedChoice;
        [HideInInspector]
        public enumReturnRateTYPE m_enumReturnRateType = enumReturnRateTYPE.enumReturnType_Normal;
        [HideInInspector]
        public enumReturnRateTYPE m_enumPreReturnRateType = enumReturnRateTYPE.enumReturnType_Null;

        [HideInInspector]
        public float Acceleration;
        [HideInInspector]
        public float SpeedMax;
        [HideInInspector]
        public float RotateDistance = 1500f;
        /// <summary>
        /// The y position of reel 0, read once in initPositionParam. Every reel and background is
        /// aligned to it, and getReelBGPosByReelID reports it.
        /// </summary>
        [HideInInspector]
        public float m_fCentBoardY;

        [HideInInspector]
        public bool InSpin = false;
        [HideInInspector]
        public bool InResult = false;
        [HideInInspector]
        public bool InSplashShow = false;
        [HideInInspector]
        public int SplashActive = -1;
        [HideInInspector]
        public int[] SplashCount = new int[11];

        /// <summary>
        /// Set while a level animation must finish before the spin counts as ended. Update waits on
        /// it, Spinable refuses, and CheckWinEnd clears it.
        /// </summary>
        [HideInInspector]
        public bool m_bAnimationTime = false;
        /// <summary>
        /// Like m_bAnimationTime, for the gem flight. It also keeps ShowSpinResult from running the
        /// reel-stop audio.
        /// </summary>
        [HideInInspector]
        public bool m_bArabGemFlyTime = false;
        /// <summary>
        /// delayRedHatChangeScatterToStickyWolf clears this once the wolf is placed.
        /// </summary>
        [HideInInspector]
        public bool m_bCoinAniTimeFlag = false;
        [HideInInspector]
        public bool m_bShowWinLines = false;
        /// <summary>
        /// Set while the win lines show. The lines step waits until m_fDelaySpinTime has passed, or
        /// until something clears this flag.
        /// </summary>
        [HideInInspector]
        public bool m_bInSplashShowAllWinLines = false;
        /// <summary>
        /// resumeGameResult sets this and the flag below to mark a restored bonus game or a
        /// restored free-spin start.
        /// </summary>
        [HideInInspector]
        public bool m_bResetGameBonusFlag = false;
        [HideInInspector]
        public bool m_bResetGameMardigrasFlag = false;

        [HideInInspector]
        public Dictionary<int, MultiClipEffectObj> m_mapMultiClipEffects = new Dictionary<int, MultiClipEffectObj>();

        /// <summary>
        /// CheckWinEnd skips this when the spin starts a bonus game or the Mardigras wheel.
        /// </summary>
        [HideInInspector]
        public UnityEvent SpinEndCallback;
        [HideInInspector]
        public UnityEvent SplashEndCallback;
        /// <summary>
        /// Invoked once, in the first Update after Spin, so the spin button turns into stop while
        /// the reels run.
        /// </summary>
        [HideInInspector]
        public UnityEvent m_SpinSwitchStopCallback;
        /// <summary>
        /// Invoked with the reel index, once per reel per spin, in reel order.
        /// </summary>
        [HideInInspector]
        public IntEvent ReelStopCallback;
        /// <summary>
        /// Invoked with the step index when UpdateSplash opens a splash step other than the win
        /// lines.
        /// </summary>
        [HideInInspector]
        public IntEvent SplashShowCallback;
        #endregion

        /// <summary>
        /// Set in the first Update, after initReelsAndResume. Spin and Spinable refuse to run
        /// before it is set.
        /// </summary>
        private bool m_bInitFlag = false;
        /// <summary>
        /// Lets Start skip initPositionParam when something has already called it.
        /// </summary>
        private bool m_bPositionInitFlag = false;
        /// <summary>
        /// True only inside Simulation. It makes the win checks tally instead of touching saved
        /// data or UI, and it makes GetDeck skip the Rate300 rescue and the debug scatter changes.
        /// </summary>
        private bool m_bSimulationFlag = false;
        /// <summary>
        /// Set by the win checks when a bonus game starts (Arab gem coins, three Ocean bonus
        /// symbols). CheckWinEnd and ShowSpinResult read it, and Spin clears it.
        /// </summary>
        private bool m_bBonusTriggerFlag = false;
        /// <summary>
        /// The respin state at the start of the spin. ShowSpinResult compares it with the state
        /// afterwards to choose the ReSpin or ReSpinEnd splash.
        /// </summary>
        private bool m_bInReSpinAtSpin = false;
        /// <summary>
        /// Set by CheckSpinWinNoPayLine when a ways win covers every reel. ShowSpinResult turns it
        /// into the full-run splash.
        /// </summary>
        private bool m_bFullRunFlag = false;
        /// <summary>
        /// Makes SplashEndCallback fire once per sequence. UpdateSplash re-arms it whenever
        /// SplashActive is below 11.
        /// </summary>
        private bool m_bSplashEndFired = false;
        /// <summary>
        /// Marks that the win-lines step is the one on screen, so UpdateSplash knows it may close
        /// that step itself.
        /// </summary>
        private bool m_bLinesStepFlag = false;
        private bool m_bSwitchStopFlag = false;
        /// <summary>
        /// The Time.time before which Spinable refuses and UpdateSplash opens no new step.
        /// setDelaySpinTime only moves it later.
        /// </summary>
        private float m_fDelaySpinTime = 0f;
        /// <summary>
        /// One flag per reel, cleared in Spin. It keeps Update from passing on a reel's stop twice.
        /// </summary>
        private bool[] m_arrReelStopFired = new bool[0];
        /// <summary>
        /// The payline effects, one per deck cell. showWinCell uses these keys to skip cells it has
        /// already marked.
        /// </summary>
        private Dictionary<int, EffectObj> m_mapHitLineEffect = new Dictionary<int, EffectObj>();
        private Dictionary<int, SpineEffect> m_mapSpineEffects = new Dictionary<int, SpineEffect>();

        /// <summary>
        /// Sets up the state the rest of the class reads: the singleton, the result objects, the
        /// symbol pools, a zero-filled Deck, and the per-reel init. It restores saved progress
        /// last, once the reels exist.
        /// </summary>
        void Awake()
        {
            instance = this;
            // The serialized array can arrive at another length, and the splash code indexes steps
            // 0 to 10.
            if (SplashCount == null || SplashCount.Length != 11)
            {
                SplashCount = new int[11];
            }
            gameResult = new GameResult();
            resultTest = new GameResult();

            // Each prefab is pooled at its own size before any reel spawns symbols.
            for (int i = 0; i < Symbols.Count; i++)
            {
                if (Symbols[i].prfab != null)
                {
                    SymbolObjectPool.AddPoolItem(Symbols[i].prfab, Symbols[i].m_nPoorSize);
                }
            }

            // Holds one cell per row per reel, all set to symbol 0, so reads before the first spin
            // stay in range.
            Deck = new List<int>();
            for (int i = 0; i < RowCount * Reels.Count; i++)
            {
                Deck.Add(0);
            }

            m_arrReelStopFired = new bool[Reels.Count];
            for (int i = 0; i < Reels.Count; i++)
            {
                Reels[i].Init(this, i);
                // The id array also covers the extra symbols beyond the visible rows
                // (m_nAddSymbolNums), matching the slot count in initPositionParam.
                Reels[i].m_curSymbolIds = new int[Reels[i].m_nReelRow + Reels[i].m_nAddSymbolNums];
            }

            // Saved progress is restored only when the level data handler exists.
            if (OldLevelCommonFunc.m_LuaTableLevelDataHandler != null)
            {
                resumeGameResult();
            }
        }

        /// <summary>
        /// Takes the saved free spins, respins, gem count and bonus of this theme back into gameResult.
        /// The Lua free-spin count is the number left, the total the number awarded this session.
        /// </summary>
        void resumeGameResult()
        {
            // The count left is clamped to the range 0 to nTotal. With 10 awarded and 12 left,
            // left becomes 10, FreeSpinCount becomes 0 and the begin splash returns. With 10
            // awarded and 4 left, 6 have been played and the session resumes without a splash.
            int nTotal = OldLevelCommonFunc.getTotalFreeSpinCount();
            int nLeft = OldLevelCommonFunc.getFreeSpinCount();
            if (nTotal > 0)
            {
                if (nLeft > nTotal)
                {
                    nLeft = nTotal;
                }
                if (nLeft < 0)
                {
                    nLeft = 0;
                }
                gameResult.FreeSpinTotalCount = nTotal;
                gameResult.FreeSpinCount = nTotal - nLeft;
                gameResult.FreeSpinTotalWins = (float)OldLevelCommonFunc.getFreeSpinTotalWin();
                // GameWin restarts as the session's total free-spin win, so the end splash shows
                // that sum.
                gameResult.GameWin = gameResult.FreeSpinTotalWins;
                if (nLeft == 0)
                {
                    // the session was played out but not collected
                    SplashCount[(int)SplashType.FreeSpinEnd] = 1;
                }
                else if (gameResult.FreeSpinCount == 0)
                {
                    // left before the first free spin: show the begin splash again
                    gameResult.NewFreeSpinCount = nTotal;
                    m_bResetGameMardigrasFlag = true;
                    SplashCount[(int)SplashType.FreeSpin] = 1;
                }
            }

            // A saved respin count resumes as a fresh run of that many respins, with none played
            // yet.
            int nReSpin = OldLevelCommonFunc.getReSpinCount();
            if (nReSpin > 0)
            {
                gameResult.ReSpinCount = 0;
                gameResult.ReSpinTotalCount = nReSpin;
            }

            if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Arab)
            {
                gameResult.m_nArabLevelGemNum = OldLevelCommonFunc.GetCollectNum();
            }

            // Only Ocean and Arab restore a pending bonus. m_bBonusStartFlag keeps Spinable false
            // until the bonus flow clears it.
            bool bBonusLevel = m_enumLevelType == enumLEVELTYPE.enumLevelType_Ocean || m_enumLevelType == enumLEVELTYPE.enumLevelType_Arab;
            if (bBonusLevel && OldLevelCommonFunc.getBonusGameFlag())
            {
                m_bResetGameBonusFlag = true;
                gameResult.m_bBonusStartFlag = true;
                SplashCount[(int)SplashType.Bonus] = 1;
            }
        }

        /// <summary>
        /// Runs after every Awake. It places the reels, resets Witch's state and builds the symbol
        /// pickers, so the first Update can draw and spin.
        /// </summary>
        void Start()
        {
            if (!m_bPositionInitFlag)
            {
                initPositionParam();
            }
            if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch)
            {
                WitchFunc.resetWitchParam();
            }
            // selectChoice picks the tables for the current return-rate tier. If that leaves no
            // pickers, the Normal tier is built instead.
            if (choice == null && m_stackedChoice == null)
            {
                ChoiceCommonFunc.selectChoice();
                // a tier the tables don't know falls back to Normal
                if (choice == null && m_stackedChoice == null)
                {
                    m_enumReturnRateType = enumReturnRateTYPE.enumReturnType_Normal;
                    ChoiceCommonFunc.CreateChoice();
                }
            }
        }

        /// <summary>
        /// Runs in the first Update, after every Start: the scene's level UIs and the spin button
        /// exist then.
        /// </summary>
        void initReelsAndResume()
        {
            // Alice, RedHat and Troy fill their reels through their own helpers. Every other level
            // fills each reel at random.
            bool bOwnRandomFill = m_enumLevelType == enumLEVELTYPE.enumLevelType_Alice || m_enumLevelType == enumLEVELTYPE.enumLevelType_RedHat
                || m_enumLevelType == enumLEVELTYPE.enumLevelType_Troy;
            if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Alice)
            {
                AliceFunc.SetRandomSymbolToReel();
            }
            else if (m_enumLevelType == enumLEVELTYPE.enumLevelType_RedHat)
            {
                RedHatFunc.SetRandomSymbolToReel();
            }
            else if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Troy)
            {
                TroyFunc.SetRandomSymbolToReel();
            }
            if (!bOwnRandomFill)
            {
                for (int i = 0; i < Reels.Count; i++)
                {
                    Reels[i].SetSymbolRandom();
                }
            }
            // Deck is made to mirror the faces now on screen, so lookups and the Witch block check
            // read the shown symbols before the first spin.
            for (int i = 0; i < Reels.Count; i++)
            {
                for (int j = 0; j < Reels[i].m_nReelRow && j < RowCount; j++)
                {
                    Deck[RowCount * i + j] = Reels[i].m_curSymbolIds[j];
                }
            }
            if (m_SimulationCount > 0)
            {
                Simulation();
                // RedHat's run swaps in new LevelData, whose first Update must not run it again
                instance.m_SimulationCount = 0;
            }

            // Restores the free-spin look only once at least one free spin has been played. A
            // session restored at zero played spins gets the begin splash instead.
            bool bInFreeSpin = gameResult.HasFreeSpin();
            if (bInFreeSpin && gameResult.FreeSpinCount > 0)
            {
                if (m_enumLevelType == enumLEVELTYPE.enumLevelType_GodOfWealth)
                {
                    // Fills the whole last reel with wild, hidden rows included, matching what
                    // checkGenericDeck puts in the deck during GodOfWealth free spins.
                    int nLastReel = Reels.Count - 1;
                    int nWildId = GetSymbolIdxByType(SymbolType.Wild);
                    for (int i = 0; i < Reels[nLastReel].m_nReelRow + Reels[nLastReel].m_nAddSymbolNums; i++)
                    {
                        Reels[nLastReel].SetSymbol(i, nWildId);
                        Reels[nLastReel].m_curSymbolIds[i] = nWildId;
                    }
                }
                if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Alice)
                {
                    AliceFunc.recoverStickySymbols();
                }
                if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Pixie)
                {
                    FreeSpinWildSel.initWildPixieSymbolType();
                }
                if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch)
                {
                    SceneSlotGame.instance.m_uiWitchLevel.initReel123SymbolsFromNormalToFreeSpin();
                }
                SceneSlotGame.instance.ShowFreeSpinUI(true);
            }
            if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Alice && bInFreeSpin && AliceFunc.m_AliceData.nFreeSpinType == 0)
            {
                // the x3 of AliceFunc.freeSpinBegin lives in gameResult only
                gameResult.m_fWinMultiple = 3f;
            }
            if (m_enumLevelType == enumLEVELTYPE.enumLevelType_RedHat && RedHatFunc.m_bRecoverStickyFlag)
            {
                RedHatFunc.m_bRecoverStickyFlag = false;
                RedHatFunc.recoverStickySymbols();
            }
            if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch && gameResult.InReSpin())
            {
                WitchFunc.initStickyMagicBallInfoFromDBdata();
            }
            if (m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Mardigras && OldLevelCommonFunc.getBonusGameFlag())
            {
                SceneSlotGame.instance.m_uiMardigrasLevel.handleOldWheelRotate(gameResult);
            }
        }

        /// <summary>
        /// Runs the first-frame init, watches the reels stop one after another, and starts the win
        /// check. It advances the splash sequence every frame.
        /// </summary>
        void Update()
        {
            if (!m_bInitFlag)
            {
                m_bInitFlag = true;
                initReelsAndResume();
            }

            if (InSpin)
            {
                // the spin button turns into stop once the reels run, not in the frame of the click
                if (m_bSwitchStopFlag)
                {
                    m_bSwitchStopFlag = false;
                    if (m_SpinSwitchStopCallback != null)
                    {
                        m_SpinSwitchStopCallback.Invoke();
                    }
                }
                // Reels stop left to right. The loop quits at the first reel that is neither
                // complete nor, on Mardigras, landed. Each reel seen stopped for the first time
                // stops the next reel and reports its own index. With 5 reels, Spin stops reel 0,
                // and the frame that finds reel 0 complete stops reel 1 and reports 0.
                bool bAllStop = true;
                for (int i = 0; i < Reels.Count; i++)
                {
                    // Mardigras takes a reel's stop as it lands, while the next reel may still be lengthened
                    bool bLanded = m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Mardigras && Reels[i].Speed <= 0f;
                    if (!Reels[i].Completed() && !bLanded)
                    {
                        bAllStop = false;
                        break;
                    }
                    if (!m_arrReelStopFired[i])
                    {
                        m_arrReelStopFired[i] = true;
                        // a reel that a level froze (isStopReel) never passes the stop on itself
                        if (i + 1 < Reels.Count)
                        {
                            Reels[i + 1].Stop();
                        }
                        if (ReelStopCallback != null)
                        {
                            ReelStopCallback.Invoke(i);
                        }
                    }
                    // A stopped reel that is still playing its landing animation keeps the spin
                    // open.
                    if (Reels[i].m_bReelAniPlaying || !Reels[i].Completed())
                    {
                        bAllStop = false;
                    }
                }
                // InSpin is cleared before PreCheckWin, so a later frame cannot start the win
                // check twice.
                if (bAllStop && !m_bAnimationTime && !m_bArabGemFlyTime)
                {
                    InSpin = false;
                    PreCheckWin();
                }
            }

            UpdateSplash();
        }

        #region lookups
        /// <summary>
        /// The index is used unchecked, so -1 from a failed lookup is out of range here.
        /// </summary>
        public Symbol GetSymbol(int nIndex)
        {
            return Symbols[nIndex];
        }

        /// <summary>
        /// Returns the first symbol of the type, or -1 when none exists.
        /// </summary>
        public int GetSymbolIdxByType(SymbolType type)
        {
            for (int i = 0; i < Symbols.Count; i++)
            {
                if (Symbols[i].type == type)
                {
                    return i;
                }
            }
            return -1;
        }

        public Symbol GetSymbolByType(SymbolType type)
        {
            int nIndex = GetSymbolIdxByType(type);
            if (nIndex < 0)
            {
                return null;
            }
            return Symbols[nIndex];
        }

        /// <summary>
        /// Both the type and the kind tag must match. The tag is compared as an ordinal string.
        /// </summary>
        public int GetSymbolIdByTypeAndKindTag(SymbolType type, string strKindTag)
        {
            for (int i = 0; i < Symbols.Count; i++)
            {
                if (Symbols[i].type == type && Symbols[i].m_strKindTag == strKindTag)
                {
                    return i;
                }
            }
            return -1;
        }

        public Line GetLine(int nIndex)
        {
            return Lines[nIndex];
        }

        /// <summary>
        /// True for the same id, for a wild standing in for a normal symbol, and for two symbols that
        /// share a kind tag (AnyBar, Any7, a NormalDouble and its Normal).
        /// </summary>
        public bool isSamekindSymbol(int nSrcIdx, int nIdx)
        {
            // Equal ids match before the range check, so -1 against -1 counts as the same kind.
            if (nSrcIdx == nIdx)
            {
                return true;
            }
            if (nSrcIdx < 0 || nIdx < 0)
            {
                return false;
            }
            Symbol src = GetSymbol(nSrcIdx);
            Symbol dst = GetSymbol(nIdx);
            // The match runs one way: a wild in the second place stands in for a normal first
            // symbol, but a wild first symbol does not match a normal second one.
            if (dst.IsWild() && src.IsNormalSymbol())
            {
                return true;
            }
            // An empty or null kind tag never matches by tag.
            if (!string.IsNullOrEmpty(src.m_strKindTag) && src.m_strKindTag == dst.m_strKindTag)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts only the visible rows of each reel, capped at RowCount. deck must hold RowCount
        /// cells per reel.
        /// </summary>
        public int GetResultSymbolCount(List<int> deck, SymbolType type)
        {
            int nCount = 0;
            for (int i = 0; i < Reels.Count; i++)
            {
                for (int j = 0; j < Reels[i].m_nReelRow && j < RowCount; j++)
                {
                    if (GetSymbol(deck[RowCount * i + j]).type == type)
                    {
                        nCount++;
                    }
                }
            }
            return nCount;
        }
        #endregion

        #region layout
        /// <summary>
        /// Puts every reel at reel 0's height and stacks its symbol slots upward from a bottom
        /// chosen so the visible rows sit centred on the reel. With 3 rows of height 100, the slots
        /// sit at -100, 0 and 100, and an extra hidden symbol sits at 200.
        /// </summary>
        public void initPositionParam()
        {
            m_bPositionInitFlag = true;
            if (Reels.Count > 0)
            {
                m_fCentBoardY = Reels[0].transform.localPosition.y;
            }
            for (int i = 0; i < Reels.Count; i++)
            {
                SlotsReel reel = Reels[i];
                Vector3 vReelPos = reel.transform.localPosition;
                reel.transform.localPosition = new Vector3(vReelPos.x, m_fCentBoardY, vReelPos.z);
                float fBottomY = -(reel.m_nReelRow - 1) * 0.5f * m_fSymbolHeight;
                int nCount = reel.m_nReelRow + reel.m_nAddSymbolNums;
                // The slot array is reallocated only when its length differs from rows plus extra
                // symbols.
                if (reel.SymbolPos == null || reel.SymbolPos.Length != nCount)
                {
                    reel.SymbolPos = new Vector3[nCount];
                }
                for (int k = 0; k < nCount; k++)
                {
                    reel.SymbolPos[k] = new Vector3(0, fBottomY + k * m_fSymbolHeight, 0);
                    // Symbols that have not spawned yet keep no transform, so only the positions
                    // are stored for them.
                    if (reel.Symbols != null && k < reel.Symbols.Length && reel.Symbols[k] != null)
                    {
                        reel.Symbols[k].transform.localPosition = reel.SymbolPos[k];
                    }
                }
            }
        }

        /// <summary>
        /// Moves each background to its reel's x and the board's centre height, keeping its own z.
        /// Backgrounds beyond the reel count, or null ones, are left alone.
        /// </summary>
        public void initReelBGPosition()
        {
            for (int i = 0; i < m_listReelBG.Count && i < Reels.Count; i++)
            {
                if (m_listReelBG[i] == null)
                {
                    continue;
                }
                Vector3 vPos = m_listReelBG[i].transform.localPosition;
                m_listReelBG[i].transform.localPosition = new Vector3(Reels[i].transform.localPosition.x, m_fCentBoardY, vPos.z);
            }
        }

        /// <summary>
        /// Reorders the siblings so the reels come after their earlier siblings and the
        /// sticky-symbol node comes last of all, which draws it on top.
        /// </summary>
        public void initReelSiblingIndex()
        {
            for (int i = 0; i < Reels.Count; i++)
            {
                Reels[i].transform.SetAsLastSibling();
            }
            if (m_goStickySymbolsDir != null)
            {
                m_goStickySymbolsDir.transform.SetAsLastSibling();
            }
        }

        /// <summary>
        /// Clamps the id to a valid reel, so an id of 7 on 5 reels uses reel 4. It returns the
        /// reel's centre in the parent's space by adding this object's own local position.
        /// </summary>
        public Vector2 getReelBGPosByReelID(int nReelID)
        {
            if (nReelID >= Reels.Count)
            {
                nReelID = Reels.Count - 1;
            }
            if (nReelID < 0)
            {
                nReelID = 0;
            }
            Vector2 vReelPos = new Vector2(Reels[nReelID].transform.localPosition.x, m_fCentBoardY);
            return vReelPos + (Vector2)transform.localPosition;
        }

        /// <summary>
        /// Travel after Stop(): reel 0 runs the full distance; the others are stopped by the reel
        /// before them, so a short run keeps them from lagging.
        /// </summary>
        public float getReelRotateDistance(int nReelID)
        {
            if (nReelID == 0)
            {
                return RotateDistance;
            }
            // With the default 1500, reel 0 runs 1500 and each later reel runs 300.
            return RotateDistance * 0.2f;
        }

        /// <summary>
        /// Falls back to the first entry of the bet list when no positive current bet is saved, so
        /// that list must not be empty.
        /// </summary>
        public void TotalBetSet()
        {
            int nTotalBet = OldLevelCommonFunc.GetCurTotalBet();
            if (nTotalBet <= 0)
            {
                List<int> listTotalBet = OldLevelCommonFunc.getTotalBetList();
                nTotalBet = listTotalBet[0];
            }
            SceneSlotGame.instance.m_nTotalBet = nTotalBet;
        }
        #endregion

        #region spin
        /// <summary>
        /// The order of checks is: set up and idle, no bonus start or open UI, the delay passed,
        /// and no blocking splash. Any failure returns false.
        /// </summary>
        public bool Spinable()
        {
            if (!m_bInitFlag || InSpin || m_bAnimationTime || m_bArabGemFlyTime)
            {
                return false;
            }
            if (gameResult.m_bBonusStartFlag || SceneSlotGame.m_bUIState)
            {
                return false;
            }
            if (Time.time < m_fDelaySpinTime)
            {
                return false;
            }
            // a splash other than the win lines is still to come or showing
            if (InResult && SplashActive >= 0 && SplashActive < 11)
            {
                if (InSplashShow && SplashActive != (int)SplashType.Normal)
                {
                    return false;
                }
                // Only steps from the current one onward matter. A pending win-lines step does not
                // block, so a player can spin through the lines.
                for (int i = SplashActive; i < 11; i++)
                {
                    if (SplashCount[i] == 1 && i != (int)SplashType.Normal)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Charges a paid spin, resets the per-spin state, starts every reel, draws the result deck
        /// and applies it to the reels, then stops reel 0. Update chains the remaining stops.
        /// </summary>
        public SlotReturnCode Spin()
        {
            if (InSpin || !m_bInitFlag)
            {
                return SlotReturnCode.InSpin;
            }

            int nTotalBet = SceneSlotGame.instance.m_nTotalBet;
            // The coin check runs before any state changes, so a NoGold return leaves the game
            // untouched.
            bool bPaidSpin = !gameResult.HasFreeSpin() && !gameResult.HasReSpin();
            if (bPaidSpin && OldLevelCommonFunc.getCoin() < nTotalBet)
            {
                return SlotReturnCode.NoGold;
            }

            // When gameResult.Spin returns true, the sticky symbols are cleared along with Alice's
            // session data.
            if (gameResult.Spin())
            {
                resetStickySymbols();
                if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Alice)
                {
                    // the picked type and the sticky reels end with their session, as in AliceFunc.Simulation
                    AliceFunc.m_AliceData.nFreeSpinType = (int)AliceFreeSpinType.None;
                    AliceFunc.m_AliceData.listStickyAliceKey.Clear();
                    AliceFunc.SaveAliceData();
                }
            }
            // Free-spin and respin state are read again after gameResult.Spin, and the charge
            // below uses this new state.
            bool bFreeSpin = gameResult.HasFreeSpin();
            bPaidSpin = !bFreeSpin && !gameResult.HasReSpin();
            if (bPaidSpin)
            {
                OldLevelCommonFunc.addCoin(-nTotalBet);
                double fUseCoins = OldLevelCommonFunc.getPlayerUseCoins();
                OldLevelCommonFunc.setPlayerUseCoins(fUseCoins + nTotalBet);
                OldLevelCommonFunc.onSpinSlots();
            }

            // The per-spin flags and the splash steps are reset before the reels move, so nothing
            // from the last result carries into this spin.
            InSpin = true;
            InResult = false;
            InSplashShow = false;
            Array.Clear(SplashCount, 0, SplashCount.Length);
            m_bBonusTriggerFlag = false;
            m_bFullRunFlag = false;
            m_bInReSpinAtSpin = gameResult.InReSpin();
            LevelCommonFunctions.m_listChangeToWildAniSymbols.Clear();
            for (int i = 0; i < m_arrReelStopFired.Length; i++)
            {
                m_arrReelStopFired[i] = false;
            }

            // Every reel starts spinning before the deck is drawn. ApplyResult then gives each
            // reel the rows it must land on.
            for (int i = 0; i < Reels.Count; i++)
            {
                Reels[i].Spin();
            }

            Deck = GetDeck(bFreeSpin);

            for (int i = 0; i < Reels.Count; i++)
            {
                // Each reel takes only its own visible rows, from cell RowCount*i+k for k below
                // m_nReelRow.
                int[] arrValues = new int[Reels[i].m_nReelRow];
                for (int k = 0; k < arrValues.Length; k++)
                {
                    arrValues[k] = Deck[RowCount * i + k];
                }
                Reels[i].ApplyResult(arrValues);
            }
            // Only reel 0 gets a stop here. Update passes the stop to each next reel as the one
            // before it lands.
            Reels[0].Stop();
            m_bSwitchStopFlag = true;
            return SlotReturnCode.OK;
        }

        /// <summary>
        /// The level's own deck, or a draw from the reel weights followed by the level's deck rules.
        /// </summary>
        public List<int> GetDeck(bool bFreeSpinFlag)
        {
            List<int> deck = null;
            switch (m_enumLevelType)
            {
                case enumLEVELTYPE.enumLevelType_Alice:
                    deck = AliceFunc.GetDeck(bFreeSpinFlag);
                    break;
                case enumLEVELTYPE.enumLevelType_Troy:
                    deck = TroyFunc.GetDeck(bFreeSpinFlag);
                    break;
                case enumLEVELTYPE.enumLevelType_India:
                    deck = IndiaFunc.GetDeck(bFreeSpinFlag);
                    break;
                case enumLEVELTYPE.enumLevelType_3X3_Irish:
                    deck = IrishFunc.GetDeck(bFreeSpinFlag);
                    break;
                case enumLEVELTYPE.enumLevelType_LuckyVegas:
                    deck = LuckyVegasFunc.GetDeck(bFreeSpinFlag);
                    break;
                case enumLEVELTYPE.enumLevelType_3X3_Mardigras:
                    deck = MardigrasFunc.GetDeck(bFreeSpinFlag);
                    break;
                case enumLEVELTYPE.enumLevelType_RedHat:
                    deck = RedHatFunc.GetDeck(bFreeSpinFlag);
                    break;
                case enumLEVELTYPE.enumLevelType_ThreePigs:
                    deck = ThreePigsFunc.GetDeck(bFreeSpinFlag);
                    break;
                case enumLEVELTYPE.enumLevelType_TigerDragon:
                    deck = TigerDragonFunc.GetDeck(bFreeSpinFlag);
                    break;
                case enumLEVELTYPE.enumLevelType_TigerDragonTestVideo:
                    if (SceneSlotGame.instance.m_uiTigerDragonTestVideoLevel != null)
                    {
                        deck = SceneSlotGame.instance.m_uiTigerDragonTestVideoLevel.GetDeck_TestVideo();
                    }
                    else
                    {
                        deck = TigerDragonTestVideoFunc.GetDeck(bFreeSpinFlag);
                    }
                    break;
                case enumLEVELTYPE.enumLevelType_FarmTestVideo:
                    deck = SceneSlotGame.instance.m_uiFarmTestVideoLevel.GetDeck_TestVideo();
                    break;
                case enumLEVELTYPE.enumLevelType_Witch:
                    deck = WitchFunc.GetDeck(bFreeSpinFlag);
                    if (bFreeSpinFlag)
                    {
                        // one 3x3 block may drop per free spin (the respins keep theirs)
                        if (!gameResult.InReSpin())
                        {
                            WitchFunc.resetWitchParam();
                        }
                        WitchFunc.CheckWitch3X3BigSymbol(ref deck);
                    }
                    break;
                default:
                    deck = getRandomDeck();
                    checkGenericDeck(ref deck, bFreeSpinFlag);
                    break;
            }

            // The jackpot element check runs on every level's deck, after the level-specific
            // rules.
            LevelCommonFunctions.checkJackPotElem(ref deck, m_bSimulationFlag);
            if (m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Mardigras)
            {
                MardigrasFunc.errorCheck(ref deck);
            }
            // the 300 tier turns a share of the losing decks into small wins
            if (!m_bSimulationFlag && m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate300 && LevelCommonFunctions.IsWin0Deck(ref deck))
            {
                // A uniform draw below the Rate300 probability turns this losing deck into a small
                // win.
                if (UnityEngine.Random.Range(0f, 1f) < OldLevelCommonFunc.getReturnRate300Prob())
                {
                    LevelCommonFunctions.modifyWin0Deck(ref deck);
                }
            }
            return deck;
        }

        /// <summary>
        /// Builds the deck reel by reel, RowCount cells per reel. Each cell is an independent draw
        /// from its reel's weights, or from the stacked picker. A negative pick becomes symbol 0.
        /// </summary>
        List<int> getRandomDeck()
        {
            List<int> deck = new List<int>();
            bool bStacked = LevelCommonFunctions.isStackedLevel();
            if (bStacked)
            {
                // The stacked pickers are refreshed once per deck, before any cell is drawn.
                ChoiceCommonFunc.RefreshReelSymbolID();
            }
            for (int i = 0; i < Reels.Count; i++)
            {
                for (int j = 0; j < RowCount; j++)
                {
                    int nSymbolID = 0;
                    if (bStacked)
                    {
                        nSymbolID = m_stackedChoice[i].Choice();
                    }
                    else
                    {
                        // The integer Range excludes its maximum, so the draw falls between 0 and
                        // ValueTotal-1.
                        int nRand = UnityEngine.Random.Range(0, choice[i].ValueTotal);
                        nSymbolID = choice[i].Choice(nRand);
                    }
                    if (nSymbolID < 0)
                    {
                        nSymbolID = 0;
                    }
                    deck.Add(nSymbolID);
                }
            }
            return deck;
        }

        /// <summary>
        /// Applies the generic deck rules in order: big-symbol placement, the level's own changes,
        /// debug scatters, one scatter per reel, and GodOfWealth's free-spin wild reel. Later rules
        /// can overwrite earlier ones.
        /// </summary>
        void checkGenericDeck(ref List<int> deck, bool bFreeSpinFlag)
        {
            LevelCommonFunctions.checkBigSymbolIdxDeckResult(ref deck);
            switch (m_enumLevelType)
            {
                case enumLEVELTYPE.enumLevelType_GodOfWealth:
                    GodOfWealthFunc.checkGodOfWealthDeck_2WildNoScatter(ref deck);
                    break;
                case enumLEVELTYPE.enumLevelType_Farm:
                    FarmFunc.CheckStickyReelNoWild(ref deck);
                    break;
                case enumLEVELTYPE.enumLevelType_Ocean:
                    OceanFunc.ModifyTestDeck(ref deck);
                    OceanFunc.checkOceanDeck_Reel2NoWildScatter(ref deck);
                    if (bFreeSpinFlag)
                    {
                        // in free spins a wild off the middle reel may be a 3X (5%) or 2X (10%) wild, as on the reels
                        for (int k = 0; k < deck.Count; k++)
                        {
                            if (k / RowCount == 2 || GetSymbol(deck[k]).type != SymbolType.Wild)
                            {
                                continue;
                            }
                            // The draw runs from 0 to 99: 0 to 4 gives 3X, 5 to 14 gives 2X, and
                            // 15 or more keeps the plain wild. The check above skips reel 2
                            // because k / RowCount is the reel; with RowCount 3, cell 7 is on reel
                            // 2.
                            int nRan = UnityEngine.Random.Range(0, 100);
                            if (nRan < 5)
                            {
                                deck[k] = GetSymbolIdxByType(SymbolType.Wild3X);
                            }
                            else if (nRan < 15)
                            {
                                deck[k] = GetSymbolIdxByType(SymbolType.Wild2X);
                            }
                        }
                    }
                    break;
                case enumLEVELTYPE.enumLevelType_Arab:
                    // each spin draws the reels' gems anew
                    ArabGemData.s_mapStackedArabGemInfo.Clear();
                    ArabFunc.ModifyTestDeck(ref deck);
                    if (bFreeSpinFlag)
                    {
                        ArabFunc.CheckFreeSpinNoScatter(ref deck);
                        // the middle reel is all wild in free spins
                        for (int j = 0; j < RowCount; j++)
                        {
                            // Fills reel 2's cells, RowCount*2 onward, with the first wild symbol.
                            deck[RowCount * 2 + j] = GetSymbolIdxByType(SymbolType.Wild);
                        }
                    }
                    break;
                case enumLEVELTYPE.enumLevelType_WildAfrica:
                    AfricaFunc.ModifyTestDeck(ref deck);
                    AfricaFunc.CheckSuperMegaWinData(ref deck);
                    break;
                case enumLEVELTYPE.enumLevelType_Pixie:
                    PixieFunc.ModifyTestDeck(ref deck);
                    break;
                default:
                    break;
            }
            // debug builds force the scatters of Farm and GodOfWealth, as the levels' test decks do
            if (!OldLevelCommonFunc.RELEASE_VERSION && !m_bSimulationFlag)
            {
                LevelCommonFunctions.modifyScatterDeck(ref deck);
            }
            // The one-scatter-per-reel rule runs after the debug scatters, so it also applies to
            // them.
            if (LevelCommonFunctions.isOnlyOneScatterInReel(m_enumLevelType))
            {
                LevelCommonFunctions.CheckDeckOneScatterInReel(ref deck);
            }
            // in free spins the last reel of GodOfWealth is all wild and does not spin
            if (m_enumLevelType == enumLEVELTYPE.enumLevelType_GodOfWealth && bFreeSpinFlag)
            {
                int nWildId = GetSymbolIdxByType(SymbolType.Wild);
                int nLastReel = Reels.Count - 1;
                for (int j = 0; j < RowCount; j++)
                {
                    deck[RowCount * nLastReel + j] = nWildId;
                }
            }
        }

        /// <summary>
        /// For the listed levels, the level's own step runs first and decides when to score. Every
        /// other level scores at once.
        /// </summary>
        void PreCheckWin()
        {
            switch (m_enumLevelType)
            {
                case enumLEVELTYPE.enumLevelType_Alice:
                    AliceFunc.PreCheckWin();
                    break;
                case enumLEVELTYPE.enumLevelType_RedHat:
                    RedHatFunc.PreCheckWin();
                    break;
                case enumLEVELTYPE.enumLevelType_ThreePigs:
                    ThreePigsFunc.PreCheckWin();
                    break;
                case enumLEVELTYPE.enumLevelType_TigerDragon:
                    TigerDragonFunc.PreCheckWin();
                    break;
                case enumLEVELTYPE.enumLevelType_TigerDragonTestVideo:
                    TigerDragonTestVideoFunc.PreCheckWin();
                    break;
                case enumLEVELTYPE.enumLevelType_Troy:
                    TroyFunc.PreCheckWin();
                    break;
                default:
                    CheckWinEnd();
                    break;
            }
        }

        /// <summary>
        /// A coroutine, so it does nothing unless started with StartCoroutine. It calls CheckWinEnd
        /// after the cached wait.
        /// </summary>
        public IEnumerator delayCallCheckWinEndFun(float fDelay)
        {
            yield return YieldCache.Wait(fDelay);
            CheckWinEnd();
        }
        #endregion

        #region win check
        /// <summary>
        /// The final win check of a spin, after the level's reveal has edited Deck: credits the win,
        /// ends the spin and starts the splash sequence.
        /// </summary>
        public void CheckWinEnd()
        {
            // Clears the animation hold first, since CheckWinEnd is where that hold ends.
            m_bAnimationTime = false;
            bool bInFreeSpin = gameResult.InFreeSpin();
            // GameWin accumulates, so this spin's win is the difference. With 40 before and 55
            // after, the spin won 15. A negative difference counts as 0.
            float fWinBefore = gameResult.GameWin;
            if (LevelCommonFunctions.isPayWaysLevel(m_enumLevelType))
            {
                gameResult = CheckSpinWinNoPayLine(Deck, gameResult, false);
            }
            else
            {
                gameResult = CheckSpinWin(Deck, gameResult, false);
            }
            float fSpinWin = gameResult.GameWin - fWinBefore;
            if (fSpinWin < 0)
            {
                fSpinWin = 0;
            }

            // Plays the wild changes that the deck rules queued during the win check, then empties
            // the queue.
            playChangeToWildAni();
            if (m_enumLevelType == enumLEVELTYPE.enumLevelType_RedHat)
            {
                RedHatFunc.collectCoins();
            }
            if (m_enumLevelType == enumLEVELTYPE.enumLevelType_ThreePigs)
            {
                ThreePigsFunc.collectCoins();
            }
            if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Alice)
            {
                AliceFunc.resetAliceLevelParam();
            }

            SceneSlotGame.instance.m_fCurSpinWinCoins += fSpinWin;
            if (bInFreeSpin)
            {
                // The saved total is rounded with Math.Round, which rounds halves to even, so 12.5
                // is saved as 12.
                OldLevelCommonFunc.setFreeSpinTotalWin((int)Math.Round(gameResult.FreeSpinTotalWins));
                if (gameResult.NewFreeSpinCount > 0)
                {
                    SceneSlotGame.instance.m_bNeedPlayRetrigerSound = true;
                    // Every retrigger assigns this flag, true only on RedHat.
                    RedHatFunc.m_bRetrigerFreeSpinFlag = m_enumLevelType == enumLEVELTYPE.enumLevelType_RedHat;
                }
            }

            // Reports the tier with the same rule that ShowSpinResult uses for the splash.
            int nTier = getWinTier();
            if (nTier == 1)
            {
                OldLevelCommonFunc.onBigWin();
            }
            else if (nTier == 2)
            {
                OldLevelCommonFunc.onMegaWin();
            }
            else if (nTier == 3)
            {
                OldLevelCommonFunc.onEpicWin();
            }

            bool bBonusGame = false;
            // Marks a bonus start in the result and the saved data. Spinable stays false while
            // m_bBonusStartFlag is set.
            if (m_bBonusTriggerFlag)
            {
                bBonusGame = true;
                gameResult.m_bBonusStartFlag = true;
                OldLevelCommonFunc.setBonusGameFlag(true);
            }
            bool bMardigrasWheel = m_enumLevelType == enumLEVELTYPE.enumLevelType_3X3_Mardigras && gameResult.m_bLevel3X3_2BonusFlag;
            if (bMardigrasWheel)
            {
                bBonusGame = true;
            }

            if (!bBonusGame && SpinEndCallback != null)
            {
                SpinEndCallback.Invoke();
            }

            // ShowSpinResult reads m_bBonusTriggerFlag and m_bFullRunFlag, so it must run before
            // they are reset by the next Spin.
            ShowSpinResult();

            if (bMardigrasWheel)
            {
                // The wheel starts after the splash steps are marked.
                gameResult.m_bMardigrasWheelSpin = true;
                SceneSlotGame.instance.m_uiMardigrasLevel.resetAllWheelPos();
                SceneSlotGame.instance.m_uiMardigrasLevel.handleMardigrasWheelFun(2.5f);
            }
        }

        /// <summary>
        /// 0 none, 1 big, 2 mega, 3 epic; from the game win in the base game and the spin win in free
        /// spins, as the win splash counts them.
        /// </summary>
        int getWinTier()
        {
            float fWin = gameResult.GameWin;
            if (gameResult.InFreeSpin())
            {
                fWin = gameResult.SpinWin;
            }
            if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch && gameResult.InReSpin())
            {
                fWin = gameResult.m_fNonLineBonusWin;
            }
            // A bet below 1 counts as 1. With a bet of 100 and a win of 2600 the rate is 26, which
            // is mega (2).
            float fBet = SceneSlotGame.instance.m_nTotalBet;
            if (fBet < 1)
            {
                fBet = 1;
            }
            float fRate = fWin / fBet;
            if (fRate >= EPICWIN_RATE)
            {
                return 3;
            }
            if (fRate >= MEGAWIN_RATE)
            {
                return 2;
            }
            if (fRate >= BIGWIN_RATE)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Deck rules that change the result before it is paid (wilds that spread, sticky wilds).
        /// Live, the changed cells are queued in m_listChangeToWildAniSymbols for playChangeToWildAni.
        /// </summary>
        void checkLevelDeckBeforeWin(ref List<int> deck, GameResult result, bool bSimulationFlag)
        {
            bool bFreeSpin = result.InFreeSpin();
            switch (m_enumLevelType)
            {
                case enumLEVELTYPE.enumLevelType_GodOfWealth:
                    // Live, the cells queued in m_listChangeToWildAniSymbols are set to wild in
                    // the deck. When CheckWinEnd passes Deck, that list is Deck itself.
                    GodOfWealthFunc.checkTwoWildSameRowSymbols(ref deck, bSimulationFlag);
                    if (!bSimulationFlag)
                    {
                        int nWildId = GetSymbolIdxByType(SymbolType.Wild);
                        List<int> listKeys = LevelCommonFunctions.m_listChangeToWildAniSymbols;
                        for (int i = 0; i < listKeys.Count; i++)
                        {
                            deck[listKeys[i]] = nWildId;
                        }
                    }
                    break;
                case enumLEVELTYPE.enumLevelType_Ocean:
                    LevelCommonFunctions.checkOceanPixieWildSymbolInResult(ref deck, bFreeSpin, bSimulationFlag);
                    break;
                case enumLEVELTYPE.enumLevelType_Pixie:
                    LevelCommonFunctions.checkOceanPixieWildSymbolInResult(ref deck, bFreeSpin, bSimulationFlag);
                    if (bFreeSpin)
                    {
                        PixieFunc.CheckStickyWildPixie(ref deck, bSimulationFlag);
                    }
                    break;
                case enumLEVELTYPE.enumLevelType_Farm:
                    if (bFreeSpin)
                    {
                        FarmFunc.CheckStickyWildFarm(ref deck, bSimulationFlag);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The symbol a win check sees at a cell: a sticky symbol covers the deck value.
        /// </summary>
        int getCheckSymbolIdx(List<int> deck, int nReel, int nRow)
        {
            int nStickyIdx;
            // A sticky symbol counts as the first symbol of its type. If that type is not in
            // Symbols, the cell falls back to the checks below.
            if (Reels[nReel].isStickyPos(nRow, out nStickyIdx))
            {
                int nIdx = GetSymbolIdxByType(Reels[nReel].m_listStickySymbol[nStickyIdx].m_symbolType);
                if (nIdx >= 0)
                {
                    return nIdx;
                }
            }
            // Witch free spins: the 3x3 block on reels 1-3 pays as nine of the symbol its head copies
            if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch && nReel >= 1 && nReel <= 3)
            {
                // deck[RowCount] is reel 1 row 0, the block's head. A block cell returns the first
                // symbol that shares the head's kind tag but is not itself a block head.
                Symbol head = GetSymbol(deck[RowCount]);
                SymbolType cellType = GetSymbol(deck[RowCount * nReel + nRow]).type;
                bool bBlockCell = cellType == SymbolType.Big3_1_1 || cellType == SymbolType.Big3_other;
                for (int i = 0; bBlockCell && head.type == SymbolType.Big3_1_1 && i < Symbols.Count; i++)
                {
                    if (Symbols[i].m_strKindTag == head.m_strKindTag && Symbols[i].type != SymbolType.Big3_1_1)
                    {
                        return i;
                    }
                }
            }
            return deck[RowCount * nReel + nRow];
        }

        /// <summary>
        /// Double symbols count as two hits in a line run. Normal, NormalDouble, Normal is 4 hits.
        /// </summary>
        int getRunWeight(int nSymbolIdx)
        {
            SymbolType type = GetSymbol(nSymbolIdx).type;
            if (type == SymbolType.NormalDouble || type == SymbolType.WildDouble)
            {
                return 2;
            }
            return 1;
        }

        /// <summary>
        /// Hit counts past the table's end use its last entry. With 5 entries and 6 hits the index
        /// is 4. No hits or an empty table pays 0.
        /// </summary>
        float getReward(Symbol symbol, int nHits)
        {
            int nIndex = Math.Min(nHits, symbol.m_fRewards.Length) - 1;
            if (nIndex < 0)
            {
                return 0;
            }
            return symbol.m_fRewards[nIndex];
        }

        /// <summary>
        /// Pays the lines of deck into result (the level's own check where it has one), then the
        /// non-line wins and the free spins the scatters award.
        /// </summary>
        public GameResult CheckSpinWin(List<int> deck, GameResult result, bool bSimulationFlag)
        {
            // These levels score entirely in their own checks, and the steps below are skipped.
            switch (m_enumLevelType)
            {
                case enumLEVELTYPE.enumLevelType_Alice:
                    return AliceFunc.CheckSpinWin(deck, ref result, bSimulationFlag);
                case enumLEVELTYPE.enumLevelType_3X3_Irish:
                    return IrishFunc.CheckSpinWin(deck, ref result, bSimulationFlag);
                case enumLEVELTYPE.enumLevelType_3X3_Mardigras:
                    return MardigrasFunc.CheckSpinWin(deck, ref result, bSimulationFlag);
                case enumLEVELTYPE.enumLevelType_RedHat:
                    return RedHatFunc.CheckSpinWin(deck, ref result, bSimulationFlag);
                case enumLEVELTYPE.enumLevelType_ThreePigs:
                    return ThreePigsFunc.CheckSpinWin(deck, ref result, bSimulationFlag);
                case enumLEVELTYPE.enumLevelType_Troy:
                    return TroyFunc.CheckSpinWin(deck, ref result, bSimulationFlag);
                default:
                    break;
            }
            if (LevelCommonFunctions.isPayWaysLevel(m_enumLevelType))
            {
                return CheckSpinWinNoPayLine(deck, result, bSimulationFlag);
            }

            // The order is: reset the spin values, apply the deck rules, pay the lines, apply the
            // multiplier, add the non-line wins, total up, then award free spins.
            result.ResetSpin();
            bool bFreeSpin = result.InFreeSpin();
            bool bWitchReSpin = m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch && result.InReSpin();
            checkLevelDeckBeforeWin(ref deck, result, bSimulationFlag);

            // Witch respins pay no lines, only the magic balls in checkNonLineWin.
            if (!bWitchReSpin)
            {
                checkPayLines(deck, result, bSimulationFlag, bFreeSpin);
            }
            // The win multiple applies to line wins only. Non-line and jackpot wins are added
            // after it.
            result.SpinWin *= result.m_fWinMultiple;

            checkNonLineWin(ref deck, result, bSimulationFlag);

            result.GameWin += result.SpinWin;
            result.GameWin += result.m_fNonLineBonusWin;
            if (result.InFreeSpin())
            {
                // Free-spin totals include the jackpot win, which checkNonLineWin has already
                // added to GameWin directly.
                float fWin = result.SpinWin + result.m_fNonLineBonusWin + (float)result.m_fJackPotBonusWin;
                result.FreeSpinTotalWins += fWin;
                result.FreeSpinAccumWins += fWin;
            }

            // The free-spin award comes after the win totals, so scatters awarded this spin do not
            // change this spin's pay.
            checkFreeSpinAward(deck, result, bSimulationFlag);
            return result;
        }

        /// <summary>
        /// Scores each line from its first reel. The run's length, kind, mixed state and wild
        /// multiple set the pay, which goes into result.Wins and SpinWin.
        /// </summary>
        void checkPayLines(List<int> deck, GameResult result, bool bSimulationFlag, bool bFreeSpin)
        {
            int nReelCount = Reels.Count;
            int[] arrLineSymbols = new int[nReelCount];
            bool bLuckyVegas = m_enumLevelType == enumLEVELTYPE.enumLevelType_LuckyVegas;
            // With a total bet of 100 on 20 lines, each line bets 5.
            float fBetPerLine = (float)SceneSlotGame.instance.m_nTotalBet / (float)Lines.Count;
            for (int i = 0; i < Lines.Count; i++)
            {
                Line line = GetLine(i);
                for (int j = 0; j < nReelCount; j++)
                {
                    // The symbols are read through getCheckSymbolIdx, so sticky symbols and the
                    // Witch block pay as what they cover.
                    arrLineSymbols[j] = getCheckSymbolIdx(deck, j, line.Slots[j]);
                }

                // leading wilds count, the first other symbol sets the kind, and wilds carry on
                // a normal kind
                int nHits = 0;
                int nLastReel = 0;
                int nLineSymbolIdx = -1;
                int nWildMultiple = 1;
                bool bMixed = false;
                for (int j = 0; j < nReelCount; j++)
                {
                    Symbol cell = GetSymbol(arrLineSymbols[j]);
                    if (nLineSymbolIdx == -1)
                    {
                        if (!cell.IsWild())
                        {
                            // Wild, Wild, A, A, B gives 4 hits ending at reel 3: the wilds count,
                            // A sets the kind, and B breaks the run. A non-normal symbol such as a
                            // scatter after leading wilds ends the run. On reel 0 it sets the kind
                            // instead.
                            if (!cell.IsNormalSymbol() && nHits > 0)
                            {
                                break;
                            }
                            nLineSymbolIdx = arrLineSymbols[j];
                        }
                    }
                    else
                    {
                        bool bSame = isSamekindSymbol(nLineSymbolIdx, arrLineSymbols[j]);
                        // A different symbol that is not the same kind breaks the run unless it is
                        // a wild carrying a normal kind. A same-kind symbol with a different id,
                        // such as another bar, marks the run as mixed.
                        if (!bSame && !(cell.IsWild() && GetSymbol(nLineSymbolIdx).IsNormalSymbol()))
                        {
                            break;
                        }
                        if (!cell.IsWild() && arrLineSymbols[j] != nLineSymbolIdx)
                        {
                            bMixed = true;
                        }
                    }
                    nHits += getRunWeight(arrLineSymbols[j]);
                    nLastReel = j;
                    // Wild2X / Wild3X multiply the line, as they do the ways
                    nWildMultiple *= cell.type == SymbolType.Wild2X ? 2 : (cell.type == SymbolType.Wild3X ? 3 : 1);
                }
                if (nHits < 1)
                {
                    continue;
                }

                Symbol symbol = null;
                float fReward = 0;
                // An all-wild line pays from the wild's table, or from BigA4A_1 on Zeus. If
                // neither symbol exists, it pays from reel 0's symbol.
                if (nLineSymbolIdx == -1)
                {
                    SymbolType wildType = SymbolType.Wild;
                    if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Zeus)
                    {
                        wildType = SymbolType.BigA4A_1;
                    }
                    nLineSymbolIdx = GetSymbolIdxByType(wildType);
                    if (nLineSymbolIdx < 0)
                    {
                        nLineSymbolIdx = arrLineSymbols[0];
                    }
                    symbol = GetSymbol(nLineSymbolIdx);
                    fReward = getReward(symbol, nHits);
                }
                else
                {
                    symbol = GetSymbol(nLineSymbolIdx);
                    if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Pixie)
                    {
                        // the parts of a 4-tall character pay from its first part
                        int nType = (int)symbol.type;
                        SymbolType headType = symbol.type;
                        // Type values from 1001, 2001, 3001 and 4001 upward map to heads A, B, C
                        // and D. Type 2003 pays as Big4B_1 if that symbol exists.
                        if (nType >= 4001) headType = SymbolType.Big4D_1;
                        else if (nType >= 3001) headType = SymbolType.Big4C_1;
                        else if (nType >= 2001) headType = SymbolType.Big4B_1;
                        else if (nType >= 1001) headType = SymbolType.Big4A_1;
                        int nHeadIdx = GetSymbolIdxByType(headType);
                        if (headType != symbol.type && nHeadIdx >= 0)
                        {
                            nLineSymbolIdx = nHeadIdx;
                            symbol = GetSymbol(nHeadIdx);
                        }
                    }
                    // A mixed LuckyVegas run pays from the shared AnyBar or Any7 table, indexed by
                    // the hit count capped at 10, minus 1. A mixed run with any other tag stays at
                    // 0.
                    if (bLuckyVegas && bMixed)
                    {
                        int nIndex = Math.Min(nHits, 10) - 1;
                        if (symbol.m_strKindTag == "AnyBar")
                        {
                            fReward = LuckyVegasFunc.m_AnyBarRewards[nIndex];
                        }
                        else if (symbol.m_strKindTag == "Any7")
                        {
                            fReward = LuckyVegasFunc.m_Any7Rewards[nIndex];
                        }
                    }
                    else if (symbol.IsNormalSymbol() || (int)symbol.type > 100)
                    {
                        fReward = getReward(symbol, nHits);
                    }
                }

                // The reward is truncated to an integer for this test, so a reward of 0.5 counts
                // as no win.
                if ((int)fReward == 0)
                {
                    continue;
                }
                // With reward 20, 5 per line and a Wild2X, the line wins 200.
                float fWinGold = fReward * fBetPerLine * nWildMultiple;
                result.Wins.Add(new WinItem(i, nLineSymbolIdx, nHits, fWinGold, bMixed, nLastReel));
                result.SpinWin += fWinGold;
                // The tallies are kept only when the simulation has set up both lists, and they
                // are indexed by symbol id and line index.
                if (result.TestSymbols.Count != 0 && result.TestLines.Count != 0)
                {
                    result.TestSymbols[nLineSymbolIdx].Hit++;
                    result.TestSymbols[nLineSymbolIdx].WinGold += fWinGold;
                    result.TestLines[i].Hit++;
                    result.TestLines[i].WinGold += fWinGold;
                }

                // LuckyVegas feeds the line win into the jackpot meter of symbols 0 to 9. A full,
                // unmixed run of a non-wild symbol also checks for a jackpot line.
                if (bLuckyVegas && SceneSlotGame.instance.m_uiLuckyVegasLevel != null && nLineSymbolIdx >= 0 && nLineSymbolIdx < 10)
                {
                    LuckyVegasLevelUI uiLuckyVegas = SceneSlotGame.instance.m_uiLuckyVegasLevel;
                    uiLuckyVegas.addSymbolJackPotValueByTotalWin(fWinGold, nLineSymbolIdx, bSimulationFlag);
                    if (!bMixed && nLastReel == nReelCount - 1 && !GetSymbol(nLineSymbolIdx).IsWild())
                    {
                        uiLuckyVegas.CheckJackPotLine(i, nLineSymbolIdx, ref deck, ref result, bSimulationFlag);
                    }
                }
            }
        }

        /// <summary>
        /// Wins that are not on a line: Arab gem coins, Witch magic balls, Pharaoh/Witch jackpots.
        /// </summary>
        void checkNonLineWin(ref List<int> deck, GameResult result, bool bSimulationFlag)
        {
            switch (m_enumLevelType)
            {
                case enumLEVELTYPE.enumLevelType_Arab:
                    if (ArabFunc.CheckArabGemsCoins(ref deck, ref result, bSimulationFlag))
                    {
                        m_bBonusTriggerFlag = true;
                    }
                    break;
                case enumLEVELTYPE.enumLevelType_Witch:
                    checkWitchMagicBalls(ref deck, result, bSimulationFlag);
                    break;
                case enumLEVELTYPE.enumLevelType_Pharaoh:
                    {
                        int nJackpotNum = GetResultSymbolCount(deck, SymbolType.JackpotSymbols);
                        // Pharaoh counts jackpot symbols on the visible rows: 3 is MINI, 4 is
                        // MAJOR, 5 or more is MEGA. Fewer than 3 leaves the jackpot type as it
                        // was.
                        if (nJackpotNum == 3)
                        {
                            result.m_enumJackpotType = enumJackpotTYPE.enumJackpotType_MINI;
                        }
                        else if (nJackpotNum == 4)
                        {
                            result.m_enumJackpotType = enumJackpotTYPE.enumJackpotType_MAJOR;
                        }
                        else if (nJackpotNum >= 5)
                        {
                            result.m_enumJackpotType = enumJackpotTYPE.enumJackpotType_MEGA;
                        }
                    }
                    break;
                default:
                    break;
            }

            bool bJackpotLevel = m_enumLevelType == enumLEVELTYPE.enumLevelType_Pharaoh || m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch;
            // The jackpot bonus goes straight into GameWin, so the win multiple does not touch it.
            // The tally slot is the enum's integer value.
            if (bJackpotLevel && result.m_enumJackpotType != enumJackpotTYPE.enumJackpotType_NULL)
            {
                double fBonus = LevelCommonFunctions.getJackPotBonus(result, bSimulationFlag);
                result.m_fJackPotBonusWin += fBonus;
                result.GameWin += (float)fBonus;
                int nJackpotIndex = (int)result.m_enumJackpotType;
                if (nJackpotIndex >= 0 && nJackpotIndex < result.m_TestJackPotBonusItems.Count)
                {
                    result.m_TestJackPotBonusItems[nJackpotIndex].Hit++;
                    result.m_TestJackPotBonusItems[nJackpotIndex].WinGold += (float)fBonus;
                }
            }
        }

        /// <summary>
        /// Six or more magic balls start 3 respins; during respins the balls stick, a new ball resets
        /// the count, and the end pays the balls.
        /// </summary>
        void checkWitchMagicBalls(ref List<int> deck, GameResult result, bool bSimulationFlag)
        {
            const int RESPIN_NUM = 3;
            // During respins the sticky check decides the outcome. A new ball resets the played
            // count and saves the full total; a completed run sets the count to the total.
            if (result.InReSpin())
            {
                WitchFunc.CheckStickyMagicBallWitch(ref deck, ref result, bSimulationFlag);
                if (result.m_bRespinResetFlag)
                {
                    result.ReSpinCount = 0;
                    if (!bSimulationFlag)
                    {
                        OldLevelCommonFunc.setReSpinCount(result.ReSpinTotalCount);
                    }
                }
                if (result.m_bRespinCompletedFlag)
                {
                    result.ReSpinCount = result.ReSpinTotalCount;
                }
                return;
            }

            int nBallNum = GetResultSymbolCount(deck, SymbolType.WitchMagicBall);
            // In free spins, a Witch block whose head shares the magic ball's kind tag adds nine
            // balls. Two balls plus the block make 11, which reaches the 6 needed.
            Symbol head = GetSymbol(deck[RowCount]);
            Symbol ball = GetSymbolByType(SymbolType.WitchMagicBall);
            if (result.InFreeSpin() && head.type == SymbolType.Big3_1_1 && ball != null && head.m_strKindTag == ball.m_strKindTag)
            {
                WitchFunc.m_bFreeReSpinFlag = true;
                nBallNum += 9;
            }
            if (nBallNum < 6)
            {
                WitchFunc.m_bFreeReSpinFlag = false;
                return;
            }
            // The simulation pays an estimated respin win at once instead of entering respins.
            if (bSimulationFlag)
            {
                float fWin = WitchFunc.getSimulationRespinWin(ref deck, result.InFreeSpin());
                result.m_fNonLineBonusWin += fWin;
                result.m_TestNonLineWinItem.Hit++;
                result.m_TestNonLineWinItem.WinGold += fWin;
                WitchFunc.m_bFreeReSpinFlag = false;
                return;
            }
            // Live, three respins start and are saved. The sticky check runs on a copy so the deck
            // just scored is not changed.
            result.ReSpinCount = 0;
            result.ReSpinTotalCount = RESPIN_NUM;
            OldLevelCommonFunc.setReSpinCount(RESPIN_NUM);
            List<int> listDeck = new List<int>(deck);
            WitchFunc.CheckStickyMagicBallWitch(ref listDeck, ref result, false);
        }

        /// <summary>
        /// Counts scatters, asks getNewFreeSpinCount how many free spins they award, and adds that
        /// to the result. The saved data is updated only outside simulation.
        /// </summary>
        void checkFreeSpinAward(List<int> deck, GameResult result, bool bSimulationFlag)
        {
            int nScatterCount = 0;
            if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Zeus)
            {
                // BigA4A_1 on the first rows of consecutive reels from reel 0 is the scatter
                for (int i = 0; i < Reels.Count; i++)
                {
                    // Zeus counts consecutive reels from reel 0 whose first row holds BigA4A_1. If
                    // reels 0 and 1 have it and reel 2 does not, the count is 2.
                    if (GetSymbol(deck[RowCount * i]).type != SymbolType.BigA4A_1)
                    {
                        break;
                    }
                    nScatterCount++;
                }
            }
            else
            {
                nScatterCount = GetResultSymbolCount(deck, SymbolType.Scatter);
            }

            int nAddFreeSpinCount = LevelCommonFunctions.getNewFreeSpinCount(nScatterCount, result);
            if (nAddFreeSpinCount <= 0)
            {
                return;
            }
            if (!bSimulationFlag)
            {
                OldLevelCommonFunc.addNewFreeSpinCount(nAddFreeSpinCount);
                OldLevelCommonFunc.addTotalFreeSpinCount(nAddFreeSpinCount);
                OldLevelCommonFunc.LevelDataHandlerEndSpin();
            }
            // The accumulated and total counts grow by the whole NewFreeSpinCount after the add.
            result.NewFreeSpinCount += nAddFreeSpinCount;
            result.FreeSpinAccumCount += result.NewFreeSpinCount;
            result.FreeSpinTotalCount += result.NewFreeSpinCount;
        }

        /// <summary>
        /// CheckSpinWin for the pay-ways levels: each symbol of reel 0 pays its run over the next
        /// reels, times the matches per reel (ways), at reward x totalBet / 100 per way.
        /// </summary>
        public GameResult CheckSpinWinNoPayLine(List<int> deck, GameResult result, bool bSimulationFlag)
        {
            result.ResetSpin();
            // TigerDragon levels score ways in their own checks and return at once.
            if (m_enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragon)
            {
                return TigerDragonFunc.CheckTigerDragonPayWaysWin(ref deck, ref result, bSimulationFlag);
            }
            if (m_enumLevelType == enumLEVELTYPE.enumLevelType_TigerDragonTestVideo)
            {
                return TigerDragonTestVideoFunc.CheckTigerDragonPayWaysWin(ref deck, ref result, bSimulationFlag);
            }

            m_bFullRunFlag = false;
            bool bFreeSpin = result.InFreeSpin();
            checkLevelDeckBeforeWin(ref deck, result, bSimulationFlag);

            // With a total bet of 100, each way bets 1.
            float fBetPerWay = SceneSlotGame.instance.m_nTotalBet / 100.0f;
            List<int> listStartIds = new List<int>();
            // Each distinct normal symbol on reel 0 starts one run. Wilds and specials on reel 0
            // start nothing.
            for (int r = 0; r < Reels[0].m_nReelRow && r < RowCount; r++)
            {
                int nIdx = getCheckSymbolIdx(deck, 0, r);
                if (GetSymbol(nIdx).IsNormalSymbol() && !listStartIds.Contains(nIdx))
                {
                    listStartIds.Add(nIdx);
                }
            }

            for (int s = 0; s < listStartIds.Count; s++)
            {
                int nSymbolIdx = listStartIds[s];
                int nWays = 0;
                // The first reel's ways count every cell of the same kind, including same-tag
                // symbols.
                for (int r = 0; r < Reels[0].m_nReelRow && r < RowCount; r++)
                {
                    if (isSamekindSymbol(nSymbolIdx, getCheckSymbolIdx(deck, 0, r)))
                    {
                        nWays++;
                    }
                }
                int nHits = 1;
                int nDoubleWilds = 0;
                int nTripleWilds = 0;
                // Example: A once on reel 0, A plus a wild on reel 1, A on reel 2 and none on reel
                // 3 gives 3 hits and 1×2×1 = 2 ways. The loop stops at the first reel with no
                // match.
                for (int i = 1; i < Reels.Count; i++)
                {
                    int nMatch = 0;
                    for (int r = 0; r < Reels[i].m_nReelRow && r < RowCount; r++)
                    {
                        int nCellIdx = getCheckSymbolIdx(deck, i, r);
                        if (!isSamekindSymbol(nSymbolIdx, nCellIdx))
                        {
                            continue;
                        }
                        nMatch++;
                        SymbolType cellType = GetSymbol(nCellIdx).type;
                        if (cellType == SymbolType.Wild2X)
                        {
                            nDoubleWilds++;
                        }
                        if (cellType == SymbolType.Wild3X)
                        {
                            nTripleWilds++;
                        }
                    }
                    if (nMatch == 0)
                    {
                        break;
                    }
                    nWays *= nMatch;
                    nHits = i + 1;
                }

                float fReward = getReward(GetSymbol(nSymbolIdx), nHits);
                // A run covering only reel 0 pays nothing, whatever its table says.
                if (nHits < 2 || fReward <= 0)
                {
                    continue;
                }
                float fWin = fReward * fBetPerWay * nWays;
                // Each 2X or 3X wild counted in the run scales the whole symbol's win. Two Wild2X
                // give ×4.
                fWin *= Mathf.Pow(2, nDoubleWilds) * Mathf.Pow(3, nTripleWilds);
                // Keys are distinct symbol ids because listStartIds holds each id once.
                result.m_NoPayLineWinItems.Add(nSymbolIdx, new WinItemNoPayLine(nSymbolIdx, nHits, nWays, fWin));
                result.SpinWin += fWin;
                if (nHits == Reels.Count)
                {
                    m_bFullRunFlag = true;
                }
                if (result.m_TestNoPayLineWinItems.ContainsKey(nSymbolIdx))
                {
                    result.m_TestNoPayLineWinItems[nSymbolIdx].nHit += nWays;
                    result.m_TestNoPayLineWinItems[nSymbolIdx].fWinGold += fWin;
                }
            }
            result.SpinWin *= result.m_fWinMultiple;

            // Three or more bonus symbols outside free spins start the Ocean bonus. The simulation
            // settles it now at a random tier; live play defers it to the Bonus splash.
            if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Ocean && !bFreeSpin && GetResultSymbolCount(deck, SymbolType.Bonus) >= 3)
            {
                if (bSimulationFlag)
                {
                    OceanBonusType[] arrBonus = { OceanBonusType.enumOceanBonusType_Grand, OceanBonusType.enumOceanBonusType_Major,
                        OceanBonusType.enumOceanBonusType_Minor, OceanBonusType.enumOceanBonusType_Mini };
                    OceanBonusType bonusType = arrBonus[UnityEngine.Random.Range(0, arrBonus.Length)];
                    OceanFunc.getBonusGameResultInfo(ref result, bonusType, true);
                }
                else
                {
                    m_bBonusTriggerFlag = true;
                }
            }

            result.GameWin += result.SpinWin;
            result.GameWin += result.m_fNonLineBonusWin;
            if (result.InFreeSpin())
            {
                float fWin = result.SpinWin + result.m_fNonLineBonusWin + (float)result.m_fJackPotBonusWin;
                result.FreeSpinTotalWins += fWin;
                result.FreeSpinAccumWins += fWin;
            }

            checkFreeSpinAward(deck, result, bSimulationFlag);
            return result;
        }
        #endregion

        #region result
        /// <summary>
        /// Marks the splash steps this result needs and starts the splash sequence. The reel-stop
        /// audio (which also times the next spin) runs here unless a win splash or a level
        /// animation runs it later.
        /// </summary>
        public void ShowSpinResult()
        {
            // Every step is cleared, then set again from the final result. This drops anything
            // resumeGameResult or Spin had left.
            Array.Clear(SplashCount, 0, SplashCount.Length);

            int nTier = getWinTier();
            if (nTier > 0)
            {
                // Tiers 1 to 3 are the indexes of the big, mega and epic steps.
                SplashCount[nTier] = 1;
            }
            bool bFullRun = m_bFullRunFlag;
            for (int i = 0; i < gameResult.Wins.Count; i++)
            {
                // A line win reaching the last reel counts as a full run, like a ways win over
                // every reel.
                if (gameResult.Wins[i].nMaxMatchReelID >= Reels.Count - 1)
                {
                    bFullRun = true;
                }
            }
            // The full-run splash shows only on boards of 5 or 6 reels.
            if (bFullRun && (Reels.Count == 5 || Reels.Count == 6))
            {
                SplashCount[0] = 1;
            }
            if (gameResult.Wins.Count > 0 || gameResult.m_NoPayLineWinItems.Count > 0)
            {
                SplashCount[(int)SplashType.Normal] = 1;
            }

            bool bInReSpin = gameResult.InReSpin();
            if (!m_bInReSpinAtSpin && bInReSpin)
            {
                SplashCount[(int)SplashType.ReSpin] = 1;
            }
            // The respin end splash comes when respins were running at the spin's start and have
            // now completed or run out. The completed flag is cleared so it does not repeat.
            if (m_bInReSpinAtSpin && (gameResult.m_bRespinCompletedFlag || !gameResult.HasReSpin()))
            {
                SplashCount[(int)SplashType.ReSpinEnd] = 1;
                gameResult.m_bRespinCompletedFlag = false;
            }
            if (m_bBonusTriggerFlag)
            {
                SplashCount[(int)SplashType.Bonus] = 1;
            }
            // A jackpot opens the BonusGameEnd step.
            if (gameResult.m_enumJackpotType != enumJackpotTYPE.enumJackpotType_NULL && (int)gameResult.m_enumJackpotType >= 0)
            {
                SplashCount[(int)SplashType.BonusGameEnd] = 1;
            }
            if (gameResult.NewFreeSpinCount > 0 || ThreePigsFunc.m_bShowFreeSpinBeginFlag)
            {
                // ThreePigs awards its free spins in the pick of the begin splash
                ThreePigsFunc.m_bShowFreeSpinBeginFlag = false;
                SplashCount[(int)SplashType.FreeSpin] = 1;
            }
            else if (gameResult.InFreeSpin() && !gameResult.HasFreeSpin())
            {
                SplashCount[(int)SplashType.FreeSpinEnd] = 1;
            }

            InResult = true;
            SplashActive = 0;
            InSplashShow = false;

            // When a win splash will run, the stop audio is left to it. ThreePigs counts its
            // full-run splash as such a splash.
            bool bWinSplash = SplashCount[1] == 1 || SplashCount[2] == 1 || SplashCount[3] == 1;
            if (m_enumLevelType == enumLEVELTYPE.enumLevelType_ThreePigs && SplashCount[0] == 1)
            {
                bWinSplash = true;
            }
            bool bFeatureSplash = false;
            // Any pending step from Bonus onward counts as a feature splash, and the audio handler
            // is told that with the negated flag.
            for (int i = (int)SplashType.Bonus; i < 11; i++)
            {
                if (SplashCount[i] == 1)
                {
                    bFeatureSplash = true;
                }
            }
            if (!bWinSplash && !m_bArabGemFlyTime && !m_bAnimationTime)
            {
                SceneSlotGame.instance.AllReelStopAudioHandle(!bFeatureSplash);
            }

            if (AliceFunc.m_bShowPreFreeSpinFlag && SceneSlotGame.instance.m_uiAliceLevel != null)
            {
                AliceFunc.m_bShowPreFreeSpinFlag = false;
                // the pick's hit test and markers read the scatter cells from this list
                AliceFunc.getResultScatterCount(Deck);
                SceneSlotGame.instance.m_uiAliceLevel.showFreeSpinScatterSel();
            }
        }

        /// <summary>
        /// Steps 0..10 in order; a pending step shows its splash and waits for its closer. Step 4
        /// (the win lines) is shown here and ends when the win-line time is over.
        /// </summary>
        void UpdateSplash()
        {
            // Every frame below step 11 re-arms the end callback, so each completed sequence fires
            // it once.
            if (SplashActive < 11)
            {
                m_bSplashEndFired = false;
            }
            if (SplashActive != (int)SplashType.Normal)
            {
                m_bLinesStepFlag = false;
            }
            if (!InResult || SplashActive < 0)
            {
                return;
            }

            if (InSplashShow)
            {
                // The lines step ends once the delay has passed, or when something else has
                // cleared m_bInSplashShowAllWinLines. Its flag is cleared and the sequence moves
                // on.
                if (m_bLinesStepFlag && (!m_bInSplashShowAllWinLines || Time.time >= m_fDelaySpinTime))
                {
                    m_bLinesStepFlag = false;
                    m_bInSplashShowAllWinLines = false;
                    SplashCount[(int)SplashType.Normal] = 0;
                    SplashActive++;
                    InSplashShow = false;
                }
                return;
            }

            // Steps that are not pending are skipped in the same frame. If only steps 4 and 9 are
            // pending, one frame skips 0 to 3 and shows the lines, and a later frame skips 5 to 8
            // and opens 9.
            while (SplashActive >= 0 && SplashActive < 11 && !InSplashShow)
            {
                int nStep = SplashActive;
                if (SplashCount[nStep] != 1)
                {
                    SplashActive++;
                    continue;
                }
                if (nStep == (int)SplashType.Normal)
                {
                    InSplashShow = true;
                    m_bLinesStepFlag = true;
                    m_bInSplashShowAllWinLines = true;
                    showAllWinLines();
                    return;
                }
                // Steps other than the lines wait for the spin delay before they open.
                if (Time.time < m_fDelaySpinTime)
                {
                    return;
                }
                InSplashShow = true;
                if (SplashShowCallback != null)
                {
                    SplashShowCallback.Invoke(nStep);
                }
                return;
            }

            // Once past step 10, SplashEndCallback fires a single time.
            if (SplashActive >= 11 && !m_bSplashEndFired)
            {
                m_bSplashEndFired = true;
                if (SplashEndCallback != null)
                {
                    SplashEndCallback.Invoke();
                }
            }
        }

        /// <summary>
        /// Marks the cells of every line win from reel 0 to its last matched reel. It then marks
        /// the ways wins reel by reel, stopping at the first reel with no cell of the same kind.
        /// </summary>
        void showAllWinLines()
        {
            for (int i = 0; i < gameResult.Wins.Count; i++)
            {
                WinItem item = gameResult.Wins[i];
                Line line = GetLine(item.m_nLineID);
                for (int j = 0; j <= item.nMaxMatchReelID && j < Reels.Count; j++)
                {
                    showWinCell(j, line.Slots[j]);
                }
            }

            foreach (int nSymbolIdx in gameResult.m_NoPayLineWinItems.Keys)
            {
                for (int i = 0; i < Reels.Count; i++)
                {
                    bool bMatch = false;
                    for (int r = 0; r < Reels[i].m_nReelRow && r < RowCount; r++)
                    {
                        if (isSamekindSymbol(nSymbolIdx, getCheckSymbolIdx(Deck, i, r)))
                        {
                            bMatch = true;
                            showWinCell(i, r);
                        }
                    }
                    if (!bMatch)
                    {
                        break;
                    }
                }
            }

            if (gameResult.Wins.Count > 0 && SceneSlotGame.instance.m_uiWitchLevel != null)
            {
                SceneSlotGame.instance.m_uiWitchLevel.Check2Witch3WitchEffectKey();
            }
        }

        /// <summary>
        /// Marks one cell, at most once until MatchLineHide, with a payline effect. It then starts
        /// the cell's own animation: sticky and big-symbol cells go to their helpers, and others
        /// play their spine and clip effects.
        /// </summary>
        void showWinCell(int nReel, int nRow)
        {
            int nKey = RowCount * nReel + nRow;
            if (m_mapHitLineEffect.ContainsKey(nKey))
            {
                return;
            }
            SlotsReel reel = Reels[nReel];
            // The cell's position is the reel's, plus the symbol's within the reel, plus this
            // board's, in the parent's space.
            Vector2 vPos = (Vector2)reel.transform.localPosition + (Vector2)reel.Symbols[nRow].transform.localPosition + (Vector2)transform.localPosition;
            EffectObj effectObj = EffectObj.CreateAndShow(vPos, enumEffectType.EnumEffectType_PayLineSymbol);
            m_mapHitLineEffect.Add(nKey, effectObj);

            int nStickyIdx;
            if (reel.isStickyPos(nRow, out nStickyIdx))
            {
                LevelCommonFunctions.checkStickySymbolSpineAni(nReel, nRow, nKey);
                return;
            }

            Symbol symbol = GetSymbol(reel.m_curSymbolIds[nRow]);
            int nType = (int)symbol.type;
            string strTag = symbol.m_strKindTag;
            // Symbols in these type ranges and with these kind tags are treated as parts of bigger
            // symbols and animate through checkBigSymbolSpineAni.
            bool bBigPart = (nType >= 1002 && nType <= 4004) || (nType >= 11002 && nType <= 14004)
                || (strTag.Contains("wildAlice") && strTag != "wildAlice1")
                || strTag == "nvshenWild_2" || strTag == "nvshenWild_3" || strTag == "normalWild_2" || strTag == "normalWild_3";
            if (bBigPart)
            {
                LevelCommonFunctions.checkBigSymbolSpineAni(nReel, nRow);
                return;
            }

            GameObject goSymbol = reel.Symbols[nRow];
            SpineEffect spineEffect = goSymbol.GetComponent<SpineEffect>();
            if (spineEffect != null)
            {
                AddSpineEffect(spineEffect, nKey);
            }
            MultiClipEffectObj clipEffect = goSymbol.GetComponent<MultiClipEffectObj>();
            if (clipEffect != null && !m_mapMultiClipEffects.ContainsKey(nKey))
            {
                clipEffect.playMultiClipEffect(enumMultiClipEffectType.EnumClipEffectAniClip);
                m_mapMultiClipEffects.Add(nKey, clipEffect);
            }
        }

        /// <summary>
        /// Shows the cells a deck rule turned wild (GodOfWealth row fill, Ocean reel 2, Pixie
        /// characters), then empties the lists.
        /// </summary>
        void playChangeToWildAni()
        {
            List<int> listKeys = LevelCommonFunctions.m_listChangeToWildAniSymbols;
            if (listKeys.Count > 0)
            {
                if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Ocean)
                {
                    OceanFunc.OceanLevelReel2WildAni();
                    EffectObj effectObj = EffectObj.CreateAndShow(getReelBGPosByReelID(2), enumEffectType.EnumEffectType_OceanChangeWild);
                    if (effectObj != null)
                    {
                        effectObj.delayRemoveEffect(1.5f);
                    }
                }
                for (int i = 0; i < listKeys.Count; i++)
                {
                    int nKey = listKeys[i];
                    // The key is a deck cell. With RowCount 3, key 7 is reel 2 row 1.
                    int nReel = nKey / RowCount;
                    int nRow = nKey % RowCount;
                    if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Ocean)
                    {
                        // Ocean only updates the reel's ids, since its whole-reel effect above
                        // covers reel 2.
                        Reels[nReel].m_curSymbolIds[nRow] = Deck[nKey];
                        continue;
                    }
                    SlotsReel reel = Reels[nReel];
                    Vector2 vPos = (Vector2)reel.transform.localPosition + (Vector2)reel.SymbolPos[nRow] + (Vector2)transform.localPosition;
                    if (m_enumLevelType == enumLEVELTYPE.enumLevelType_Pixie)
                    {
                        PixieFunc.showPixieWildInfo(nReel, nRow);
                        reel.m_curSymbolIds[nRow] = Deck[nKey];
                        EffectObj effectFly = EffectObj.CreateAndShow(vPos, enumEffectType.EnumEffectType_PixieWildFly);
                        if (effectFly != null)
                        {
                            effectFly.delayRemoveEffect(1.0f);
                        }
                        continue;
                    }
                    enumEffectType effectType = enumEffectType.EnumEffectType_ChangeWildPre;
                    if (m_enumLevelType == enumLEVELTYPE.enumLevelType_GodOfWealth)
                    {
                        effectType = enumEffectType.EnumEffectType_GodWealthChangeWild;
                    }
                    EffectObj effectChange = EffectObj.CreateAndShow(vPos, effectType);
                    if (effectChange != null)
                    {
                        effectChange.delayRemoveEffect(1.5f);
                    }
                    // The old symbol returns to the pool before replaceSymbol spawns the wild from
                    // Deck.
                    if (reel.Symbols[nRow] != null)
                    {
                        SymbolObjectPool.Unspawn(reel.Symbols[nRow]);
                    }
                    LevelCommonFunctions.replaceSymbol(nKey, Deck[nKey], true);
                }
            }
            // The three queues are emptied even when nothing played, so the next spin starts with
            // no changes queued.
            listKeys.Clear();
            LevelCommonFunctions.m_listChangeWildToX2AniSymbols.Clear();
            LevelCommonFunctions.m_listChangeWildToX3AniSymbols.Clear();
        }

        /// <summary>
        /// Only moves the delay later. At time 8 with a delay until 10, a call with 1 gives 9, and
        /// the delay stays at 10.
        /// </summary>
        public void setDelaySpinTime(float fTime)
        {
            float fUntil = Time.time + fTime;
            if (fUntil > m_fDelaySpinTime)
            {
                m_fDelaySpinTime = fUntil;
            }
        }

        /// <summary>
        /// Stops every win animation and returns every payline effect, then empties the maps.
        /// showWinCell can then mark the same cells again.
        /// </summary>
        public void MatchLineHide(bool bHide)
        {
            foreach (SpineEffect spineEffect in m_mapSpineEffects.Values)
            {
                if (spineEffect != null)
                {
                    spineEffect.StopActiveAnimation();
                }
            }
            m_mapSpineEffects.Clear();

            foreach (MultiClipEffectObj clipEffect in m_mapMultiClipEffects.Values)
            {
                if (clipEffect != null)
                {
                    clipEffect.resetEffectType();
                }
            }
            m_mapMultiClipEffects.Clear();

            foreach (EffectObj effectObj in m_mapHitLineEffect.Values)
            {
                if (effectObj != null)
                {
                    effectObj.reuseCacheEffect();
                }
            }
            m_mapHitLineEffect.Clear();

            if (SceneSlotGame.instance != null && SceneSlotGame.instance.m_uiWitchLevel != null)
            {
                SceneSlotGame.instance.m_uiWitchLevel.reset2Witch3WitchEffect();
            }
            m_bShowWinLines = false;
        }

        /// <summary>
        /// Plays a cell's spine animation once. A null effect or a cell already playing is ignored.
        /// </summary>
        public void AddSpineEffect(SpineEffect se, int nKey)
        {
            if (se == null || m_mapSpineEffects.ContainsKey(nKey))
            {
                return;
            }
            se.PlayActiveAnimation(true);
            m_mapSpineEffects.Add(nKey, se);
        }

        /// <summary>
        /// Clears the result's per-result values. The free-spin session total is cleared only on
        /// entering free spins.
        /// </summary>
        public void resetResultData(bool bFreeSpinEntry)
        {
            gameResult.GameWin = 0;
            gameResult.SpinWin = 0;
            gameResult.Wins.Clear();
            gameResult.m_NoPayLineWinItems.Clear();
            gameResult.m_fNonLineBonusWin = 0;
            gameResult.m_fJackPotBonusWin = 0;
            gameResult.m_enumJackpotType = enumJackpotTYPE.enumJackpotType_NULL;
            gameResult.m_bBonusStartFlag = false;
            gameResult.m_bLevel3X3_2BonusFlag = false;
            if (bFreeSpinEntry)
            {
                gameResult.FreeSpinTotalWins = 0;
            }
        }

        /// <summary>
        /// Runs the level's own unsticking first, then returns every sticky object to the pool and
        /// empties each reel's list. After that, getCheckSymbolIdx no longer sees sticky cells.
        /// </summary>
        public void resetStickySymbols()
        {
            switch (m_enumLevelType)
            {
                case enumLEVELTYPE.enumLevelType_Pixie:
                    PixieFunc.preUnStickySymbols();
                    break;
                case enumLEVELTYPE.enumLevelType_Witch:
                    WitchFunc.preUnStickySymbols();
                    break;
                case enumLEVELTYPE.enumLevelType_Farm:
                    FarmFunc.stopAllStickyWildSpineEffect();
                    break;
                default:
                    break;
            }
            for (int i = 0; i < Reels.Count; i++)
            {
                List<StickySymbol> listSticky = Reels[i].m_listStickySymbol;
                for (int k = 0; k < listSticky.Count; k++)
                {
                    if (listSticky[k].m_goSymbol != null)
                    {
                        SymbolObjectPool.Unspawn(listSticky[k].m_goSymbol);
                    }
                }
                listSticky.Clear();
            }
        }
        #endregion

        #region effects
        /// <summary>
        /// Plays the bonus-collected sound after fDelay seconds, through a LeanTween delayed call.
        /// </summary>
        public void delayPlaySoundGemCollected(float fDelay)
        {
            LeanTween.delayedCall(fDelay, () =>
            {
                OldLevelAudioManager.PlayBonusCollected();
            });
        }

        /// <summary>
        /// After fDelay, shows the effect at vFrom. After fParticleDelay more, it moves to vTo and
        /// returns to the cache. The move takes fAudioDelay minus fParticleDelay, at least 0.05:
        /// 1.0 and 0.3 give 0.7, while 0.2 and 0.3 give 0.05.
        /// </summary>
        public void delayPlayEffect(float fDelay, Vector2 vFrom, Vector2 vTo, enumEffectType effectType, float fAudioDelay, float fParticleDelay)
        {
            LeanTween.delayedCall(fDelay, () =>
            {
                EffectObj effectObj = EffectObj.CreateAndShow(vFrom, effectType);
                if (effectObj == null)
                {
                    return;
                }
                float fMoveTime = Math.Max(0.05f, fAudioDelay - fParticleDelay);
                LeanTween.delayedCall(fParticleDelay, () =>
                {
                    LeanTween.move(effectObj.m_effectGo, vTo, fMoveTime).setOnComplete(() =>
                    {
                        effectObj.reuseCacheEffect();
                    });
                });
            });
        }

        /// <summary>
        /// A coroutine that turns the scatter into a sticky wolf after the wait, removes the given
        /// effect and clears the two hold flags.
        /// </summary>
        public IEnumerator delayRedHatChangeScatterToStickyWolf(float fDelay, int nReelIndex, int nRowIndex, EffectObj effectObj)
        {
            yield return YieldCache.Wait(fDelay);
            RedHatFunc.stickyWolf(nReelIndex, nRowIndex, false);
            if (effectObj != null)
            {
                effectObj.delayDestroyEffect(0);
            }
            m_bCoinAniTimeFlag = false;
            RedHatFunc.m_bHasScatterNeedStickyWolf = false;
        }
        #endregion

        #region simulation
        /// <summary>
        /// m_SimulationCount spins at a bet of 1, by the level's Simulation() where it has one, then
        /// logs the return rate: the coins won over the coins bet.
        /// </summary>
        public void Simulation()
        {
            SceneSlotGame scene = SceneSlotGame.instance;
            // Each level UI present resets its bonus values before the run.
            if (scene.m_uiArabLevel != null) scene.m_uiArabLevel.resetArabBonusGameValues();
            if (scene.m_uiIrishLevel != null) scene.m_uiIrishLevel.resetIrishGemValues();
            if (scene.m_uiLuckyVegasLevel != null) scene.m_uiLuckyVegasLevel.resetLuckyVegasValues();
            if (scene.m_uiOceanLevel != null) scene.m_uiOceanLevel.resetOceanBonusGameValues();

            // The flag spans the whole run, so the win checks skip saved data and UI. The sticky
            // symbols the run left behind are cleared afterwards.
            m_bSimulationFlag = true;
            float fReturnRate = 0;
            switch (m_enumLevelType)
            {
                case enumLEVELTYPE.enumLevelType_Alice:
                    AliceFunc.Simulation();
                    fReturnRate = getLevelSimulationRate();
                    break;
                case enumLEVELTYPE.enumLevelType_3X3_Mardigras:
                    MardigrasFunc.Simulation();
                    fReturnRate = getLevelSimulationRate();
                    break;
                case enumLEVELTYPE.enumLevelType_RedHat:
                    RedHatFunc.Simulation();
                    // the run ends on the LevelData it swapped in last, which holds its results
                    fReturnRate = instance.getLevelSimulationRate();
                    break;
                case enumLEVELTYPE.enumLevelType_ThreePigs:
                    ThreePigsFunc.Simulation();
                    fReturnRate = getLevelSimulationRate();
                    break;
                case enumLEVELTYPE.enumLevelType_TigerDragon:
                    TigerDragonFunc.Simulation();
                    fReturnRate = getLevelSimulationRate();
                    break;
                case enumLEVELTYPE.enumLevelType_TigerDragonTestVideo:
                    TigerDragonTestVideoFunc.Simulation();
                    fReturnRate = getLevelSimulationRate();
                    break;
                case enumLEVELTYPE.enumLevelType_Troy:
                    TroyFunc.Simulation();
                    fReturnRate = getLevelSimulationRate();
                    break;
                default:
                    fReturnRate = genericSimulation();
                    break;
            }
            m_bSimulationFlag = false;
            resetStickySymbols();
            Debug.Log("-----Simulation returnRate-----: " + fReturnRate.ToString("0.0000") + "  SpinNum: " + m_SimulationCount);
        }

        /// <summary>
        /// Sums every win tally in resultTest and divides by the paid spins, which are the
        /// simulated spins minus the free spins. For 1000 spins with 120 free and 850 won, the rate
        /// is 850/880. The divisor is at least 1.
        /// </summary>
        float getLevelSimulationRate()
        {
            GameResult result = resultTest;
            double fWin = 0;
            for (int i = 0; i < result.TestSymbols.Count; i++)
            {
                fWin += result.TestSymbols[i].WinGold;
            }
            for (int i = 0; i < result.m_TestJackPotBonusItems.Count; i++)
            {
                fWin += result.m_TestJackPotBonusItems[i].WinGold;
            }
            foreach (TestWinItemNoPayLine item in result.m_TestNoPayLineWinItems.Values)
            {
                fWin += item.fWinGold;
            }
            // TigerDragon counts its respin wins there a second time, as a tally
            if (m_enumLevelType != enumLEVELTYPE.enumLevelType_TigerDragon)
            {
                fWin += result.m_TestNonLineWinItem.WinGold;
            }
            int nPaidSpins = Math.Max(1, m_SimulationCount - result.FreeSpinAccumCount);
            return (float)(fWin / nPaidSpins);
        }

        /// <summary>
        /// Runs the generic deck and win path at a bet of 1, so wins are in units of the bet. It
        /// returns total win per paid spin and then restores the bet, the tier and the pickers.
        /// </summary>
        float genericSimulation()
        {
            resultTest = new GameResult();
            GameResult result = resultTest;
            result.ResetGame(true);

            int nLastTotalBet = SceneSlotGame.instance.m_nTotalBet;
            SceneSlotGame.instance.m_nTotalBet = 1;
            enumReturnRateTYPE enumLastReturnRate = m_enumReturnRateType;

            result.TestSymbols.Clear();
            // The tally lists are sized ahead: every symbol plus 3, every line, 21 jackpot slots,
            // and one ways entry per symbol.
            for (int i = 0; i < Symbols.Count + 3; i++)
            {
                result.TestSymbols.Add(new TestWinItem(i));
            }
            result.TestLines.Clear();
            for (int i = 0; i < Lines.Count; i++)
            {
                result.TestLines.Add(new TestWinItem(i));
            }
            result.m_TestJackPotBonusItems.Clear();
            for (int i = 0; i < 21; i++)
            {
                result.m_TestJackPotBonusItems.Add(new TestWinItem(i));
            }
            result.m_TestNoPayLineWinItems.Clear();
            for (int i = 0; i < Symbols.Count; i++)
            {
                result.m_TestNoPayLineWinItems.Add(i, new TestWinItemNoPayLine(i));
            }
            result.m_TestNonLineWinItem.Hit = 0;
            result.m_TestNonLineWinItem.WinGold = 0;
            Array.Clear(result.m_TestWin0Nums, 0, result.m_TestWin0Nums.Length);

            // the Null tier cycles 300, 140, Normal, 50, 70 over the run, in sevenths (1,1,1,2,2)
            bool bCycleRate = m_enumSimRateType == enumReturnRateTYPE.enumReturnType_Null;
            int nTotalCount = m_SimulationCount;
            // For 700 spins the tiers get 100, 100, 100, 200 and 200. Spins beyond those counts,
            // such as the remainder of 705 or the free spins after the end, fall back to Normal.
            int nPart = nTotalCount / 7;
            int[] arrRateCounts = { nPart, nPart, nPart, nPart * 2, nPart * 2 };
            enumReturnRateTYPE[] arrRateTypes = { enumReturnRateTYPE.enumReturnType_Rate300, enumReturnRateTYPE.enumReturnType_Rate140,
                enumReturnRateTYPE.enumReturnType_Normal, enumReturnRateTYPE.enumReturnType_Rate50, enumReturnRateTYPE.enumReturnType_Rate70 };
            m_enumReturnRateType = bCycleRate ? enumReturnRateTYPE.enumReturnType_Normal : m_enumSimRateType;
            ChoiceCommonFunc.CreateChoice();

            double fTotalWin = 0;
            int nPaidSpins = 0;
            int nNoWinCount = 0;
            int nSpinCount = 0;
            while (true)
            {
                // The run stops once the count is reached and no free spins or respins are
                // pending. It stops regardless once the spin count exceeds twice the count.
                if (nSpinCount >= nTotalCount && !result.InFreeSpin() && !result.HasReSpin())
                {
                    break;
                }
                if (nSpinCount > nTotalCount * 2)
                {
                    break;
                }
                if (bCycleRate)
                {
                    enumReturnRateTYPE newType = enumReturnRateTYPE.enumReturnType_Normal;
                    for (int k = 0; k < arrRateCounts.Length; k++)
                    {
                        if (arrRateCounts[k] > 0)
                        {
                            arrRateCounts[k]--;
                            newType = arrRateTypes[k];
                            break;
                        }
                    }
                    if (newType != m_enumReturnRateType)
                    {
                        m_enumReturnRateType = newType;
                        ChoiceCommonFunc.CreateChoice();
                    }
                }

                bool bFreeSpin = result.InFreeSpin();
                if (result.Spin())
                {
                    resetStickySymbols();
                }
                bool bReSpin = result.HasReSpin();
                // The simulation advances the respin count itself before drawing.
                if (bReSpin)
                {
                    result.ReSpinCount++;
                }
                if (!bFreeSpin && !bReSpin)
                {
                    nPaidSpins++;
                }
                if (bFreeSpin && m_enumLevelType == enumLEVELTYPE.enumLevelType_Pixie && FreeSpinWildSel.m_sCurSelWildSymType == SymbolType.NullType)
                {
                    FreeSpinWildSel.initWildPixieSymbolType();
                }

                List<int> deck = GetDeck(bFreeSpin);
                float fWinBefore = result.GameWin;
                if (LevelCommonFunctions.isPayWaysLevel(m_enumLevelType))
                {
                    result = CheckSpinWinNoPayLine(deck, result, true);
                }
                else
                {
                    result = CheckSpinWin(deck, result, true);
                }
                float fSpinWin = result.GameWin - fWinBefore;
                fTotalWin += fSpinWin;
                // Played free spins are counted whenever the result holds any awarded free spins.
                if (result.FreeSpinTotalCount > 0)
                {
                    result.FreeSpinCount++;
                }

                // The histogram records dry streaks. A streak of 3 adds one to slots 0, 1 and 2; a
                // streak as long as the array adds only to the last slot. A streak still running
                // at the end is not recorded.
                if (fSpinWin < 0.000001f)
                {
                    nNoWinCount++;
                }
                else if (nNoWinCount > 0)
                {
                    int nLength = result.m_TestWin0Nums.Length;
                    if (nNoWinCount >= nLength)
                    {
                        result.m_TestWin0Nums[nLength - 1]++;
                    }
                    else
                    {
                        for (int k = 0; k < nNoWinCount; k++)
                        {
                            result.m_TestWin0Nums[k]++;
                        }
                    }
                    nNoWinCount = 0;
                }
                nSpinCount++;
            }

            SceneSlotGame.instance.m_nTotalBet = nLastTotalBet;
            m_enumReturnRateType = enumLastReturnRate;
            ChoiceCommonFunc.CreateChoice();
            if (nPaidSpins < 1)
            {
                nPaidSpins = 1;
            }
            return (float)(fTotalWin / nPaidSpins);
        }
        #endregion
    }
}
