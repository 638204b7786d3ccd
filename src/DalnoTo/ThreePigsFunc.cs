/*
 * Runs the rules of the ThreePigs slot level: a saved jackpot and pig-collection state, free-spin
 * setup, payline scoring and a batch simulation of spins. The shared state lives in static
 * m_ThreePigsData, which ReadThreePigsData loads from and SaveThreePigsData writes to a binary
 * file under Application.persistentDataPath. CheckSpinWin scores the paylines first, then lets
 * CheckCollectSymbols count a three-pig collection that can pay the jackpot, then uses the Scatter
 * count to start or retrigger free spins. During free spins, the tags set by initFreeSpinPigTags
 * mark the pig cells; CheckFreeSpinPigSymbols records them for the UI to animate into Wilds, or
 * overwrites them with Wild in simulation. The simulation branches use their own static counters,
 * so the jackpot and collection paths run with bSimulationFlag leave m_ThreePigsData unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DalnoTo {
    public class ThreePigsFunc {
        /// <summary>
        /// Live saved state read by both this class and ThreePigsLevelUI. ReadThreePigsData
        /// replaces the whole object.
        /// </summary>
        public static ThreePigsData m_ThreePigsData = new ThreePigsData();
        /// <summary>
        /// Deck indices (RowCount * reel + row) of the pig cells found in a free spin.
        /// PlayFreePigToWildAniAndCheckWin uses them and then clears the list.
        /// </summary>
        public static List<int> m_listAllFreeSpinPigSymbols = new List<int>();
        /// <summary>
        /// Kind tags of the pigs that turn Wild in the current free-spin round. initFreeSpinPigTags
        /// fills it, and CheckFreeSpinPigSymbols matches against it.
        /// </summary>
        public static List<string> m_listFreeSpinPigTags = new List<string>();
        /// <summary>
        /// Set by CheckSpinWin when at least three Scatters land outside simulation. No code in
        /// this class clears it.
        /// </summary>
        public static bool m_bShowFreeSpinBeginFlag = false;
        /// <summary>
        /// Also set when that trigger happens during a free spin, which is a retrigger.
        /// </summary>
        public static bool m_bRetrigerFreeSpinBeginFlag = false;
        /// <summary>
        /// True while the pig-collect animation runs. PlayCollectPigEffect clears it after 1.2 s,
        /// and OnDestroy clears it too.
        /// </summary>
        public static bool m_bCollectPigTime = false;


        /// <summary>
        /// Simulation-only copies of the jackpot pool, the collection count and the free-spin type.
        /// The type stays -1 until the first simulated trigger.
        /// </summary>
        public static double m_fSimulationJackpotValue = 0;
        public static int m_nSimulationCollectedNum = 0;
        public static int m_nSimulationFreeSpinType = -1;

        //---------------- JackPot -------------------
        //读写ThreePigsData.txt
        public static bool ReadThreePigsData() {
            // Loads m_ThreePigsData from ThreePigsData.txt. When the file is missing, it first
            // tries to write the current in-memory data. It returns false if that write was
            // skipped (the total bet is below 10), or if the stream does not hold a ThreePigsData,
            // in which case m_ThreePigsData is left null.
            string key = "ThreePigsData";
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

            string txtPath = Application.persistentDataPath + "/" + key + ".txt";
            bool isFilsExist = System.IO.File.Exists(txtPath);
            if (!isFilsExist) {
                SaveThreePigsData();
                if (!System.IO.File.Exists(txtPath)) {
                    return false;
                }
            }

            //open
            using System.IO.FileStream file = System.IO.File.Open(txtPath, System.IO.FileMode.Open);
            // The "as" cast yields null instead of throwing when the stream holds an object of
            // another type.
            m_ThreePigsData = bf.Deserialize(file) as ThreePigsData;
            if (m_ThreePigsData == null) {
                Debug.Log("--------error!!------");
                return false;
            }
            //close
            file.Close();

            return true;
        }

        //存储JackPotData
        public static void SaveThreePigsData() {
            // Every save in both files goes through this guard, so nothing is written while the
            // total bet is under 10.
            if (SceneSlotGame.instance.m_nTotalBet < 10) {
                return;
            }
            SlotsGame slotsGame = SlotsGame.instance;
            int nLevelType = (int)slotsGame.m_enumLevelType;

            //文件路径
            string key = "ThreePigsData"; //不同玩法存储的路径不同；
            string txtPath = Application.persistentDataPath + "/" + key + ".txt";
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            // FileMode.Create truncates any existing file, so each save rewrites the whole object.
            System.IO.FileStream file = System.IO.File.Open(txtPath, System.IO.FileMode.Create);
            bf.Serialize(file, m_ThreePigsData);
            file.Close();
        }

        /// <summary>
        /// Starts or extends a free-spin round of type nIndex (0, 1 or 2). It saves the type so a
        /// retrigger can reuse it, then adds getFreeSpinNum(nIndex) spins to both the game result
        /// and OldLevelCommonFunc's counters.
        /// </summary>
        public static void freeSpinBegin(int nIndex) {
            //save
            m_ThreePigsData.nFreeSpinType = nIndex;
            SaveThreePigsData();
            //-----freeSpinBegin---------
            int nFreeSpinCount = getFreeSpinNum(nIndex);

            SlotsGame slotsGame = SlotsGame.instance;
            slotsGame.gameResult.NewFreeSpinCount += nFreeSpinCount;
            // Accum and Total grow by the updated NewFreeSpinCount. Example: New 0 with type 1
            // gives New 10, then Accum +10 and Total +10.
            slotsGame.gameResult.FreeSpinAccumCount += slotsGame.gameResult.NewFreeSpinCount;
            slotsGame.gameResult.FreeSpinTotalCount += slotsGame.gameResult.NewFreeSpinCount;
            OldLevelCommonFunc.addNewFreeSpinCount(nFreeSpinCount);
            OldLevelCommonFunc.addTotalFreeSpinCount(nFreeSpinCount);

            //wheel环节需要自动spin一次，解决step数量错位的bug（起始为0，或者需要++）
            OldLevelCommonFunc.LevelDataHandlerEndSpin();
        }

        /// <summary>
        /// The higher the type, the more pigs become Wild: type 0 gives pig1, type 1 gives pig1 and
        /// pig2, type 2 gives all three. Any other value leaves the list empty, so no pig turns
        /// Wild.
        /// </summary>
        public static void initFreeSpinPigTags(int nIndex) {
            m_listFreeSpinPigTags.Clear();
            if (nIndex == 0) {
                m_listFreeSpinPigTags.Add("pig1");
            } else if (nIndex == 1) {
                m_listFreeSpinPigTags.Add("pig1");
                m_listFreeSpinPigTags.Add("pig2");
            } else if (nIndex == 2) {
                m_listFreeSpinPigTags.Add("pig1");
                m_listFreeSpinPigTags.Add("pig2");
                m_listFreeSpinPigTags.Add("pig3");
            } else {

            }
        }

        /// <summary>
        /// Matches the pig counts of initFreeSpinPigTags: 1, 2 or 3 wild pigs give 20, 10 or 5
        /// spins. Any other index gives 0.
        /// </summary>
        public static int getFreeSpinNum(int nIndex) {
            if (nIndex == 0) {
                return 20;
            } else if (nIndex == 1) {
                return 10;
            } else if (nIndex == 2) {
                return 5;
            }
            return 0;
        }

        //计算牌面Scatter个数
        public static int getResultScatterCount(List<int> deck) {
            // Counts consecutive reels that show at least one Scatter. It starts at reel 1, stops
            // before the last reel, and returns as soon as a reel has none. With five reels and
            // Scatters on reels 1 and 3 only, it returns 1.
            int nRet = 0;
            SlotsGame slotsGame = SlotsGame.instance;
            for (int i = 1; i < slotsGame.Reels.Count - 1; i++) {
                bool find = false;
                // Only the first m_nReelRow rows of each reel are checked, while indices still
                // step by RowCount per reel.
                for (int j = 0, n = slotsGame.Reels[i].m_nReelRow; j < n; j++) {
                    int idx = slotsGame.RowCount * i + j;
                    Symbol symbol = slotsGame.GetSymbol(deck[idx]);
                    if (symbol.type == SymbolType.Scatter) {
                        nRet++;
                        find = true;
                        break;
                    }
                }
                if (!find) {
                    return nRet;
                }
            }
            return nRet;
        }

        /// <summary>
        /// Clears the list first, so any call outside the ThreePigs level leaves it empty. Reel 0
        /// is skipped. With bSimulationFlag, matching cells are overwritten with the Wild id and
        /// nothing is recorded. Otherwise only their indices are recorded, and the deck changes
        /// later in ThreePigsLevelUI.replaceSymbol.
        /// </summary>
        public static void CheckFreeSpinPigSymbols(ref List<int> deck, bool bSimulationFlag = false) {
            m_listAllFreeSpinPigSymbols.Clear();
            SlotsGame slotsGame = SlotsGame.instance;
            if (slotsGame.m_enumLevelType != enumLEVELTYPE.enumLevelType_ThreePigs)
                return;
            int idSymbolWild = slotsGame.GetSymbolIdxByType(SymbolType.Wild);
            for (int i = 1; i < slotsGame.Reels.Count; i++) {
                for (int j = 0, n = slotsGame.Reels[i].m_nReelRow; j < n; j++) {
                    int key = slotsGame.RowCount * i + j;
                    int idSymbol = deck[key];
                    Symbol symbol = slotsGame.GetSymbol(idSymbol);
                    string symbolTag = symbol.m_strKindTag;

                    if (m_listFreeSpinPigTags.Contains(symbolTag)) {
                        if (bSimulationFlag) {
                            deck[key] = idSymbolWild;
                        } else {
                            m_listAllFreeSpinPigSymbols.Add(key);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Base spins go straight to CheckWinEnd. In free spins, the pig cells of the live Deck are
        /// recorded first, and the UI turns them into Wilds before it checks the win.
        /// </summary>
        public static void PreCheckWin() {
            SlotsGame slotsGame = SlotsGame.instance;
            bool isFreeSpin = slotsGame.gameResult.InFreeSpin();
            if (!isFreeSpin) {
                slotsGame.CheckWinEnd();
                return;
            }

            //freeSpin环节下，所有3个猪，都变成Wild，再开始freeSpin游戏：
            CheckFreeSpinPigSymbols(ref slotsGame.Deck);
            SceneSlotGame.instance.m_uiThreePigsLevel.PlayFreePigToWildAniAndCheckWin();
        }

        //计算WinGold
        public static GameResult CheckSpinWin(List<int> iDeck, ref GameResult result, bool bSimulationFlag) {
            // Scores iDeck into result in three stages: paylines, then the pig-collection jackpot,
            // then Scatters. It returns the same object that was passed by ref.
            result.ResetSpin();

            SlotsGame slotsGame = SlotsGame.instance;
            // One symbol id per reel for the payline being checked.
            int[] iSameictedDeck = new int[slotsGame.Reels.Count]; //存储Deck中和当前line、当前滚轴坐标，对应的数值，用以匹配结果

            //逐项计算每个赢奖线的奖励
            for (int i = 0; i < slotsGame.Lines.Count; i++) {
                Line l = slotsGame.GetLine(i);
                //获取数据
                for (int j = 0; j < slotsGame.Reels.Count; j++) {
                    // Slots[j] is the payline's row on reel j, and the deck is stored reel by
                    // reel. With RowCount 3, reel 2 row 1 is index 7.
                    iSameictedDeck[j] = iDeck[(slotsGame.RowCount * j) + l.Slots[j]];
                }

                //对比赢奖线数据
                int nSameCnt = 0;    //符合的个数
                int nCheckedCnt = 0; //比较过的个数
                bool isGet = false;

                int idSymbol = -1; //保存Symbol的ID
                // Leading Wilds are counted until the first non-Wild, which becomes the line
                // symbol. After that, a cell counts if it is the same kind, or a Wild while the
                // line symbol is normal. nCheckedCnt holds the last matched reel. Example: Wild,
                // Wild, A, A, B gives A, a count of 4 and nCheckedCnt 3.
                for (int j = 0; j < slotsGame.Reels.Count; j++) {
                    bool isNormalSymbol = slotsGame.GetSymbol(iSameictedDeck[j]).IsNormalSymbol();
                    if (!isGet) {
                        if (slotsGame.GetSymbol(iSameictedDeck[j]).IsWild()) {
                            nSameCnt++;
                            nCheckedCnt = j;
                        } else {
                            // A special symbol after leading Wilds ends the line. Wild, Scatter
                            // therefore pays as a single Wild with idSymbol still -1.
                            if (!isNormalSymbol && nSameCnt > 0) {
                                break;
                            }
                            idSymbol = iSameictedDeck[j];
                            isGet = true;
                            nSameCnt++;
                            nCheckedCnt = j;
                        }
                    } else {
                        Symbol firstSymbol = slotsGame.GetSymbol(idSymbol);
                        isNormalSymbol = firstSymbol.IsNormalSymbol();
                        bool isSameKind = false;
                        isSameKind = slotsGame.isSamekindSymbol(idSymbol, iSameictedDeck[j]);

                        if (isSameKind || (slotsGame.GetSymbol(iSameictedDeck[j]).IsWild() && isNormalSymbol)) {
                            nSameCnt++;
                            nCheckedCnt = j;
                        } else {
                            break;
                        }
                    }
                }

                // When there is at least one reel, the first reel always adds 1, so from here the
                // reward table decides whether the line pays.
                if (nSameCnt < 1) {
                    continue;
                }

                //对比结果
                Symbol symbol = null;
                float fReward = 0f;
                // A line made only of Wilds (idSymbol -1) is paid from the Wild symbol's table,
                // and its id is stored in the win item.
                if (idSymbol == -1) {
                    const SymbolType symbolType = SymbolType.Wild;
                    symbol = slotsGame.GetSymbolByType(symbolType);
                    // Rewards are indexed by count minus one, so three of a kind reads
                    // m_fRewards[2].
                    fReward = symbol.m_fRewards[nSameCnt - 1];
                    idSymbol = slotsGame.GetSymbolIdxByType(symbolType);
                } else {
                    symbol = slotsGame.GetSymbol(idSymbol);
                    fReward = symbol.m_fRewards[nSameCnt - 1];
                }

                // The cast truncates, so any reward above 0 and below 1 pays nothing.
                if ((int)fReward != 0) {
                    // The total bet is split evenly across all lines. A total of 50 on 25 lines
                    // gives 2 per line, so a reward of 10 wins 20.
                    float lineBetCount = SceneSlotGame.instance.m_nTotalBet / (float)slotsGame.Lines.Count;
                    float fWinGold = fReward * lineBetCount;
                    result.Wins.Add(new WinItem(i, idSymbol, nSameCnt, fWinGold, false, nCheckedCnt));
                    result.SpinWin += fWinGold;

                    // The per-symbol statistics exist only when Simulation has filled TestSymbols
                    // and TestLines.
                    if (result.TestSymbols.Count != 0 && result.TestLines.Count != 0) {
                        if (slotsGame.GetSymbol(idSymbol).type == SymbolType.Wild) {
                            //暂不做处理
                        }
                        result.TestSymbols[idSymbol].Hit++;
                        result.TestSymbols[idSymbol].WinGold += fWinGold;
                    }
                }
            }
            //增加本次收益
            result.GameWin += result.SpinWin;
            //玩家处于freeSpin时 需要附带累加fTotalWon
            if (result.InFreeSpin()) {
                // Free-spin totals include only line wins. The jackpot added below goes to GameWin
                // alone.
                result.FreeSpinTotalWins += result.SpinWin;
                result.FreeSpinAccumWins += result.SpinWin;
            }

            //"CollectSymbols": 牌面上收集3个不同的猪
            bool isJackPotBonus = CheckCollectSymbols(ref iDeck, ref result, bSimulationFlag);
            if (isJackPotBonus) {
                // Live play pays out the whole saved pool and resets it to 0 on disk. Simulation
                // pays out and resets its own accumulator instead.
                double fJackpotWinGold = m_ThreePigsData.fJackpotValue;
                if (bSimulationFlag) {
                    fJackpotWinGold = m_fSimulationJackpotValue;
                    m_fSimulationJackpotValue = 0f;
                } else {
                    m_ThreePigsData.fJackpotValue = 0;
                    SaveThreePigsData();
                }

                result.m_fJackPotBonusWin += fJackpotWinGold;
                result.GameWin += (float)fJackpotWinGold;

                int typeIndex = (int)result.m_enumJackpotType;
                // A negative jackpot type, or statistics lists that were never set up, skip the
                // jackpot statistics.
                if ((typeIndex >= 0) && (result.m_TestJackPotBonusItems.Count != 0)) {
                    result.m_TestJackPotBonusItems[typeIndex].Hit++;
                    result.m_TestJackPotBonusItems[typeIndex].WinGold += (float)fJackpotWinGold;
                }
            }

            //判定Scatter个数
            int nReelRow = 3;
            int nScatterCount = slotsGame.GetResultSymbolCount(iDeck, SymbolType.Scatter);
            if (nScatterCount < nReelRow) {
                return result;
            }

            // Live play only sets the flags for the UI, and a first trigger adds no spins here. A
            // retrigger reuses the saved type and adds its spin count at once.
            if (!bSimulationFlag) {
                m_bShowFreeSpinBeginFlag = true;
                //freeSpin时 retrigger:
                if (result.InFreeSpin()) {
                    m_bRetrigerFreeSpinBeginFlag = true;

                    int nIndex = m_ThreePigsData.nFreeSpinType;
                    freeSpinBegin(nIndex);
                }

            } else {
                // Simulation picks a random type from 0 to 2 on a first trigger (the upper bound
                // is exclusive) and sets its pig tags. A retrigger reuses the type already picked.
                int nNum = 0;
                //freeSpin中，继续触发的话，延续之前的
                if (result.InFreeSpin()) {
                    nNum = getFreeSpinNum(m_nSimulationFreeSpinType);
                } else {
                    m_nSimulationFreeSpinType = Random.Range(0, 3);
                    initFreeSpinPigTags(m_nSimulationFreeSpinType);
                    nNum = getFreeSpinNum(m_nSimulationFreeSpinType);
                }

                result.NewFreeSpinCount += nNum;
                result.FreeSpinAccumCount += result.NewFreeSpinCount;
                result.FreeSpinTotalCount += result.NewFreeSpinCount;

            }

            return result;
        }

        //"CollectSymbols"
        public static bool CheckCollectSymbols(ref List<int> iDeck, ref GameResult result, bool bSimulationFlag) {
            // Never counts during free spins. It scans the whole grid for pig1, pig2 and pig3 and
            // stops once all three are seen. One full set adds one collection. The jackpot is
            // granted only when the count reaches its threshold (nFullNum live, 20 in simulation);
            // the count then resets to 0 and the jackpot type becomes MINI.
            bool isFreeSpin = result.InFreeSpin();
            if (isFreeSpin) {
                return false;
            }
            SlotsGame slotsGame = SlotsGame.instance;
            bool bHavePig1 = false;
            bool bHavePig2 = false;
            bool bHavePig3 = false;
            bool bHave3Pigs = false;
            for (int i = 0; i < slotsGame.Reels.Count; i++) {
                for (int j = 0; j < slotsGame.RowCount; j++) {
                    int key = SlotsGame.instance.RowCount * i + j;
                    int idSymbol = iDeck[key];
                    Symbol symbol = slotsGame.GetSymbol(idSymbol);
                    string symbolTag = symbol.m_strKindTag;

                    // A tag must contain "pig" to be considered, and is then compared exactly, so
                    // tags such as "pig4" count as none of the three.
                    if (!symbolTag.Contains("pig")) {
                        continue;
                    }

                    if (symbolTag == "pig1") {
                        bHavePig1 = true;
                    }
                    if (symbolTag == "pig2") {
                        bHavePig2 = true;
                    }
                    if (symbolTag == "pig3") {
                        bHavePig3 = true;
                    }

                    bHave3Pigs = (bHavePig1 && bHavePig2 && bHavePig3);

                    if (bHave3Pigs) {
                        break;
                    }
                }
                if (bHave3Pigs) {
                    break;
                }
            }
            if (bHave3Pigs) {
                bool bCanTriggerBonus = false;
                if (bSimulationFlag) {
                    m_nSimulationCollectedNum++;
                    if (m_nSimulationCollectedNum >= 20) {
                        result.m_enumJackpotType = enumJackpotTYPE.enumJackpotType_MINI;
                        m_nSimulationCollectedNum = 0;
                        bCanTriggerBonus = true;
                    }
                } else {
                    m_ThreePigsData.nCollectedNum++;
                    // The effect starts before the count can reset, so PlayCollectPigEffect still
                    // sees a filled meter on the collection that triggers the jackpot.
                    SceneSlotGame.instance.m_uiThreePigsLevel.PlayCollectPigEffect();
                    // With nFullNum 10, the tenth collection makes the count 10, triggers the
                    // bonus and resets the count to 0.
                    if (m_ThreePigsData.nCollectedNum >= m_ThreePigsData.nFullNum) {
                        result.m_enumJackpotType = enumJackpotTYPE.enumJackpotType_MINI;
                        m_ThreePigsData.nCollectedNum = 0;
                        bCanTriggerBonus = true;
                    }
                    // Every live collection is saved, whether or not it triggers the jackpot.
                    SaveThreePigsData();
                }

                if (bCanTriggerBonus) {
                    return true;
                }
            }
            return false;
        }

        public static void collectCoins() {

        }

        //随机查找获取牌面
        public static List<int> GetDeck(bool bFreeSpinFlag) {
            // Fills each cell independently from that reel's weighted table: a value drawn in [0,
            // ValueTotal) is mapped to a symbol id. Cells are added reel by reel, which matches
            // the RowCount * reel + row indexing.
            List<int> iDeck = new List<int>();
            SlotsGame slotsGame = SlotsGame.instance;
            for (int i = 0; i < slotsGame.Reels.Count; i++) {
                for (int j = 0; j < slotsGame.RowCount; j++) {
                    int randValue = Random.Range(0, slotsGame.choice[i].ValueTotal);
                    int idSymbol = slotsGame.choice[i].Choice(randValue);
                    iDeck.Add(idSymbol);
                }
            }

            // Scatter post-processing applies only to levels flagged as having one Scatter per
            // reel.
            bool isOneScatterInReel = LevelCommonFunctions.isOnlyOneScatterInReel(slotsGame.m_enumLevelType);
            if (!isOneScatterInReel) {
                return iDeck;
            }

            //这个玩法的Scatter只会在1-3列 ： 数值调整到1-3列
            LevelCommonFunctions.CheckDeckOneScatterInReel(ref iDeck);

            //FreeSpin环节的下Scatter 减少出现的概率
            if (bFreeSpinFlag) {
                // During free spins, the Scatters are then thinned so that retriggers come less
                // often.
                ModifyFreeSpinScatterDeck(ref iDeck);
            }

            return iDeck;
        }

        //随机生成牌，方便测试
        private static void ModifyTestDeck(ref List<int> deck) {
            // Returns at once in release builds.
            if (OldLevelCommonFunc.RELEASE_VERSION) {
                return;
            }
            // One 0–99 roll decides both cases: below 80 on base spins (80%) or below 20 in free
            // spins (20%) rewrites the same five fixed cells.
            int nRandScatter = Random.Range(0, 100);
            SlotsGame slotsGame = SlotsGame.instance;
            bool isFreeSpin = slotsGame.gameResult.InFreeSpin();

            if (!isFreeSpin && nRandScatter < 80) {
                //取消线：
                deck[0] = 0;
                deck[3] = 12;
                deck[6] = 12;
                deck[9] = 12;
                deck[12] = 4;
            }

            if (isFreeSpin && nRandScatter < 20) {
                //取消线：
                deck[0] = 0;
                deck[3] = 12;
                deck[6] = 12;
                deck[9] = 12;
                deck[12] = 4;
            }

        }

        //FreeSpin下降低Scatter出现的概率
        private static void ModifyFreeSpinScatterDeck(ref List<int> deck) {
            // Checks the Scatters on reels 1 through Count-2 in order. Each one is kept with 30%
            // chance; otherwise it is rerolled and the method stops, so at most one Scatter is
            // replaced per call.
            SlotsGame slotsGame = SlotsGame.instance;
            int nFreeSpinProbality = 30;           //3Scatter出现概率
            bool bFind = false;

            for (int i = 1; i < slotsGame.Reels.Count - 1; i++) {
                for (int j = 0; j < slotsGame.RowCount; j++) {
                    int key = slotsGame.RowCount * i + j;
                    int idSymbol = deck[key];
                    SymbolType symbolType = slotsGame.GetSymbol(idSymbol).type;

                    if (symbolType != SymbolType.Scatter) {
                        //不是scatter
                        continue;
                    }

                    //0-30概率 无需修改。 30-100说明此处需要修改：
                    int nRandProbality = Random.Range(0, 100);
                    if (nRandProbality < nFreeSpinProbality) {
                        //保留此Scatter：
                        continue;
                    }

                    //重新选择一个symbol
                    while (symbolType != SymbolType.Normal) {
                        int randValue = Random.Range(0, slotsGame.choice[i].ValueTotal);
                        idSymbol = slotsGame.choice[i].Choice(randValue);
                        symbolType = slotsGame.GetSymbol(idSymbol).type;
                    }

                    deck[key] = idSymbol;
                    bFind = true;
                    break;
                }

                if (bFind) {
                    break;
                }
            }
        }

        /// <summary>
        /// Plays m_SimulationCount spins, plus any free spins still running, at a bet of 1. The
        /// statistics collect in a new GameResult that ends up in slotsGame.resultTest. The bet is
        /// restored at the end.
        /// </summary>
        public static void Simulation() {
            SlotsGame slotsGame = SlotsGame.instance;

            //create random deck datas:
            GameResult result = new GameResult();
            result.ResetGame(true);

            int nOrigTotalBet = SceneSlotGame.instance.m_nTotalBet;
            // A bet of 1 makes every recorded win a multiple of the bet.
            SceneSlotGame.instance.m_nTotalBet = 1;        //Set default Values = 1

            enumReturnRateTYPE originalReturnRateType = slotsGame.m_enumReturnRateType; // save return rate type

            result.TestSymbols.Clear();
            for (int i = 0, n = slotsGame.Symbols.Count; i < n + 3; i++) {    //最后加上3个测试Scatter用的
                result.TestSymbols.Add(new TestWinItem(i));
            }

            result.TestLines.Clear();
            for (int i = 0; i < slotsGame.Lines.Count; i++) {
                result.TestLines.Add(new TestWinItem(i));
            }

            //Jackpot测试，暂时设置为0-20（因为ENUM_JackPotType有0-20）
            result.m_TestJackPotBonusItems.Clear();
            // 21 jackpot statistics slots, indexed by the int value of m_enumJackpotType.
            const int kJackPotTestCount = 21;       //总计21项
            for (int i = 0; i < kJackPotTestCount; i++) {
                result.m_TestJackPotBonusItems.Add(new TestWinItem(i));
            }

            enumReturnRateTYPE nSimRate = SlotsGame.instance.m_enumSimRateType;
            enumReturnRateTYPE nSimRateOld = nSimRate;
            enumReturnRateTYPE nSimRateNew = nSimRate;
            bool bSimRandom = false;
            // A Null simulation rate means cycling through several return rates on the schedule
            // below instead of using one fixed rate.
            if (nSimRate == enumReturnRateTYPE.enumReturnType_Null) {
                nSimRateNew = enumReturnRateTYPE.enumReturnType_Normal;
                bSimRandom = true;
            }
            slotsGame.m_enumReturnRateType = nSimRateNew;
            ChoiceCommonFunc.CreateChoice();

            int zeroCounter = 0;
            int cntTestLine = 0;
            bool bCycle = false;
            result.m_TestNonLineWinItem.Hit = 0;
            result.m_TestNonLineWinItem.WinGold = 0f;
            System.Array.Clear(result.m_TestWin0Nums, 0, result.m_TestWin0Nums.Length);
            int cnt = slotsGame.m_SimulationCount;
            // Each counter is used while it is at least 0, so each rate runs its count plus one
            // spins, in the order 300, 140, Normal, 50, 70, then Normal for the rest. With cnt 700
            // that is 101, 101, 101, 201 and 201 spins.
            int fGroupTime = cnt / 7; //保证 每七十次总的 300%，140%， 100%，50%，70%
            int nCount300 = fGroupTime;
            int nCount140 = fGroupTime;
            int nCountNormal = fGroupTime;
            int nCount50 = (int)(fGroupTime * 2);
            int nCount70 = fGroupTime * (2);
            int nCountNormal2 = fGroupTime;
            int nSimulationSpinCount = 0;
            // Keeps going past cnt while a free-spin round is open, so the last round always
            // finishes.
            while (nSimulationSpinCount < cnt || result.InFreeSpin()) {
                if (bSimRandom) {
                    nSimRateOld = nSimRateNew;
                    if (nCount300 >= 0) {
                        nCount300--;
                        nSimRateNew = enumReturnRateTYPE.enumReturnType_Rate300;
                    } else if (nCount140 >= 0) {
                        nCount140--;
                        nSimRateNew = enumReturnRateTYPE.enumReturnType_Rate140;
                    } else if (nCountNormal2 >= 0) {
                        nCountNormal2--;
                        nSimRateNew = enumReturnRateTYPE.enumReturnType_Normal;
                    } else if (nCount50 >= 0) {
                        nCount50--;
                        nSimRateNew = enumReturnRateTYPE.enumReturnType_Rate50;
                    } else if (nCount70 >= 0) {
                        nCount70--;
                        nSimRateNew = enumReturnRateTYPE.enumReturnType_Rate70;
                    } else {
                        nSimRateNew = enumReturnRateTYPE.enumReturnType_Normal;
                    }

                    // The choice tables are rebuilt only when the rate actually changes.
                    if (nSimRateNew != nSimRateOld) {
                        slotsGame.m_enumReturnRateType = nSimRateNew;
                        ChoiceCommonFunc.CreateChoice();
                        nSimRateOld = nSimRateNew;
                    }
                }

                //Spin:
                bool spinStart = result.Spin();

                //------------
                bool isFreeSpin = result.InFreeSpin();
                //----jackpotValue：------

                if (!isFreeSpin) {
                    // The simulated jackpot pool grows on base spins only.
                    SceneSlotGame.instance.m_uiThreePigsLevel.addJackpotValue(true);
                }

                List<int> iDeck = slotsGame.GetDeck(isFreeSpin);
                if (isFreeSpin) {
                    // In simulation the pig cells become Wild before scoring, with no animation.
                    CheckFreeSpinPigSymbols(ref iDeck, true);
                }

                result = slotsGame.CheckSpinWin(iDeck, result, true);
                if (result.FreeSpinTotalCount > 0) {
                    result.FreeSpinCount++;
                }

                // Builds a histogram of zero-win streaks. When a win ends a streak of k zero
                // spins, buckets 0 to k-1 each gain 1; a streak at least as long as the array adds
                // 1 to the last bucket only. A streak of 3 adds to buckets 0, 1 and 2.
                if (result.SpinWin < 0.000001f) {
                    zeroCounter++;      //累计0倍的次数统计
                } else {
                    if (zeroCounter > 0) {        //当前为有Win状态 但之前为0的话，说明有0倍次数，进行保存：
                        int nLength = result.m_TestWin0Nums.Length;
                        if (zeroCounter >= nLength) {
                            result.m_TestWin0Nums[nLength - 1] += 1;
                        } else {
                            for (int j = 0; j <= zeroCounter - 1; j++) {
                                result.m_TestWin0Nums[j] += 1;
                            }
                        }
                        zeroCounter = 0;
                    }
                }
                nSimulationSpinCount++;
            }

            slotsGame.m_SimulationCount = cnt;
            slotsGame.resultTest = result;


            SceneSlotGame.instance.m_nTotalBet = nOrigTotalBet;    //Back to original Setting

            slotsGame.m_enumReturnRateType = originalReturnRateType;

            // Ends on the Normal rate and rebuilds the choice tables for it.
            slotsGame.m_enumReturnRateType = enumReturnRateTYPE.enumReturnType_Normal;
            ChoiceCommonFunc.CreateChoice();
        }
    }
}
