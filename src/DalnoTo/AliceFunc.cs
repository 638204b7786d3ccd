/*
 * Builds the reel results, scores line wins and runs the free-spin features for one slot level,
 * with all shared state held in static fields. GetDeck draws a symbol grid reel by reel from the
 * weighted choice tables, then adjusts it: it thins scatters, stacks the multi-part Alice wild and
 * applies the random cat wild-reel feature and the sticky-reel handling. CheckSpinWin scores each
 * payline, applies the win multiple and detects scatter triggers. A total bet below 10 selects
 * simulation paths that use m_nSimulationFreeSpinType and the tally fields instead of the saved
 * AliceData. Deck positions are indexed throughout as RowCount * reel + row.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections.Generic;

namespace DalnoTo
{
    public class AliceFunc
    {

        /// <summary>
        /// Saved state read and written by ReadAliceData and SaveAliceData. Its nFreeSpinType
        /// selects the live free-spin mode. Type 0 sets a x3 win multiple, and type 1 enables the
        /// sticky-reel logic. -1 is the value that gates the cat feature as a base-game spin.
        /// </summary>
        public static AliceData m_AliceData = new AliceData();
        /// <summary>
        /// Set by CheckSpinWin when a live base-game spin lands the scatter trigger. Nothing in
        /// this class clears it.
        /// </summary>
        public static bool m_bShowPreFreeSpinFlag = false;
        /// <summary>
        /// Set by CheckSpinWin just before a live retrigger calls freeSpinBegin. Nothing in this
        /// class clears it.
        /// </summary>
        public static bool m_bRetrigerFreeSpinBeginFlag = false;
        public static bool m_bUserStopSpinRevealWildSoundPlagFlag = false;

        /// <summary>
        /// Free-spin type used by simulation in place of m_AliceData.nFreeSpinType. It is reset to
        /// -1 in Simulation whenever GameResult.Spin() returns true.
        /// </summary>
        public static int m_nSimulationFreeSpinType = -1; 


        /// <summary>
        /// Symbol index written into every row of each reel chosen by the cat feature.
        /// </summary>
        public static int m_nCatWildSymbolID = 11;
        /// <summary>
        /// Fallback cat-feature chance, used when the return-rate type matches no case in
        /// getNormalGameCatFeatureProb.
        /// </summary>
        public static float m_fCatWildReelProb = 0.03f;
        /// <summary>
        /// Set when the cat feature fires and cleared only by resetAliceLevelParam.
        /// </summary>
        public static bool m_bCatWildReelFlag = false;
        /// <summary>
        /// The reel-count chances are applied cumulatively from four reels down. With 0.05, 0.1 and
        /// 0.35, a roll below 0.05 gives 4 reels, below 0.15 gives 3 and below 0.5 gives 2. The
        /// remaining range gives 1.
        /// </summary>
        public static float m_fCatWildReel1CountProb = 0.5f;
        public static float m_fCatWildReel2CountProb = 0.35f;
        public static float m_fCatWildReel3CountProb = 0.1f;
        public static float m_fCatWildReel4CountProb = 0.05f;
        /// <summary>
        /// Scratch list of reels already picked in initGameCatFeature. It is filled and cleared
        /// within one call, so the reels picked in that call are distinct.
        /// </summary>
        public static List<int> m_listCatWildReelIDs = new List<int>();

        /// <summary>
        /// Deck indices of the scatters found by the last getResultScatterCount call, with at most
        /// one per checked reel.
        /// </summary>
        public static List<int> m_listDeckScatterKey = new List<int>();



        /// <summary>
        /// Simulation tallies keyed by free-spin type, split into spins awarded on first triggers
        /// and on retriggers. Simulation logs and clears them at the end of a run.
        /// </summary>
        public static Dictionary<int,AliceSimuParam> m_mapTypeFreeSpins = new Dictionary<int, AliceSimuParam>();

        /// <summary>
        /// Simulated-spin counters for the cat feature, the Alice sticky feature and the x3
        /// multiplier. Simulation logs them and then zeroes them.
        /// </summary>
        public static int m_nCatFeatureSpinNum = 0;
        public static int m_nAliceFeatureSpinNum = 0;
        public static int m_nX3FeatureSpinNum = 0;


        /////////////////////////////////////////////////////////////////////////////////////
        /////////////////////////////////////////////////////////////////////////////////////
        // private function
        private static float getNormalGameCatFeatureProb(bool bSimulationFlag )
        {
            SlotsGame slotGame = SlotsGame.instance;
            enumReturnRateTYPE enumType = enumReturnRateTYPE.enumReturnType_Null;

            if (bSimulationFlag == false)
            {
                enumType = slotGame.m_enumReturnRateType;
            }
            else
            {
                enumType = SlotsGame.instance.m_enumSimRateType;
            }


            // The chance depends on the live return-rate type, or on m_enumSimRateType during
            // simulation. For example, Rate300 gives 0.06 and Rate50 gives 0.02, while Normal,
            // Rate140 and Rate70 give 0.03. Any other type, Null included, keeps
            // m_fCatWildReelProb.
            float fResult = m_fCatWildReelProb;
            switch (enumType)
            {
                case enumReturnRateTYPE.enumReturnType_Rate300:

                    fResult = 0.06f;
                    
                    break;
                case enumReturnRateTYPE.enumReturnType_Rate140:
                   
                    fResult = 0.03f;
                    break;
                case enumReturnRateTYPE.enumReturnType_Normal:
                    fResult = 0.03f;
                    break;
                case enumReturnRateTYPE.enumReturnType_Rate50:
                    fResult = 0.02f;
                    break;
                case enumReturnRateTYPE.enumReturnType_Rate70:
                    fResult = 0.03f;
                    break;
                default:
                    break;
            }
            return fResult;
        }
        /// <summary>
        /// Loads AliceData.txt from persistentDataPath with BinaryFormatter. If the file is
        /// missing, it first writes the in-memory data. SaveAliceData writes nothing when the total
        /// bet is below 10, so in that case the file is still missing and false is returned. False
        /// is also returned when the deserialized object is not an AliceData, because the as-cast
        /// yields null.
        /// </summary>
        public static bool ReadAliceData()
        {
            string dataPath = "AliceData";
            BinaryFormatter binFormat = new BinaryFormatter();
            string path = Application.persistentDataPath + "/" + dataPath + ".txt";
            bool bExistdata = File.Exists(path);
            if (bExistdata == false)
            {
                SaveAliceData();
                if (File.Exists(path) == false)
                {
                    return false;
                }
            }

            using FileStream fileStream = File.Open(path, FileMode.Open);
            m_AliceData = binFormat.Deserialize(fileStream) as AliceData;
            if (m_AliceData == null)
            {
                Debug.Log("--------error!!------");
                return false;
            }
            fileStream.Close();
            return true;
        }

        /// <summary>
        /// Overwrites the same file that ReadAliceData loads, since FileMode.Create truncates an
        /// existing file.
        /// </summary>
        public static void SaveAliceData()
        {
            // A total bet below 10 marks simulation; Simulation sets the bet to 1. Simulated spins
            // therefore never write the saved file.
            bool bSimulation = SceneSlotGame.instance.m_nTotalBet < 10;
            if (bSimulation)
            {
                return;
            }
            SlotsGame slotsGame = SlotsGame.instance;

            int type = (int)slotsGame.m_enumLevelType;
            string dataPath = "AliceData";

            string path = Application.persistentDataPath + "/" + dataPath + ".txt";
            BinaryFormatter binFormat = new BinaryFormatter();
            FileStream fileStream = File.Open(path, FileMode.Create);

            binFormat.Serialize(fileStream, m_AliceData);
            fileStream.Close();
        }


        /// <summary>
        /// Clears the cat-feature flag and the scratch reel list.
        /// </summary>
        public static void resetAliceLevelParam()
        {
            m_bCatWildReelFlag = false;
            m_listCatWildReelIDs.Clear();
        }

    

        /// <summary>
        /// Stores and saves the free-spin type before awarding spins, then adds
        /// getFreeSpinNum(nIndex) to NewFreeSpinCount. For type 1 that adds 7 spins.
        /// </summary>
        public static void freeSpinBegin(int nIndex)
        {
            m_AliceData.nFreeSpinType = nIndex;
            SaveAliceData();

            int nNewFreeSpinNum = getFreeSpinNum(nIndex);

            SlotsGame slotsGame = SlotsGame.instance;
            slotsGame.gameResult.NewFreeSpinCount += nNewFreeSpinNum;
            // The accumulated and total counts grow by the whole NewFreeSpinCount, not only by the
            // new award. If NewFreeSpinCount already held 2, type 1 raises both by 9.
            slotsGame.gameResult.FreeSpinAccumCount += slotsGame.gameResult.NewFreeSpinCount;
            slotsGame.gameResult.FreeSpinTotalCount += slotsGame.gameResult.NewFreeSpinCount;
            int type = (int)slotsGame.m_enumLevelType;


            // Applies the same award to the level data handler and closes out that spin's level
            // data.
            OldLevelCommonFunc.addNewFreeSpinCount(nNewFreeSpinNum);
            OldLevelCommonFunc.addTotalFreeSpinCount(nNewFreeSpinNum);
            OldLevelCommonFunc.LevelDataHandlerEndSpin();

             // Type 0 sets the x3 multiple that CheckSpinWin applies to each spin win.
             if (nIndex == 0)
            {
                slotsGame.gameResult.m_fWinMultiple = 3f;
            }

            

        }
        /// <summary>
        /// Maps type 0 to 9 spins, type 1 to 7 and type 2 to 5. Any other value, -1 included, gives
        /// 0.
        /// </summary>
        public static int getFreeSpinNum(int nIndex)
        {
            if (nIndex == 0)
            {
                return 9;
            }
            else if (nIndex == 1)
            {
                return 7;
            }
            else if (nIndex == 2)
            {
                return 5;
            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// Counts scatters on every other reel (0, 2, 4, …), scanning only that reel's m_nReelRow
        /// rows and stopping at the first scatter. The deck index is built with the shared
        /// RowCount. For example, with RowCount 3, a scatter at reel 2, row 1 adds key 7.
        /// </summary>
        public static int getResultScatterCount(List<int> deck)
        {
            m_listDeckScatterKey.Clear();

            int count = 0;
            SlotsGame slotsGame = SlotsGame.instance;
            for (int i = 0; i < slotsGame.Reels.Count; i = i + 2)
            {
                bool normalFlg = false;
                int rowNum = slotsGame.Reels[i].m_nReelRow;
                for (int j = 0; j < rowNum; j++)
                {
                    int k = slotsGame.RowCount * i + j;
                    if (slotsGame.GetSymbol(deck[k]).type == SymbolType.Scatter)
                    {
                        count++;
                        normalFlg = true;
                        m_listDeckScatterKey.Add(k);
                        break;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// In a live type-1 free spin the win check is handed to the level UI's Alice feature
        /// animation; otherwise the win check ends directly.
        /// </summary>
        public static void PreCheckWin()
        {
            SlotsGame slotsGame = SlotsGame.instance;
            bool freeFlag = slotsGame.gameResult.InFreeSpin();
            bool freeSpinTypeFlag = m_AliceData.nFreeSpinType == 1;
            if (freeFlag && freeSpinTypeFlag)
            {
                SceneSlotGame.instance.m_uiAliceLevel.AliceFeatureAniAndCheckWin();
                return;
            }
            else
            {
                slotsGame.CheckWinEnd();
            }
        }


        /// <summary>
        /// Clears the spin win, then scores each line from reel 0 rightward and scales the total by
        /// m_fWinMultiple. The result is added to the game and free-spin totals before scatter
        /// triggers are handled. Live play plays sounds and either retriggers or raises the
        /// pre-free-spin flag. Simulation picks a type and tallies the spins.
        /// </summary>
        public static GameResult CheckSpinWin(List<int> iDeck, ref GameResult result, bool bSimulationFlag)
        {
            result.ResetSpin();
            SlotsGame slotsGame = SlotsGame.instance;
            bool freeFlag = result.InFreeSpin();

            int freeSpinType = m_AliceData.nFreeSpinType;
            if (bSimulationFlag == true)
            {
                freeSpinType = m_nSimulationFreeSpinType;
            }


            // Sticky substitution applies only during free spins of type 1.
            freeFlag &= (freeSpinType == 1);
            int[] lineDeck = new int[slotsGame.Reels.Count];

            int lineNum = slotsGame.Lines.Count;
            for (int i = 0; i < lineNum; i++)
            {
                #region get lineDeck
                Line line = slotsGame.GetLine(i);

                for (int j = 0; j < slotsGame.Reels.Count; j++)
                {
                    // line.Slots[j] is the row on reel j. With RowCount 3, row 2 on reel 1 reads
                    // deck index 5.
                    lineDeck[j] = iDeck[slotsGame.RowCount * j + line.Slots[j]];

                    if (freeFlag)
                    {
                        int nOutIndex;
                        // A sticky symbol at that row replaces the drawn symbol with the index of
                        // the sticky's type, so sticky wilds pay on lines whatever was drawn
                        // beneath them.
                        bool isSticky = slotsGame.Reels[j].isStickyPos(line.Slots[j], out nOutIndex);
                        if (isSticky)
                        {
                            SymbolType symbolType = slotsGame.Reels[j].m_listStickySymbol[nOutIndex].m_symbolType;
                            int nSymbolIdx = slotsGame.GetSymbolIdxByType(symbolType);
                            lineDeck[j] = nSymbolIdx;
                        }
                    } // end if freeFlag 

                }
                #endregion

                // Leading wilds extend the run until the first non-wild fixes firstIdx. If that
                // symbol is not normal and wilds came before it, the run stops. Later reels
                // continue the run only if they are the same kind, or a wild when the first symbol
                // is normal. For example, Wild, A, A, B gives linkNum 3, firstIdx A and
                // linkStopIndex 2. Wild, Scatter gives linkNum 1 with firstIdx -1.
                int linkNum = 0;
                int linkStopIndex = 0;
                bool firstFlg = false;
                int firstIdx = -1;
                for (int j = 0; j < slotsGame.Reels.Count; j++)
                {
                    bool normalFlg = slotsGame.GetSymbol(lineDeck[j]).IsNormalSymbol();
                    if (firstFlg == false)
                    {

                        if (slotsGame.GetSymbol(lineDeck[j]).IsWild() == false)
                        {
                            if (normalFlg == false && linkNum > 0)
                            {
                                break;
                            }
                            firstIdx = lineDeck[j];
                            firstFlg = true;
                        }
                        linkNum++;
                        linkStopIndex = j;
                    }
                    else
                    {
                        Symbol firstSymbol = slotsGame.GetSymbol(firstIdx);

                        normalFlg = firstSymbol.IsNormalSymbol();
                        bool tmpFlag = false;
                        tmpFlag = slotsGame.isSamekindSymbol(firstIdx, lineDeck[j]);
                        if (tmpFlag || (slotsGame.GetSymbol(lineDeck[j]).IsWild() && normalFlg))
                        {
                            linkNum++;
                            linkStopIndex = j;
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                if (linkNum < 1) { continue; }


                Symbol symbol = null;
                float reward = 0;

                // firstIdx still -1 means the whole run was wild, so it is paid from the Wild
                // symbol's table and recorded under Wild's index.
                if (firstIdx == -1)
                {
                    SymbolType symbolType = SymbolType.Wild;

                    symbol = slotsGame.GetSymbolByType(symbolType);
                    // Rewards are indexed by run length minus one, so each table needs an entry
                    // for every possible run length up to the reel count.
                    reward = symbol.m_fRewards[linkNum - 1];
                    firstIdx = slotsGame.GetSymbolIdxByType(symbolType);
                }
                else
                {
                    symbol = slotsGame.GetSymbol(firstIdx);
                    reward = symbol.m_fRewards[linkNum - 1];
                }

                // The reward is truncated before the test, so only rewards with a nonzero integer
                // part pay. A reward of 0.5 becomes 0 and is skipped.
                if ((int)(reward) != 0)
                {

                    // The per-line stake is the total bet divided by the line count. With a bet of
                    // 50 on 25 lines, a reward of 20 pays 40.
                    float winCoin = ((float)SceneSlotGame.instance.m_nTotalBet / slotsGame.Lines.Count);
                    float win = reward * winCoin;
                    result.Wins.Add(new WinItem(i, firstIdx, linkNum, win, false, linkStopIndex));
                    result.SpinWin += win;

                    // Per-symbol statistics are kept only when the test tables are filled, as
                    // Simulation does.
                    if (result.TestSymbols.Count != 0 && result.TestLines.Count != 0)
                    {
                        result.TestSymbols[firstIdx].Hit++;
                        result.TestSymbols[firstIdx].WinGold += win;
                    }
                }
            }


            // The multiplier scales the whole spin win. It is 3 in type-0 free spins, set by
            // freeSpinBegin or by Simulation.
            result.SpinWin *= result.m_fWinMultiple;
            result.GameWin += result.SpinWin;
            if (result.InFreeSpin())
            {
                result.FreeSpinTotalWins += result.SpinWin;
                result.FreeSpinAccumWins += result.SpinWin;
            }

            // A trigger needs exactly 3 scatters, or exactly 2 while already in free spins. Four
            // scatters in the base game do not match.
            int scatterNum = slotsGame.GetResultSymbolCount(iDeck, SymbolType.Scatter);
            bool bInFreeSpinFlag = result.InFreeSpin();
            bool bScatterResultCountFlag = false;
            if (scatterNum == 3 || (bInFreeSpinFlag && scatterNum == 2))
            {
                bScatterResultCountFlag = true;
            }

            if (bScatterResultCountFlag == false)
            {
                return result;
            }
            if (bSimulationFlag == false)
            {
                // A live retrigger reuses the saved type through freeSpinBegin, which saves again
                // and adds spins. A base-game trigger only locks the buttons and sets
                // m_bShowPreFreeSpinFlag; it awards no spins here.
                if (result.InFreeSpin())
                {
                    OldLevelAudioManager.PlayRetriggerSound();
                    m_bRetrigerFreeSpinBeginFlag = true;

                    int nType = AliceFunc.m_AliceData.nFreeSpinType;
                    AliceFunc.freeSpinBegin(nType);
                }
                else
                {
                    OldLevelAudioManager.PlayFreeGameTriggeredSound();
                    SceneSlotGame.instance.ButtonEnable(false);
                    SceneSlotGame.instance.btnSpin.interactable = false;

                    m_bShowPreFreeSpinFlag = true;
                }
            }
            else
            {
                // In simulation a first trigger picks type 0, 1 or 2 uniformly, since the integer
                // Random.Range excludes its maximum. A retrigger keeps the current type.
                int nAddFreeSpinNum = 0;
                bool bRetriggerFlag = false;
                if (result.InFreeSpin())
                {
                    nAddFreeSpinNum = getFreeSpinNum(m_nSimulationFreeSpinType);
                    bRetriggerFlag = true;
                }
                else
                {
                    m_nSimulationFreeSpinType = UnityEngine.Random.Range(0, 3);
                    nAddFreeSpinNum = getFreeSpinNum(m_nSimulationFreeSpinType);
                }


                // The award goes to the type's begin count or retrigger count, creating the entry
                // for that type on its first trigger.
                bool bhasKey = m_mapTypeFreeSpins.ContainsKey(m_nSimulationFreeSpinType);
                if (bhasKey)
                {
                    AliceSimuParam simuParam = m_mapTypeFreeSpins[m_nSimulationFreeSpinType];
                    if (bRetriggerFlag == false)
                    {
                        simuParam.nBeginFreeSpinNum += nAddFreeSpinNum;
                    }
                    else
                    {
                        simuParam.nRetrigerFreeSpinNum += nAddFreeSpinNum;
                    }
                    
                }
                else
                {
                    AliceSimuParam simuParam = new AliceSimuParam();
                    simuParam.nFreeSpinType = m_nSimulationFreeSpinType;
                    if (bRetriggerFlag == false)
                    {
                        simuParam.nBeginFreeSpinNum = nAddFreeSpinNum;
                    }
                    else
                    {
                        simuParam.nRetrigerFreeSpinNum = nAddFreeSpinNum;
                    }

                    m_mapTypeFreeSpins.Add(m_nSimulationFreeSpinType, simuParam);
                }


                // Counts are added in the same way as in freeSpinBegin, with the accumulated and
                // total counts growing by all of NewFreeSpinCount.
                result.NewFreeSpinCount += nAddFreeSpinNum;
                result.FreeSpinAccumCount += result.NewFreeSpinCount;
                result.FreeSpinTotalCount += result.NewFreeSpinCount;
            }

            return result;
        }
        /// <summary>
        /// Turns one to four randomly chosen whole reels into the cat wild symbol. It never runs
        /// when the current type is 0 or 1. With type -1 it fires at the return-rate chance; with
        /// any other type, such as 2, the chance check is skipped and it always fires.
        /// </summary>
        private static  bool initGameCatFeature(ref List<int> deck)
        {
            SlotsGame slotsGame = SlotsGame.instance;

            bool bSimulationFlag = SceneSlotGame.instance.m_nTotalBet < 10;
            if (bSimulationFlag)
            {
                if (m_nSimulationFreeSpinType == 0 || m_nSimulationFreeSpinType == 1)
                {
                    return false;
                }
            }
            else
            {
                if (m_AliceData.nFreeSpinType == 0 || m_AliceData.nFreeSpinType == 1)
                {
                    return false;
                }
            }

            // Returns false only when this roll exceeds the chance and the type is -1.
            float fProb = UnityEngine.Random.Range(0.0f, 1.0f);
            float fNormalProb = getNormalGameCatFeatureProb(bSimulationFlag);

            int freeSpinType = m_AliceData.nFreeSpinType;
            if (bSimulationFlag)
            {
                freeSpinType = m_nSimulationFreeSpinType;
            }

            if (fProb > fNormalProb && freeSpinType == -1)
            {
                return false;
            }


            m_bCatWildReelFlag = true;

            // The second roll picks the reel count from the cumulative thresholds on the
            // probability fields.
            int nWildReelNum = 0;
            fProb = UnityEngine.Random.Range(0.0f, 1.0f);
            if (fProb < m_fCatWildReel4CountProb)
            {
                nWildReelNum = 4;
            }
            else if (fProb < m_fCatWildReel4CountProb + m_fCatWildReel3CountProb)
            {
                nWildReelNum = 3;
            }
            else if (fProb < m_fCatWildReel4CountProb + m_fCatWildReel3CountProb + m_fCatWildReel2CountProb)
            {
                nWildReelNum = 2;
            }
            else
            {
                nWildReelNum = 1;
            }

            for (int i = 0; i < nWildReelNum; i++)
            {

                // Rerolls from 0–4 until it gets an unused reel. This terminates because at most
                // four reels are picked from five candidates.
                int randomReelID = UnityEngine.Random.Range(0, 5);
                bool bExistReelID = m_listCatWildReelIDs.Contains(randomReelID);
                while (true)
                {
                    if (bExistReelID == false)
                    {
                        m_listCatWildReelIDs.Add(randomReelID); //存储 wild reel ids
                        break;
                    }
                    else
                    {
                        randomReelID = UnityEngine.Random.Range(0, 5);
                        bExistReelID = m_listCatWildReelIDs.Contains(randomReelID);
                    }
                }

                // Fills every row of the chosen reel, replacing whatever was drawn there.
                for (int j = 0; j < slotsGame.RowCount; j++)
                {
                    int nResultIndex = slotsGame.RowCount * randomReelID + j;
                    deck[nResultIndex] = m_nCatWildSymbolID;
                }
            }

            //修改随机图标


            for (int i = 0; i < slotsGame.Reels.Count; i++)
            {
                // On reels not taken by the cat wilds, each symbol index 7, 8 or 9 is replaced by
                // a uniform index from 0 to 6 when a 0–99 roll falls below 80, that is, 80% of the
                // time.
                bool bExistIDs = m_listCatWildReelIDs.Contains(i);
                if (bExistIDs)
                {
                    continue;
                }

                for (int j = 0; j < slotsGame.RowCount; j++)
                {
                    int nResultIndex = slotsGame.RowCount * i + j;
                    int nSymbolIdx = deck[nResultIndex];
                    if (nSymbolIdx == 7 || nSymbolIdx == 8 || nSymbolIdx == 9)
                    {
                        int nRandomNum = UnityEngine.Random.Range(0, 100);
                        if (nRandomNum < 80)
                        {
                            deck[nResultIndex] = UnityEngine.Random.Range(0, 7);
                        }

                    }

                }
            }
            // The list is emptied so the next call starts with no picked reels, while
            // m_bCatWildReelFlag stays set.
            m_listCatWildReelIDs.Clear();

            //randomReelID 0-4


            return true;
        }

        /// <summary>
        /// On every reel that holds sticky symbols, each row whose symbol is Wild or Scatter is
        /// redrawn from that reel's weight table until it is neither type. The loop ends only if
        /// the table can yield such a symbol.
        /// </summary>
        private static void checkDeckAliceStickyReel(ref List<int> deck)
        {
            SlotsGame slotsGame = SlotsGame.instance;
            for (int i = 0; i < slotsGame.Reels.Count; i++)
            {
                int nStickysymbolNum = slotsGame.Reels[i].m_listStickySymbol.Count;
                if (nStickysymbolNum == 0)
                {
                    continue;
                }

                for (int j = 0; j < slotsGame.RowCount; j++)
                {
                    int nDeckIndex = slotsGame.RowCount * i + j;
                    int nSymbolIdx = deck[nDeckIndex];
                    SymbolType symbolType = slotsGame.GetSymbol(nSymbolIdx).type;

                    while (symbolType == SymbolType.Wild || symbolType == SymbolType.Scatter)
                    {
                        int randomID = UnityEngine.Random.Range(0, slotsGame.choice[i].ValueTotal);
                        nSymbolIdx = slotsGame.choice[i].Choice(randomID);
                        symbolType = slotsGame.GetSymbol(nSymbolIdx).type;
                    }

                    deck[nDeckIndex] = nSymbolIdx;
                }

            }
        }
        /// <summary>
        /// Finds each reel holding any symbol whose kind tag contains "wildAlice", then redraws the
        /// scatters on those reels.
        /// </summary>
        private static void checkDeckAliceReelNoScatter(ref List<int> deck)
        {
            SlotsGame slotsGame = SlotsGame.instance;

            List<int> listReelIndexNoScatter = new List<int>();
            for (int i = 0; i < slotsGame.Reels.Count; i++)
            {
                for (int j = 0; j < slotsGame.RowCount; j++)
                {
                    int nDeckIndex = slotsGame.RowCount * i + j;
                    int nSymbolIdx = deck[nDeckIndex];
                    string strKindTag = slotsGame.GetSymbol(nSymbolIdx).m_strKindTag;

                    if (strKindTag.Contains("wildAlice"))
                    {
                        listReelIndexNoScatter.Add(i);
                        break;
                    }

                    
                }

            }

            int nReelNum = listReelIndexNoScatter.Count;
            for (int i = 0; i < nReelNum; i++)
            {
                int nReelIndex = listReelIndexNoScatter[i];

                for (int j = 0; j < slotsGame.RowCount; j++)
                {
                    int nDeckIndex = slotsGame.RowCount * nReelIndex + j;
                    int nSymbolIdx = deck[nDeckIndex];
                    SymbolType symbolType = slotsGame.GetSymbol(nSymbolIdx).type;
                    if (symbolType != SymbolType.Scatter)
                    {
                        continue;
                    }

                    // A redraw is kept only when it is a Normal-type symbol, so a wild drawn here
                    // is also rejected.
                    while (symbolType != SymbolType.Normal)
                    {
                        int randomID = UnityEngine.Random.Range(0, slotsGame.choice[nReelIndex].ValueTotal);
                        nSymbolIdx = slotsGame.choice[nReelIndex].Choice(randomID);
                        symbolType = slotsGame.GetSymbol(nSymbolIdx).type;
                    }

                    deck[nDeckIndex] = nSymbolIdx;


                }


            }


            listReelIndexNoScatter.Clear();
        }

        /// <summary>
        /// Stacks the Alice wild downward on every reel except the first and last. When a row holds
        /// wildAlice1–4, the row below becomes the next piece. Because each step reads the updated
        /// deck, a wildAlice1 in row 0 with RowCount 3 turns rows 1 and 2 into pieces 2 and 3.
        /// </summary>
        private static void CheckDeckAliceBigSymbol(ref List<int> deck)
        {
            SlotsGame slotsGame = SlotsGame.instance;
            for (int i = 0; i < slotsGame.Reels.Count; i++)
            {
                if (i == 0 || i == slotsGame.Reels.Count - 1)
                {
                    continue;
                }


                for (int j = 1; j < slotsGame.RowCount; j++)
                {
                    // This holds the symbol index of the row above the one being written.
                    int nDeckIndex = deck[slotsGame.RowCount * i + j - 1];
                    SymbolType symbolType = slotsGame.GetSymbol(nDeckIndex).type;
                    string strKindTag = slotsGame.GetSymbol(nDeckIndex).m_strKindTag;
                    if (strKindTag.Contains("wildAlice") == false || strKindTag == "wildAlice5")
                    {
                        continue;
                    }

                    int nDeckID = getAliceCurDeckID(strKindTag);
                    deck[slotsGame.RowCount * i + j] = nDeckID;
                }
            }
        }
        /// <summary>
        /// Steps wildAlice1–4 to the next piece's tag and looks up the wild with that tag. Callers
        /// check the tag before calling and skip wildAlice5 and tags that are not Alice pieces.
        /// </summary>
        private static int getAliceCurDeckID(string strPreTag)
        {
            SlotsGame slotsGame = SlotsGame.instance;
            SymbolType symbolType = SymbolType.Wild;
            string strNewTag = string.Empty;
            if (strPreTag == "wildAlice1")
            {
                strNewTag = "wildAlice2";
            }
            else if (strPreTag == "wildAlice2")
            {
                strNewTag = "wildAlice3";
            }
            else if (strPreTag == "wildAlice3")
            {
                strNewTag = "wildAlice4";
            }
            else if (strPreTag == "wildAlice4")
            {
                strNewTag = "wildAlice5";
            }
            else
            {
            }
            int nDeckID = slotsGame.GetSymbolIdByTypeAndKindTag(symbolType, strNewTag);

            return nDeckID;
        }



        /// <summary>
        /// Draws each position from that reel's weight table: a uniform value below ValueTotal is
        /// mapped to a symbol by Choice. The adjustments that follow depend on order. Scatter
        /// thinning comes first; the later steps run only when the level limits scatters to one per
        /// reel. Those steps are big-symbol stacking, then the cat feature, then sticky handling.
        /// </summary>
        public static List<int> GetDeck(bool bFreeSpinFlag, bool bInitFlag = false)
        {

            List<int> result = new List<int>();
            SlotsGame slotsGame = SlotsGame.instance;

            for (int i = 0; i < slotsGame.Reels.Count; i++)
            {
                for (int j = 0; j < slotsGame.RowCount; j++)
                {
                    int randomID = UnityEngine.Random.Range(0, slotsGame.choice[i].ValueTotal);
                    int nSymbolIdx = slotsGame.choice[i].Choice(randomID);
                    result.Add(nSymbolIdx);
                }
            }

            bool bSimulationFlag = SceneSlotGame.instance.m_nTotalBet < 10;
            int freeSpinType = m_AliceData.nFreeSpinType;
            if (bSimulationFlag)
            {
                freeSpinType = m_nSimulationFreeSpinType;
            }


            if (bFreeSpinFlag)
            {
                // During free spins, every scatter on reel 2 is redrawn because the chance is 1.
                // Once more than 10 free spins have been counted in total, scatters on reel 4 are
                // redrawn with an 80% chance each.
                int nRplaceScatterReelNum = 2;
                int symbolScatterIdx = slotsGame.GetSymbolIdxByType(SymbolType.Scatter);

                int nRelaceNum = ReduceReelSpecialSymbolProb(ref result, nRplaceScatterReelNum, symbolScatterIdx, 1f);

                int totalFreeSpinNum = slotsGame.gameResult.FreeSpinTotalCount;
                if (bSimulationFlag == true)
                {
                    totalFreeSpinNum = slotsGame.resultTest.FreeSpinTotalCount;
                }


                if (totalFreeSpinNum > 10)
                {
                    int nSecondreplace5Scatter = ReduceReelSpecialSymbolProb(ref result, 4, symbolScatterIdx, 0.8f);
                }


                // For type 1, getStickyReelNum counts the sticky inner reels and returns the first
                // non-sticky one. The wildAlice1 start piece on that reel is thinned at 0.2 with
                // one sticky reel and 0.7 with two. With three sticky reels, fProb stays 0 and the
                // reel index stays 0.
                if (freeSpinType == 1)
                {
                    int nOutCheckReelIndex;
                    int nStickyAliceReelNum = getStickyReelNum(out nOutCheckReelIndex);

                    float fProb = 0f;

                    if (nStickyAliceReelNum == 1)
                    {
                        fProb = 0.2f;
                    }

                    if (nStickyAliceReelNum == 2)
                    {
                        fProb = 0.7f;
                    }

                    if (nStickyAliceReelNum > 0)
                    {
                        int symbolAliceIdx = slotsGame.GetSymbolIdByTypeAndKindTag(SymbolType.Wild, "wildAlice1");

                        int nOutRelaceNum = ReduceReelSpecialSymbolProb(ref result, nOutCheckReelIndex, symbolAliceIdx, fProb);
                        if (nOutRelaceNum > 0)
                        {
                            UnityEngine.Debug.Log("-------nStickyAliceReelNum----nReplaceNum: " + nStickyAliceReelNum + "----" + nOutRelaceNum);
                        }
                    } // end if 
                }


            } // end if (bFreeSpinFlag)

            // If the level does not limit scatters to one per reel, the deck returns here without
            // stacking, cat feature or sticky handling.
            bool PanelCornering = LevelCommonFunctions.isOnlyOneScatterInReel(slotsGame.m_enumLevelType);
            if (PanelCornering == false)
            {
                return result;
            }
            LevelCommonFunctions.CheckDeckOneScatterInReel(ref result);

            // Stacking runs before the bInitFlag return, so an initial deck also shows complete
            // Alice stacks.
            CheckDeckAliceBigSymbol(ref result);

            if (bInitFlag)
            {
                return result;
            }

            // The cat feature runs in both modes; simulation counts it and live play schedules its
            // effect.
            bool bCatReelFlag = initGameCatFeature(ref result);
            if (bCatReelFlag && bSimulationFlag)
            {
                m_nCatFeatureSpinNum++;
            }

            if (bCatReelFlag && bSimulationFlag == false)
            {
                SceneSlotGame.instance.m_uiAliceLevel.DelayPlayCatFeatureEffect(0f);
            }

            bool bCheckDeckAliceReelFlag = false;
            // In live type-1 free spins, scatters are cleared from the Alice reels first, then
            // wilds and scatters are cleared under the sticky reels. Simulation does neither; it
            // counts the spin and turns every reel carrying an Alice piece into sticky wilds.
            if (bFreeSpinFlag && freeSpinType == 1)
            {
                if (bSimulationFlag)
                {
                    bCheckDeckAliceReelFlag = true;
                }

                if (bSimulationFlag == false)
                {
                    bCheckDeckAliceReelFlag = true;
                    checkDeckAliceReelNoScatter(ref result);
                    checkDeckAliceStickyReel(ref result);
                }

            }

            if (bCheckDeckAliceReelFlag && bSimulationFlag)
            {
                m_nAliceFeatureSpinNum++;
                setAliceReelToAllWild(ref result);
            }

            return result;
        }

        private static void ModifyTestDeck(ref List<int> deck)
        {
            if (OldLevelCommonFunc.RELEASE_VERSION)
            {
                return;
            }

            // Skipped in release builds. Otherwise, on base-game spins that pass a roll of 20 or
            // more out of 0–99 (80%), deck indices 0 through 5 and 10 are set to symbol index 0.
            int nRandomNum = UnityEngine.Random.Range(0, 100);
            if (nRandomNum < 20)
            {
                return;
            }

            SlotsGame slotsGame = SlotsGame.instance;
            bool _isInFreeSpin = slotsGame.gameResult.InFreeSpin();
            if (_isInFreeSpin)
            {
                return;
            }
            int scatterIdx = slotsGame.GetSymbolIdxByType(SymbolType.Scatter);
            deck[0] = 0;
            deck[5] = 0;
            deck[10] = 0;
            deck[0] = 0;
            deck[1] = 0;
            deck[2] = 0;
            deck[3] = 0;
            deck[4] = 0;

        }

        /// <summary>
        /// On one reel, each position holding nSymbolID is redrawn with chance fProb until a
        /// different symbol comes up, and the number of replacements is returned. Since the float
        /// roll tops out at 1, a chance of 1 always replaces and a chance of 0 almost never does.
        /// </summary>
        private static int ReduceReelSpecialSymbolProb(ref List<int> result, int nReelIndex, int nSymbolID, float fProb)
        {
            SlotsGame slotsGame = SlotsGame.instance;

            int nRelacenum = 0;


            int i = nReelIndex;
            for (int j = 0; j < slotsGame.RowCount; j++)
            {
                int randomID;
                int k = slotsGame.RowCount * i + j;
                int symbolIdx = result[k];
                if (symbolIdx == nSymbolID)
                {

                    float fRandom = UnityEngine.Random.Range(0f, 1f);
                    if (fRandom > fProb)
                    {
                        continue;
                    }
                    while (symbolIdx == nSymbolID)
                    {
                        randomID = UnityEngine.Random.Range(0, slotsGame.choice[i].ValueTotal);
                        symbolIdx = slotsGame.choice[i].Choice(randomID);
                    }
                    result[k] = symbolIdx;
                    nRelacenum++;
                }
            }

            return nRelacenum;
        }

        /// <summary>
        /// Checks row 0 of reels 1 to 3 for a sticky symbol. It returns the sticky count and
        /// outputs the first non-sticky reel, or 0 if all three are sticky. If only reel 1 is
        /// sticky, it returns 1 with index 2.
        /// </summary>
        private static int getStickyReelNum(out int nCheckReelIndex)
        {
            SlotsGame slotsGame = SlotsGame.instance;
            int nStickyReelNum = 0;
            nCheckReelIndex = 0;
            for (int i = 1; i <= 3; i++)
            {
                int nOutIndex;
                bool bSticky = slotsGame.Reels[i].isStickyPos(0, out nOutIndex);
                if (bSticky)
                {
                    nStickyReelNum++;
                }
                else
                {
                    if (nCheckReelIndex == 0)
                    {
                        nCheckReelIndex = i;
                    }
                }
            }

            return nStickyReelNum;

        }
        /// <summary>
        /// Adds a Wild sticky entry with no GameObject for every row of each reel that holds an
        /// Alice piece. CheckSpinWin then substitutes those wilds on lines during type-1 free
        /// spins.
        /// </summary>
        private static void setAliceReelToAllWild(ref List<int> result)
        {
            SlotsGame slotsGame = SlotsGame.instance;


            List<int> listReelIndexNotWild = new List<int>();
            for (int i = 0; i < slotsGame.Reels.Count; i++)
            {
                for (int j = 0; j < slotsGame.RowCount; j++)
                {
                    int nDeckIndex = slotsGame.RowCount * i + j;
                    int nSymbolIdx = result[nDeckIndex];
                    string strKindTag = slotsGame.GetSymbol(nSymbolIdx).m_strKindTag;

                    if (strKindTag.Contains("wildAlice"))
                    {
                        listReelIndexNotWild.Add(i);
                        break;
                    }


                }

            }


            int nReelNum = listReelIndexNotWild.Count;
            for (int i = 0; i < nReelNum; i++)
            {
                int nReelIndex = listReelIndexNotWild[i];

                for (int j = 0; j < slotsGame.RowCount; j++)
                {

                    SymbolType symbolType = SymbolType.Wild;
                    StickySymbol stickySymbol = new StickySymbol(null, symbolType, j);

                    SlotsGame.instance.Reels[nReelIndex].m_listStickySymbol.Add(stickySymbol);


                }

            } //end for






            listReelIndexNotWild.Clear();




        }


        /// <summary>
        /// Rebuilds each reel's m_curSymbolIds to the visible rows plus the extra symbols, filling
        /// every slot with a uniform symbol index from 0 to 6.
        /// </summary>
        public static void SetRandomSymbolToReel()
        {
            SlotsGame slotsGame = SlotsGame.instance;


            for (int i = 0; i < slotsGame.Reels.Count; i++)
            {
                int nAllSymbolNum = slotsGame.Reels[i].m_nReelRow + slotsGame.Reels[i].m_nAddSymbolNums;

                slotsGame.Reels[i].m_curSymbolIds = new int[nAllSymbolNum];

                for (int j = 0; j < nAllSymbolNum; j++)
                {
                    int nRandomID = 0;

                    nRandomID = UnityEngine.Random.Range(0, 7);

                    slotsGame.Reels[i].SetSymbol(j, nRandomID);
                }
            }
        }

        /// <summary>
        /// Reads the last entry of m_curSymbolIds. If it is not an Alice piece, or is the final
        /// piece wildAlice5, the reel is marked started and true is returned. If it is pieces 1–4,
        /// false is returned and the flag is left unchanged.
        /// </summary>
        public static bool isReelCanStartDeck(int nReelID)
        {
            SlotsGame slotsGame = SlotsGame.instance;
            SlotsReel slotsReel = slotsGame.Reels[nReelID];

            int nIndex = slotsReel.m_nReelRow + slotsReel.m_nAddSymbolNums - 1;
            int nSymbolIdx = slotsReel.m_curSymbolIds[nIndex];
            SymbolType symboltype = slotsGame.GetSymbol(nSymbolIdx).type;
            string strKindTag = slotsGame.GetSymbol(nSymbolIdx).m_strKindTag;

            if (strKindTag.Contains("wildAlice") == false || strKindTag == "wildAlice5")
            {
                slotsReel.m_bHasStartDectFlag = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Index 0 passes its symbol through. Otherwise, if the symbol above is wildAlice1–4, the
        /// next piece is returned in place of SymbolIdx, matching CheckDeckAliceBigSymbol; for
        /// example, wildAlice2 above gives wildAlice3's index.
        /// </summary>
        public static int checkBigSymbolIdx(int nReelIndex, int SymbolIdx, int nIndex)
        {
            if (nIndex < 1)
            {
                return SymbolIdx;
            }

            SlotsGame slotsGame = SlotsGame.instance;
            SlotsReel slotsReel = slotsGame.Reels[nReelIndex];

            int nUpSymbolIdx = slotsReel.m_curSymbolIds[nIndex - 1];
            string strKindTag = slotsGame.GetSymbol(nUpSymbolIdx).m_strKindTag;

            if (strKindTag.Contains("wildAlice") == false || strKindTag == "wildAlice5")
            {
                return SymbolIdx;
            }

            int nResultSymbolIdx = getAliceCurDeckID(strKindTag);
            return nResultSymbolIdx;
        }

        public static bool isStopReel(int nReelIndex)
        {
            SlotsGame slotsGame = SlotsGame.instance;
            bool needsRevealSticky = false;

            // Only live state is read here: the live game result and the saved type, never the
            // simulation type.
            if (slotsGame.gameResult.InFreeSpin() && m_AliceData.nFreeSpinType == 1)
            {
                needsRevealSticky = true;
            }

            if (needsRevealSticky == false)
            {
                return false;
            }

            int nOutindex;
            bool bSticky = slotsGame.Reels[nReelIndex].isStickyPos(0, out nOutindex);
            if (bSticky)
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// Rebuilds the sticky Alice reels from the saved keys, decoding the reel as key /
        /// RowCount; with RowCount 3, key 7 gives reel 2. The row part of each key is computed but
        /// not passed on.
        /// </summary>
        public static void recoverStickySymbols()
        {
            if (AliceFunc.m_AliceData.nFreeSpinType != 1)
            {
                return;
            }

            SlotsGame slotsGame = SlotsGame.instance;
            List<int> listStickyKeys = m_AliceData.listStickyAliceKey;
            for (int i = 0; i < listStickyKeys.Count; i++)
            {
                int nKey = listStickyKeys[i];
                int nReelIndex = nKey / slotsGame.RowCount;
                int nPosIndex = nKey % slotsGame.RowCount;

                stickyAlice(nReelIndex);
            }
        }


        /// <summary>
        /// Spawns the five pieces wildAlice1 to wildAlice5 from the pool under the sticky-symbol
        /// container. Each piece is placed over Symbols[0..4] of the reel and registered as a Wild
        /// sticky at rows 0–4. The reel therefore needs at least five Symbols.
        /// </summary>
        private static void stickyAlice(int nReelIndex)
        {
            SlotsGame slotsGame = SlotsGame.instance;

            int[] symbolIds = { -1, -1, -1, -1, -1 };
            string[] strTags = { "wildAlice1", "wildAlice2", "wildAlice3", "wildAlice4", "wildAlice5" };


            for (int i = 0; i < 5; i++)
            {
                symbolIds[i] = slotsGame.GetSymbolIdByTypeAndKindTag(SymbolType.Wild, strTags[i]);
                Symbol symbol = slotsGame.GetSymbol(symbolIds[i]);

                GameObject goStickySymbol = SymbolObjectPool.Spawn(symbol.prfab);
                goStickySymbol.transform.SetParent(slotsGame.m_goStickySymbolsDir.transform);
                goStickySymbol.transform.localScale = Vector3.one;

                int nReelIDX = nReelIndex;
                goStickySymbol.transform.position = slotsGame.Reels[nReelIDX].Symbols[i].transform.position;

                StickySymbol stickySymbol = new StickySymbol(goStickySymbol, SymbolType.Wild, i);


                SlotsGame.instance.Reels[nReelIDX].m_listStickySymbol.Add(stickySymbol);

            }

        }

        /// <summary>
        /// Runs the batch simulation on a fresh resultTest. The total bet is set to 1 so that every
        /// bet-below-10 check takes its simulation path. Test tables are sized to the symbol count
        /// plus 3, one entry per line, and 21 jackpot items.
        /// </summary>
        public static void Simulation()
        {
            SlotsGame slotsGame = SlotsGame.instance;
            slotsGame.resultTest = new GameResult();
            GameResult result = slotsGame.resultTest;
            result.ResetGame(true);


            int bateAmountBackup = SceneSlotGame.instance.m_nTotalBet;
            SceneSlotGame.instance.m_nTotalBet = 1;

            enumReturnRateTYPE enumType_Backup = slotsGame.m_enumReturnRateType;


            result.TestSymbols.Clear();
            int tSymbolNum = slotsGame.Symbols.Count;
            for (int i = 0; i < (tSymbolNum + 3); i++)
            {
                result.TestSymbols.Add(new TestWinItem(i));
            }
            result.TestLines.Clear();
            for (int i = 0; i < slotsGame.Lines.Count; i++)
            {
                result.TestLines.Add(new TestWinItem(i));
            }

            result.m_TestJackPotBonusItems.Clear();
            for (int i = 0; i < 21; i++)
            {
                result.m_TestJackPotBonusItems.Add(new TestWinItem(i));
            }



            enumReturnRateTYPE enumType = SlotsGame.instance.m_enumSimRateType;
            enumReturnRateTYPE enumTypeNow = enumType;
            bool bTestSimuFlag = false;
            // A Null sim rate enables cycling, starting at Normal; otherwise the whole run uses
            // m_enumSimRateType. The cat-feature chance reads m_enumSimRateType, so during cycling
            // it uses the m_fCatWildReelProb fallback.
            if (enumType == enumReturnRateTYPE.enumReturnType_Null)
            {
                enumTypeNow = enumReturnRateTYPE.enumReturnType_Normal;
                bTestSimuFlag = true;
            }
            slotsGame.m_enumReturnRateType = enumTypeNow;
            ChoiceCommonFunc.CreateChoice();


            int nFreeSpinCnt = 0;
            int nTotalWinZero = 0;
            bool firstFlag = false;

            result.m_TestNonLineWinItem.Hit = 0;
            result.m_TestNonLineWinItem.WinGold = 0;

            Array.Clear(result.m_TestWin0Nums, 0, result.m_TestWin0Nums.Length);

            int n = slotsGame.m_SimulationCount;

            // The block counters are tested with >= 0, so each block runs one spin more than its
            // counter. For n = 700 that is 101 spins each of Rate300, Rate140 and Normal, then 201
            // each of Rate50 and Rate70, then Normal.
            int simuType1Count = n / 7;
            int simuType1Count2 = simuType1Count;
            int simuType1Count3 = simuType1Count;
            int simuType2Count = (int)(simuType1Count * 2f);
            int simuType2Count2 = (int)(simuType1Count * 2f);
            int simuNormalCount = (int)(simuType1Count * 1f);


            int nSimu = 0;
            // At least n spins run, and the loop continues while a free-spin run is active. The
            // guard stops it once i exceeds 2n.
            for (int i = 0; i < n || result.InFreeSpin() == true; i++)
            {
                if (i > n * 2)
                {
                    break;
                }

                if (bTestSimuFlag)
                {
                    if (simuType1Count >= 0)
                    {
                        simuType1Count--;
                        enumType = enumReturnRateTYPE.enumReturnType_Rate300;
                    }
                    else if (simuType1Count2 >= 0)
                    {
                        simuType1Count2--;
                        enumType = enumReturnRateTYPE.enumReturnType_Rate140;
                    }
                    else if (simuNormalCount >= 0)
                    {
                        simuNormalCount--;
                        enumType = enumReturnRateTYPE.enumReturnType_Normal;
                    }
                    else if (simuType2Count >= 0)
                    {
                        simuType2Count--;
                        enumType = enumReturnRateTYPE.enumReturnType_Rate50;
                    }
                    else if (simuType2Count2 >= 0)
                    {
                        simuType2Count2--;
                        enumType = enumReturnRateTYPE.enumReturnType_Rate70;
                    }
                    else
                    {
                        enumType = enumReturnRateTYPE.enumReturnType_Normal;
                    }

                    // The choice tables are rebuilt only when the rate type changes, since
                    // CreateChoice depends on m_enumReturnRateType.
                    if (enumType != enumTypeNow)
                    {
                        slotsGame.m_enumReturnRateType = enumType;
                        ChoiceCommonFunc.CreateChoice();
                        enumTypeNow = enumType;
                    }
                }



                bool bFreeSpingFlag = result.InFreeSpin();

                // The x3 multiple is set before the spin so that CheckSpinWin applies it to type-0
                // free-spin wins.
                if (bFreeSpingFlag && m_nSimulationFreeSpinType == 0)
                {
                    result.m_fWinMultiple = 3;
                    m_nX3FeatureSpinNum++;
                }

                // When Spin() returns true, the sticky symbols and the simulation type are cleared
                // before the next deck is drawn.
                bool freeSpinContinueFlag = result.Spin();
                if (freeSpinContinueFlag)
                {
                    slotsGame.resetStickySymbols();
                    m_nSimulationFreeSpinType = -1;
                }

                List<int> deck = slotsGame.GetDeck(bFreeSpingFlag);
                result = slotsGame.CheckSpinWin(deck, result, true);


                // Once any free spins have been awarded, FreeSpinCount grows on every later spin.
                if (result.FreeSpinTotalCount > 0)
                {
                    result.FreeSpinCount++;
                }

                //no   win
                if (result.SpinWin < 0.000001f)
                {
                    nTotalWinZero++;
                }
                else
                {
                    // Builds a histogram of losing streaks. When a win ends a streak of k zero-win
                    // spins, buckets 0 to k−1 each grow by one, so bucket j counts streaks longer
                    // than j. A streak at least as long as the array only bumps the last bucket.
                    // For example, k = 3 bumps buckets 0, 1 and 2. A streak still running at the
                    // end is not recorded.
                    if (nTotalWinZero > 0)
                    {
                        int numlength = result.m_TestWin0Nums.Length;
                        if (nTotalWinZero >= numlength)
                        {
                            result.m_TestWin0Nums[numlength - 1]++;
                        }
                        else
                        {
                            for (int j = 0; j <= nTotalWinZero - 1; j++)
                            {
                                result.m_TestWin0Nums[j]++;
                            }
                        }
                        nTotalWinZero = 0;
                    }
                    
                }

                nSimu++;
            } //end for




            foreach (int key in m_mapTypeFreeSpins.Keys)
            {
                AliceSimuParam param = m_mapTypeFreeSpins[key];

                // The map key is cast to enumFreeSpinType only to name the type in the log.
                enumFreeSpinType type =  (enumFreeSpinType)key;

                Debug.Log(type.ToString() + " ---begin: " + param.nBeginFreeSpinNum
                    + " ---retriger: " + param.nRetrigerFreeSpinNum);
            }

            m_mapTypeFreeSpins.Clear();


            Debug.Log("---CatFeatureSpinNum----" + m_nCatFeatureSpinNum);
            m_nCatFeatureSpinNum = 0;

            Debug.Log("---AliceFeatureSpinNum----" + m_nAliceFeatureSpinNum);
            m_nAliceFeatureSpinNum = 0;

            Debug.Log("---X3FeatureSpinNum----" + m_nX3FeatureSpinNum);
            m_nX3FeatureSpinNum = 0;


            // Restores the bet. The return-rate type ends as Normal, and the choice tables are
            // rebuilt to match it.
            slotsGame.m_SimulationCount = n;
            slotsGame.resultTest = result;
            SceneSlotGame.instance.m_nTotalBet = bateAmountBackup;
            slotsGame.m_enumReturnRateType = enumType_Backup;
            slotsGame.m_enumReturnRateType = enumReturnRateTYPE.enumReturnType_Normal;
            ChoiceCommonFunc.CreateChoice();
        }





    }
}
