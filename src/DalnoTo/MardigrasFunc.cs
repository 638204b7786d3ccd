/*
 * Generates and scores spins for a slot level whose deck is a flat list of symbol indices laid out
 * as RowCount * reel + row. GetDeck draws every cell from the reel's choice table, rewrites cells
 * so big symbols and null cells obey neighbour rules, and then flags wheel cells, storing in
 * m_bWheel3Flag whether exactly three reels were flagged. CheckSpinWin pays each payline from that
 * deck. It then adds a wheel bonus: simulated spins take it from m_bWheel3Flag, and live play
 * counts the reels marked for the wheel. Simulation and SimulationBankrupt run many spins at a
 * total bet of 1 and collect statistics in static counters. When they finish they restore the bet
 * and leave the rate type at Normal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DalnoTo
{
    /// <summary>
    /// Holds only static members, so the wheel flags of the last deck are shared by GetDeck,
    /// initMardigrasSymbolParam and CheckSpinWin until the next deck is drawn.
    /// </summary>
    public class MardigrasFunc
    {
        /// <summary>
        /// One record per simulated player run in SimulationBankrupt: the win per paid spin at the
        /// moment the coins ran out, and the spin number when that happened.
        /// </summary>
        private struct BankruptParam
        {
            public float m_fReturnRate;
            public int m_nSpinNum;
            public BankruptParam( float fReturnRate, int nSpinNum)
            {
                this.m_fReturnRate = fReturnRate;
                this.m_nSpinNum = nSpinNum;
            }
        };

        /// <summary>
        /// Indexed by hit count minus one. Only index 2 is nonzero, so a mixed bar line pays 2 ×
        /// bet per line with exactly three hits; any other count reads 0 and produces no win item.
        /// </summary>
        public static int[] m_AnyBarRewards = new int[] { 0, 0, 2, 0, 0, 0, 0, 0, 0,  0 };
        /// <summary>
        /// Same indexing as m_AnyBarRewards: a mixed line of this kind pays 50 × bet per line only
        /// with exactly three hits.
        /// </summary>
        public static int[] m_MixedMardigrasRewards = new int[] { 0, 0, 50, 0, 0, 0, 0, 0, 0,  0 };
        /// <summary>
        /// One flag per deck cell, indexed like the deck. InitDeckSymbolInfos writes it and
        /// initMardigrasSymbolParam reads it when placing symbol objects.
        /// </summary>
        public static bool[] m_deckSymbolInfoFlags = new bool[9];
        /// <summary>
        /// This counter and the next three are simulation tallies of wheel results.
        /// checkMardigrasWheelDeckResult adds to them, and both simulation methods zero them when
        /// they finish.
        /// </summary>
        private static int m_nWheelRotateSum = 0;
        private static int m_nSimulationTotalBetSum = 0;
        private static int m_nFreeSpinSum = 0;
        private static int m_nMultiSum = 0;

        /// <summary>
        /// Set by GetDeck to true when InitDeckSymbolInfos flagged exactly three reels.
        /// checkMardigrasWheelDeckResult consumes it and clears it, so each triggering deck pays
        /// once.
        /// </summary>
        static bool m_bWheel3Flag = false;
        /// <summary>
        /// Cache from a symbol object to its SymbolInfo. Every lookup here falls back to
        /// GetComponent when the object is not a key.
        /// </summary>
        public static Dictionary<GameObject, SymbolInfo> m_mapWheelSymbolInfo = new Dictionary<GameObject, SymbolInfo>();
        /// <summary>
        /// 产生一组摇奖图案
        /// </summary>
        public static List<int> GetDeck(bool bFreeSpinFlag)
        {
            // Cells are appended reel by reel, with rows inside each reel, so the cell at reel r
            // and row k lands at RowCount * r + k, the layout that every other method here indexes
            // by.
            List<int> result = new List<int>();

            SlotsGame game = SlotsGame.instance;
            for (int reelIndex = 0; reelIndex < game.Reels.Count; reelIndex++)
            {
                for (int rowIndex = 0; rowIndex < game.RowCount; rowIndex++)
                {
                    // Random.Range with int bounds excludes the upper bound, so the draw falls in
                    // [0, ValueTotal) before that reel's Choice table maps it to a symbol index.
                    int index = UnityEngine.Random.Range(0, game.choice[reelIndex].ValueTotal);

                    int symbolNo = game.choice[reelIndex].Choice(index);
                    result.Add(symbolNo);
                }
            }

            // Order matters: the big-symbol continuation pass runs first, then the size pass, and
            // only then are the wheel flags drawn, because the flags depend on the final symbol in
            // each cell.
            CheckBigSymbols(ref result);
            checkSymbolSizeRule(ref result);
            // The result is kept for CheckSpinWin's simulation path, which reads it through
            // checkMardigrasWheelDeckResult.
            m_bWheel3Flag = InitDeckSymbolInfos(ref result, bFreeSpinFlag);

            return result;
        }

        /// <summary>
        /// Debug helper. Release builds return at once; otherwise randNum is at most 99 and the
        /// threshold is 180, so every deck outside a free spin gets the fixed nine-cell layout
        /// below, which needs at least nine cells.
        /// </summary>
        static void ModifyTestDeck(ref List<int> deck)
        {
            if (OldLevelCommonFunc.RELEASE_VERSION) return;
            int randNum = UnityEngine.Random.Range(0, 100);

            SlotsGame game = SlotsGame.instance;
            bool bInFreeSpin = game.gameResult.InFreeSpin();
            int nullSymbolIdx= game.GetSymbolIdxByType(SymbolType.NullSymbol);
            if ( !bInFreeSpin && randNum < 180)
            {
                deck[0] = 3;
                deck[1] = nullSymbolIdx;
                deck[2] = 0;
                deck[3] = 5;
                deck[4] = 6;
                deck[5] = 7;
                deck[6] = 0;
                deck[7] = nullSymbolIdx;
                deck[8] = 3;
            }
        }

        /// <summary>
        /// Overwrites the first nine cells with one of three fixed layouts, storing each
        /// SymbolType's numeric value directly as the cell's symbol index.
        /// </summary>
        public static void ModifyDeck0(ref List<int> deck)
        {
            int nRandNum = UnityEngine.Random.Range(0, 100);
            // nRandNum is 0–99: values 0–29 pick the first layout (30%), 30–59 the second (30%),
            // and 60–99 the third (40%).
            if (nRandNum < 30)
            {
                deck[0] = (int)SymbolType.BAR;
                deck[1] = (int)SymbolType.GreenBar;
                deck[2] = (int)SymbolType.WineGloss;
                deck[3] = (int)SymbolType.WineGloss;
                deck[4] = (int)SymbolType.GreenBar;
                deck[5] = (int)SymbolType.BAR;
                deck[6] = (int)SymbolType.BAR;
                deck[7] = (int)SymbolType.WineGloss;
                deck[8] = (int)SymbolType.GreenBar;
            }
            else if (nRandNum < 60)
            {
                deck[0] = (int)SymbolType.Seven;
                deck[1] = (int)SymbolType.WineGloss;
                deck[2] = (int)SymbolType.GreenBar;
                deck[3] = (int)SymbolType.GreenBar;
                deck[4] = (int)SymbolType.BAR;
                deck[5] = (int)SymbolType.GreenBar;
                deck[6] = (int)SymbolType.GreenBar;
                deck[7] = (int)SymbolType.BAR;
                deck[8] = (int)SymbolType.WineGloss;
            }
            else
            {
                deck[0] = (int)SymbolType.WineGloss;
                deck[1] = (int)SymbolType.GreenBar;
                deck[2] = (int)SymbolType.WineGloss;
                deck[3] = (int)SymbolType.GreenBar;
                deck[4] = (int)SymbolType.GreenBar;
                deck[5] = (int)SymbolType.GreenBar;
                deck[6] = (int)SymbolType.BAR;
                deck[7] = (int)SymbolType.BAR;
                deck[8] = (int)SymbolType.GreenBar;
            }
        }

        /// <summary>
        /// Marks wheel cells on a fresh deck. On a free spin it clears all flags and returns false.
        /// Otherwise each reel gets at most one mark, placed on its first eligible cell whose roll
        /// succeeds. It returns true only when exactly three reels were marked.
        /// </summary>
        public static bool InitDeckSymbolInfos(ref List<int> result, bool bFreeSpinFlag)
        {
            SlotsGame game = SlotsGame.instance;
            // No flag of an earlier deck is kept, on a free spin or on rows after a reel's marker.
            Array.Clear(m_deckSymbolInfoFlags, 0, m_deckSymbolInfoFlags.Length);
            if (bFreeSpinFlag)
            {
                return false;
            }
            // The chance, out of 100, that an eligible cell is marked. For example, Normal gives
            // 16 (16%) and Rate300 gives 23. Any other rate type gives 0, and since
            // Random.Range(0, 100) never goes below 0, no cell is marked.
            int nMaxRandom = 0;
            if (SlotsGame.instance.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Normal)
            {
                nMaxRandom = 16;
            }else
            if (SlotsGame.instance.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate50)
            {
                nMaxRandom = 6;
            }else
            if (SlotsGame.instance.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate140)
            {
                nMaxRandom = 18;
            }else
            if (SlotsGame.instance.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate70)
            {
                nMaxRandom = 14;
            }else
            if (SlotsGame.instance.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate300)
            {
                nMaxRandom = 23;
            }else
                nMaxRandom = 0;
            // Counts reels, not cells, because the break below stops each reel after its first
            // mark.
            int nHasCount = 0;

            for (int reelIndex = 0; reelIndex < game.Reels.Count; reelIndex++)
            {
                for (int rowIndex = 0; rowIndex < game.RowCount; rowIndex++)
                {
                    int nDeckKey = game.RowCount * reelIndex + rowIndex;
                    int nDeckValue = result[nDeckKey];
                    Symbol sym = game.GetSymbol(nDeckValue);
                    bool bHasSymbolInfoFlag = sym.m_bHasSymbolInfoFlag;
                    // Cells whose symbol lacks m_bHasSymbolInfoFlag are skipped without a roll, so
                    // they cannot use up a reel's chance.
                    if (!bHasSymbolInfoFlag)
                        continue;
                    int nRand = UnityEngine.Random.Range(0, 100);
                    if ( nRand < nMaxRandom)
                    {
                         m_deckSymbolInfoFlags[nDeckKey] = true;
                        nHasCount++;
                        // Ends this reel's row loop, so later rows of the reel stay unflagged and
                        // the reel adds at most one to nHasCount.
                        break;
                    }
                }
            }
            // The count must be exactly three. With more than three reels, four marked reels would
            // return false.
            if ( nHasCount == 3)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Debug-only consistency check that returns false in release builds. It reads rows 0–2 of
        /// each reel directly, so it expects RowCount of at least 3. It returns true if any reel
        /// breaks one of the two rules it checks and logs each case it finds.
        /// </summary>
        public static bool errorCheck(ref List<int> result)
        {
            if (OldLevelCommonFunc.RELEASE_VERSION) return false;
            SlotsGame game = SlotsGame.instance;

            bool bExistError = false;

            int nullSymbolIdx = game.GetSymbolIdxByType(SymbolType.NullSymbol);

            for (int reelIndex = 0; reelIndex < game.Reels.Count; reelIndex++)
            {
                SlotsReel reel = game.Reels[reelIndex];
                int resultIndex0 = game.RowCount * reelIndex;
                int resultIndex1 = game.RowCount * reelIndex + 1;
                int resultIndex2 = game.RowCount * reelIndex + 2;
                int id0 = result[resultIndex0];
                int id1 = result[resultIndex1];
                int id2 = result[resultIndex2];
                // Flags a null middle cell with a null cell directly above or below it.
                if (id1 == nullSymbolIdx && (id0 == id1 || id2 == id1))//(id0== id1==null)  (id2== id1==null)
                {
                    Debug.Log("----(id0==id1==null) || (id2==id1==null)---- reelID: " + reelIndex);
                    bExistError = true;
                }
                for (int rowIndex = 1; rowIndex < game.RowCount; rowIndex++)
                {
                    // The pair checked is rows (rowIndex - 1, rowIndex), so rowIndex starting at 1
                    // covers every adjacent pair in the reel.
                    int resultIndex_curRow = game.RowCount * reelIndex + rowIndex - 1;
                    int resultIndex_NextRow = resultIndex_curRow + 1;
                    int nCurID = result[resultIndex_curRow];
                    int nNextId = result[resultIndex_NextRow];
                    SymbolType curType = game.GetSymbol(nCurID).type;
                    SymbolType NextType = game.GetSymbol(nNextId).type;
                    if (curType == SymbolType.BigA3A_1 || curType == SymbolType.BigA3A_2) //BigA3A
                    {

                    }
                    else
                    if (NextType > SymbolType.BigA3A_1) //BigA3A
                    {
                        int SymbolIdx = game.GetSymbolIdxByType(SymbolType.NullSymbol);
                        if (nCurID == SymbolIdx)
                        {
                            SymbolIdx = 0;
                        }
                        else
                        {
                            Debug.Log("-----curType>BigA3A_1--------reelIndex: " + reelIndex + " nPreId: " + nCurID + " SymbolIdx: " + nNextId);
                        }
                        // Any such pair counts as an error whether or not the upper cell is null;
                        // only the log line depends on that.
                        bExistError = true;
                    }else
                    {

                    }
                }   
            }
            return bExistError;
        }
        /// <summary>
        /// Rewrites rows 1 and later of each reel from top to bottom; row 0 is never changed. Each
        /// cell is judged against the cell above it as already rewritten, so a big symbol's
        /// continuation can cascade down the reel.
        /// </summary>
        private static void CheckBigSymbols(ref List<int> result)
        {
            SlotsGame game = SlotsGame.instance;

            for (int reelIndex = 0; reelIndex < game.Reels.Count; reelIndex++)
            {
                for (int rowIndex = 1; rowIndex < game.RowCount; rowIndex++)
                {
                    int nDeckKey = game.RowCount * reelIndex + rowIndex;
                    int nDeckValue = result[nDeckKey];
                    int nPreDeckValue = result[nDeckKey - 1];
                    // nPreDeckValue is read back from the list after the previous iteration wrote
                    // it, which is what lets the changes chain.
                    int nNewIdx = checkBigSymbolIdx(reelIndex, nDeckValue, nPreDeckValue);
                    result[nDeckKey] = nNewIdx;
                }
            }
        }
        /// <summary>
        /// Same top-down pass as CheckBigSymbols, but it applies the size rule through the int
        /// overload and runs on the deck that CheckBigSymbols produced.
        /// </summary>
        private static void checkSymbolSizeRule(ref List<int> result)
        {
            SlotsGame game = SlotsGame.instance;

            for (int reelIndex = 0; reelIndex < game.Reels.Count; reelIndex++)
            {
                for (int rowIndex = 1; rowIndex < game.RowCount; rowIndex++)
                {
                    int nDeckKey = game.RowCount * reelIndex + rowIndex;
                    int nDeckValue = result[nDeckKey];
                    int nPreDeckValue = result[nDeckKey - 1];
                    int nNewIdx = checkSymbolSizeRule(reelIndex, nDeckValue, nPreDeckValue);
                    result[nDeckKey] = nNewIdx;
                }
            }
        }

        /// <summary>
        /// Decides a cell from the symbol above it. Below BigA3A_1 or BigA3A_2 it returns the index
        /// of the type whose enum value is one higher. Otherwise, a cell whose type is above
        /// BigA3A_1 becomes index 0 when the cell above is the null symbol, and becomes the null
        /// symbol in any other case. Everything else is returned unchanged.
        /// </summary>
        public static int checkBigSymbolIdx(int nReelIndex, int SymbolIdx, int nPreSymbolID)
        {
            SlotsGame game = SlotsGame.instance;
            SlotsReel reel = game.Reels[nReelIndex];
            int nCurSymbolsIdx = nPreSymbolID;
            SymbolType curType = game.GetSymbol(nCurSymbolsIdx).type;
            SymbolType NextType = game.GetSymbol(SymbolIdx).type;
            if (curType == SymbolType.BigA3A_1 || curType == SymbolType.BigA3A_2) //BigA3A
            {
                {
                    // For example, BigA3A_1 above yields the BigA3A_1 + 1 type here, so the next
                    // row continues the big symbol regardless of what was drawn.
                    int nSymbolNum = (int)curType + 1;
                    int nIndex = game.GetSymbolIdxByType((SymbolType)nSymbolNum);
                    return nIndex;
                }
            }else
            if (NextType > SymbolType.BigA3A_1) //BigA3A
            {
                int SymbolIdx1 = game.GetSymbolIdxByType(SymbolType.NullSymbol);
                // Only when the cell above is exactly the null symbol's index does the result
                // become 0; otherwise the null index stands and the case is logged.
                if (nCurSymbolsIdx == SymbolIdx1)
                {
                    SymbolIdx1 = 0;
                }
                else
                {
                    Debug.Log("-----curType>BigA3A_1--------reelIndex: " + nReelIndex + " nPreId: " + nCurSymbolsIdx + " SymbolIdx: " + SymbolIdx);
                }
                return  SymbolIdx1;
            }
            return SymbolIdx;
        }
        /// <summary>
        /// Size rule for one cell given the cell above. If the cell above is null, a null cell is
        /// redrawn until it is neither null nor BigA3A_1, and any other cell is kept. If the cell
        /// above is Big, this cell becomes null. If this cell is Big, it also becomes null.
        /// </summary>
        public static int checkSymbolSizeRule(int nReelIndex, int SymbolIdx, int nPreSymbolID)
        {
            SlotsGame game = SlotsGame.instance;
            SlotsReel reel = game.Reels[nReelIndex];
            int nCurSymbolsIdx = nPreSymbolID;
            SymbolType curType = game.GetSymbol(nCurSymbolsIdx).type;

            if (curType == SymbolType.NullSymbol)
            {
                SymbolType NextType = game.GetSymbol(SymbolIdx).type;
                if (NextType == SymbolType.NullSymbol)
                {
                    // The redraw repeats with no limit, ending only when the reel's table yields
                    // some other type.
                    while (NextType == SymbolType.NullSymbol || NextType == SymbolType.BigA3A_1)
                    {
                        int index = UnityEngine.Random.Range(0, game.choice[nReelIndex].ValueTotal);
                        SymbolIdx = game.choice[nReelIndex].Choice(index);
                        NextType = game.GetSymbol(SymbolIdx).type;
                    }
                }
                return SymbolIdx;
            }
            SymbolSizeType curSizeType = game.GetSymbol(nCurSymbolsIdx).m_enumSizeType;
            // A Big symbol is always followed by a null cell, which reserves the space below it.
            if (curSizeType == SymbolSizeType.Big)
            {
                SymbolIdx = game.GetSymbolIdxByType(SymbolType.NullSymbol);
                return SymbolIdx;
                
            }
            SymbolSizeType nextSizeType = game.GetSymbol(SymbolIdx).m_enumSizeType;
            // Reached only when the cell above is neither null nor Big. A Big symbol therefore
            // survives only in row 0 or directly below a null cell.
            if (nextSizeType == SymbolSizeType.Big)
            {
                SymbolIdx = game.GetSymbolIdxByType(SymbolType.NullSymbol);
                return SymbolIdx;
            }
            return SymbolIdx;
        }
        /// <summary>
        /// Decides whether reel nReelID may begin showing the new deck, by comparing the last
        /// symbol now on the reel with the deck's row 0 for that reel. A yes also sets the reel's
        /// m_bHasStartDectFlag. This method never clears that flag.
        /// </summary>
        public static bool isReelCanStartDeck(int nReelID)
        {
            SlotsGame game = SlotsGame.instance;
            SlotsReel reel = game.Reels[nReelID];
            // The last row of the reel's current symbols, counting the extra symbols beyond the
            // visible rows.
            int nLastRowIndex = reel.m_nReelRow + reel.m_nAddSymbolNums - 1;
            int nCurSymbolsIdx = reel.m_curSymbolIds[nLastRowIndex];
            SymbolType curType = game.GetSymbol(nCurSymbolsIdx).type;
            SymbolSizeType curSizeType = game.GetSymbol(nCurSymbolsIdx).m_enumSizeType;
            // Row 0 of this reel in game.Deck, using the flat RowCount * reel layout.
            int nDeckKey = game.RowCount * nReelID;
            int nDeckValue = game.Deck[nDeckKey];
            SymbolType NextType = game.GetSymbol(nDeckValue).type;
            SymbolSizeType nextSizeType = game.GetSymbol(nDeckValue).m_enumSizeType;
            bool bCanStart = false;
            // A BigA3A part at the bottom of the reel never allows a start. Otherwise a null on
            // either side allows it, and a Small last symbol allows it unless the incoming symbol
            // is Big.
            if (curType!= SymbolType.BigA3A_1 && curType != SymbolType.BigA3A_2)
            {
                if (curType == SymbolType.NullSymbol || NextType == SymbolType.NullSymbol)
                {
                    bCanStart = true;
                }
                else
                 if (curSizeType == SymbolSizeType.Small)
                {
                    if (nextSizeType != SymbolSizeType.Big)
                    {
                        bCanStart = true;
                    }
                }
                else
                {

                }
            }

            if(bCanStart)
            {
                reel.m_bHasStartDectFlag = true;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Live-play wheel trigger. It counts the reels whose m_bHasMardigrasWheelReel is set. With
        /// exactly three it raises the bonus-game flag and draws the coin, free-spin and multiplier
        /// wheel results from the level UI's wheel infos; with any other count it clears the
        /// result's bonus flag.
        /// </summary>
        public static bool get3X3_2WheelBonus(ref List<int> iDeck, ref GameResult result)
        {
            float nExtraWin = 0;
            int nMardigrasWheelCount = 0;
            for (int nReelIndex = 0; nReelIndex < SlotsGame.instance.Reels.Count; nReelIndex++)
            {
                if (SlotsGame.instance.Reels[nReelIndex].m_bHasMardigrasWheelReel)
                {
                    nMardigrasWheelCount++;
                }
            }
            if (nMardigrasWheelCount == 3)
            {
                int nDefaultiWheelSpinFreeCount = 11;
                OldLevelCommonFunc.setBonusGameFlag(true);
                result.m_bLevel3X3_2BonusFlag = true;
                result.m_coinWheel = SceneSlotGame.instance.m_uiMardigrasLevel.m_coinMardigrasWheelInfo.choiceWheelBonusValue();
                result.m_freeSpinWheel = SceneSlotGame.instance.m_uiMardigrasLevel.m_spinMardigrasWheelInfo.choiceWheelBonusValue();
                result.m_multipleWheel = SceneSlotGame.instance.m_uiMardigrasLevel.m_multiMardigrasWheelInfo.choiceWheelBonusValue();
                return true;
            }
            else
            {
                result.m_bLevel3X3_2BonusFlag = false;
                return false;
            }
        }
        /// <summary>
        /// Simulation-side wheel trigger. The bonus flag is cleared first, so a spin without a
        /// trigger never carries over an earlier bonus. The static flag is then consumed, and the
        /// drawn wheel values are added to the simulation tallies.
        /// </summary>
        public static void checkMardigrasWheelDeckResult(ref List<int> deck, ref GameResult rt)
        {
            rt.m_bLevel3X3_2BonusFlag = false;
            if (m_bWheel3Flag)
            {
                m_bWheel3Flag = false;
                rt.m_bLevel3X3_2BonusFlag = true;
                rt.m_coinWheel = SceneSlotGame.instance.m_uiMardigrasLevel.m_coinMardigrasWheelInfo.choiceWheelBonusValue();
                rt.m_freeSpinWheel = SceneSlotGame.instance.m_uiMardigrasLevel.m_spinMardigrasWheelInfo.choiceWheelBonusValue();
                rt.m_multipleWheel = SceneSlotGame.instance.m_uiMardigrasLevel.m_multiMardigrasWheelInfo.choiceWheelBonusValue();
                m_nWheelRotateSum++;
                // Adds the coin wheel's raw value to this tally, before the cap and the
                // multiplication that CheckSpinWin applies.
                m_nSimulationTotalBetSum += rt.m_coinWheel.nValue;
                m_nFreeSpinSum += rt.m_freeSpinWheel.nValue;
                m_nMultiSum += rt.m_multipleWheel.nValue;
            }
        }

        /// <summary>
        /// Places one symbol object on reel nReelID. With a deck key, the stored cell flag decides
        /// whether the object gets the reel's wheel type and moves to the front. Without one (key
        /// -1), it rolls a 16% chance, and only when no other row of the reel already shows a wheel
        /// type.
        /// </summary>
        public static void initMardigrasSymbolParam(GameObject go, int y,int nReelID, int nDeckKey = -1)
        {
            SlotsGame game = SlotsGame.instance;
            SlotsReel reel = game.Reels[nReelID];
            if (nDeckKey> -1)
            {
                bool bDeckWheelFlag = m_deckSymbolInfoFlags[nDeckKey];
                if (bDeckWheelFlag)
                {
                    SymbolInfo sm = null;
          
                    if (m_mapWheelSymbolInfo.ContainsKey(go))
                    {
                        sm = m_mapWheelSymbolInfo[go];
                    }
                    else
                    {
                        sm = go.GetComponent<SymbolInfo>();
                    }

                    if (sm == null)
                    {
                        Debug.Log("------error!---nDeckKey: " + nDeckKey); 
                        return;
                    }
                    // The reel index is cast straight to the wheel enum, so each reel gets the
                    // wheel type whose value equals its index.
                    enumMardigrasWheelType enumWheelType = (enumMardigrasWheelType)nReelID;
                    sm.setWheelType(enumWheelType);
                    // In Unity UI, later siblings are drawn over earlier ones, so wheel symbols
                    // render above the reel's other symbols and unflagged ones go beneath.
                    go.transform.SetAsLastSibling(); 
                }
                else
                {
                    go.transform.SetAsFirstSibling();
                }
                return;
            }


            bool bExistWheelFlag = false;
            // Scans every row the reel holds, including the extra symbols beyond the visible rows,
            // but skips row y.
            for (int rowIndex = 0; rowIndex < reel.m_nReelRow + reel.m_nAddSymbolNums; rowIndex++)
            {
                if ( rowIndex == y) continue;
                SymbolInfo sm = null;
                if (m_mapWheelSymbolInfo.ContainsKey(reel.Symbols[rowIndex]))
                {
                    sm = m_mapWheelSymbolInfo[reel.Symbols[rowIndex]];
                }
                else
                {
                    sm = reel.Symbols[rowIndex].GetComponent<SymbolInfo>();
                }

                if (sm != null && sm.m_enumWheelType != enumMardigrasWheelType.enumWheelType_NULL)
                {
                    bExistWheelFlag = true;
                    break;
                }
            }
            // nRand is 0–99, so values below 16 give a 16% chance, and only when no wheel type was
            // found on the reel.
            int nRand = UnityEngine.Random.Range(0, 100);
            int nMin = 16;
            bool bWheelFlag = false;
            if (nRand < nMin && !bExistWheelFlag)
            {
                SymbolInfo sm = null;
                if (m_mapWheelSymbolInfo.ContainsKey(go))
                {
                    sm = m_mapWheelSymbolInfo[go];
                }
                else
                {
                    sm = go.GetComponent<SymbolInfo>();
                }
                enumMardigrasWheelType enumWheelType = (enumMardigrasWheelType)nReelID;
                sm.setWheelType(enumWheelType);
                bWheelFlag = true;
            }
            if (bWheelFlag)
            {
                go.transform.SetAsLastSibling();
            }
            else
            {
                go.transform.SetAsFirstSibling();
            }
        }
        public static GameResult CheckSpinWin(List<int> iDeck, ref GameResult result, bool bSimulationFlag)
        {
            // For each payline, this finds the run of matching symbols from the first reel and
            // pays it by multiplier × bet per line. It then adds the wheel bonus, applies the
            // wheel multiplier to line wins, and updates the game and free-spin totals.
            result.ResetSpin();

            SlotsGame game = SlotsGame.instance;

            int[] arrayLineSymbols = new int[game.Reels.Count];
            for (int nLineIndex = 0; nLineIndex < game.Lines.Count; nLineIndex++)
            {
                Line line = game.GetLine(nLineIndex);

                //收集线对应的图案
                for (int nReelIndex = 0; nReelIndex < game.Reels.Count; nReelIndex++)
                {
                    // line.Slots gives the row the line passes through on each reel, turned into a
                    // flat deck index.
                    arrayLineSymbols[nReelIndex] = iDeck[game.RowCount * nReelIndex + line.Slots[nReelIndex]];
                }

                bool bExistAnyBar = false;
                int nEndReelIndex = 0;
                int nHitCount = 0;
                bool bValid = false;
                int nKindSymbleType = -1;

                // 0 1 2 3 4  轮盘idx
                // s m w w s   sybol
                for (int nReelIndex = 0; nReelIndex < game.Reels.Count; nReelIndex++)
                {

                    // The run starts at reel 0. Leading wilds count as hits until the first
                    // non-wild sets the kind. If that non-wild is not a normal symbol and follows
                    // wilds, the run stops with no kind. After that, a cell matches when
                    // isSamekindSymbol accepts it, or when it is wild and the kind is a normal
                    // symbol.
                    bool bNormal0 = game.GetSymbol(arrayLineSymbols[nReelIndex]).IsNormalSymbol();

                    if (!bValid)//第一个
                    {
                        if (!game.GetSymbol(arrayLineSymbols[nReelIndex]).IsWild())
                        {
                            // With nHitCount 0 this test cannot break, so a non-wild on reel 0
                            // always becomes the kind, whatever its type.
                            if (!bNormal0 && nHitCount > 0)
                            {
                                break;
                            }
                            nKindSymbleType = arrayLineSymbols[nReelIndex];

                            bValid = true;
                        }
                        nHitCount++;
                        nEndReelIndex = nReelIndex;
                        continue;
                    }

                    Symbol toSymbol = game.GetSymbol(nKindSymbleType);
                    bool bNormal1 = toSymbol.IsNormalSymbol();

                    bool bSameKind = false;
                    bSameKind = game.isSamekindSymbol(nKindSymbleType, arrayLineSymbols[nReelIndex]);

                    if (bSameKind || (game.GetSymbol(arrayLineSymbols[nReelIndex]).IsWild() && bNormal1))
                    {
                        nHitCount++;

                        // A match made by a different, non-wild symbol of the same kind marks the
                        // line as a mixed win.
                        if (bSameKind && nKindSymbleType != arrayLineSymbols[nReelIndex])
                        {
                            bool bThisCellWild = game.GetSymbol(arrayLineSymbols[nReelIndex]).IsWild();
                            bool bAnyBarWild = game.GetSymbol(nKindSymbleType).IsWild();

                            if (!bThisCellWild && !bAnyBarWild)
                            {
                                bExistAnyBar = true;
                            }
                        }
                        nEndReelIndex = nReelIndex;
                        continue;
                    }

                    break;
                }

                float symbolReward = 0;

                bool bKind4A3AFlag = false;
                bool bAnyBarFlag = false;
                bool bNormalSymFlag = false;
                int nSymbolIndex = -1;
                Symbol kindSym = null;
                float opMP = 0;
                if (nHitCount < 1)
                {
                    continue;
                }
                // A kind of -1 means the run holds only wilds: either every cell is wild, or
                // leading wilds ended at a symbol that is neither wild nor normal. Such a run pays
                // from BigA3A_1's reward table for its hit count.
                if (nKindSymbleType == -1)
                {
                    SymbolType enumSymType = SymbolType.BigA3A_1;
                    kindSym = game.GetSymbolByType(enumSymType);
                    opMP = kindSym.m_fRewards[nHitCount - 1];
                    bKind4A3AFlag = true;
                    nKindSymbleType = game.GetSymbolIdxByType(enumSymType);
                }else
                {
                    kindSym = game.GetSymbol(nKindSymbleType);
                    // For MARDIGRAS lines, any wild from reel 0 up to the run's last reel also
                    // counts as mixing.
                    if (game.GetSymbol(nKindSymbleType).m_strKindTag == "MARDIGRAS")
                    {
                        for(int nKindSymIndex = 0; nKindSymIndex<=nEndReelIndex;++nKindSymIndex)
                        {
                            if (game.GetSymbol(arrayLineSymbols[nKindSymIndex]).IsWild())
                            {
                                bExistAnyBar = true;
                                break;
                            }
                        }

                    }
                    // Mixed pay needs at least three hits. The tag chooses the table: AnyBar and
                    // MARDIGRAS read the static arrays, and Any7 leaves opMP at 0, so it pays
                    // nothing. Unmixed runs pay only when the kind's type is Normal.
                    if (bExistAnyBar && nHitCount >= 3)
                    {
                        bAnyBarFlag = true;
                        string strKindTag = kindSym.m_strKindTag;
                        switch (strKindTag)
                        {
                            case ("AnyBar"): //three bar mix
                                {
                                    opMP = m_AnyBarRewards[nHitCount - 1];
                                    // nSymbolIndex points at an extra statistics slot past the
                                    // real symbols: Symbols.Count for mixed bars and Symbols.Count
                                    // + 2 for mixed MARDIGRAS.
                                    nSymbolIndex = game.Symbols.Count;
                                }
                                break;
                            case ("Any7"): //seven  mix
                                {

                                }
                                break;
                            case ("MARDIGRAS"): //Mardigras
                                {
                                    opMP = m_MixedMardigrasRewards[nHitCount - 1];
                                    nSymbolIndex = game.Symbols.Count + 2;
                                }
                                break;
                            default:
                                break;
                        }


                    }
                    else
                    if(kindSym.type == SymbolType.Normal)
                    {
                        opMP = kindSym.m_fRewards[nHitCount - 1];
                        bNormalSymFlag = true;
                    }else
                    {

                    }


                }

                // The int cast truncates, so a multiplier between 0 and 1 adds no win item at all.
                if ((int)opMP != 0)
                {

                    float fSlotsTotalBet = SceneSlotGame.instance.m_nTotalBet;
                    float fSlotsBetPerLine = fSlotsTotalBet / (float)game.Lines.Count;
                    // Example: a total bet of 50 on 25 lines gives 2 per line, so a multiplier of
                    // 50 pays 100. In simulation the total bet is 1.
                    symbolReward = opMP * fSlotsBetPerLine;

                    result.Wins.Add(new WinItem(nLineIndex, nKindSymbleType, nHitCount, symbolReward, bExistAnyBar, nEndReelIndex));
                    result.SpinWin += symbolReward;

                    // Statistics are kept only when the test lists are filled. The simulations
                    // fill TestSymbols with Symbols.Count + 3 entries, so the extra slots used for
                    // mixed wins exist.
                    if(result.TestSymbols.Count !=0 && result.TestLines.Count != 0)
                    {
                        if (nSymbolIndex == game.Symbols.Count
                            || nSymbolIndex == game.Symbols.Count + 1
                            || nSymbolIndex == game.Symbols.Count + 2) //mix
                        {
                            result.TestSymbols[nSymbolIndex].Hit++;
                            result.TestSymbols[nSymbolIndex].WinGold += symbolReward;
                        }
                        else
                        {
                            result.TestSymbols[nKindSymbleType].Hit++;
                            result.TestSymbols[nKindSymbleType].WinGold += symbolReward;
                        }
                 


                        result.TestLines[nLineIndex].Hit++;
                        result.TestLines[nLineIndex].WinGold += symbolReward;
                    }

                }
            }

            //赋值
            int nNonLineBonusCoin = 0;
            int nNonFreeSpinCount = 0;
            int nWheelMultiple = 0;
            // Simulated spins take the trigger that GetDeck recorded; live spins count the reels
            // marked for the wheel.
            if (bSimulationFlag)
            {
                checkMardigrasWheelDeckResult(ref iDeck, ref result);
            }else
            {
                bool bTest = get3X3_2WheelBonus(ref iDeck, ref result);
            }
            // The coin, multiplier and free-spin payouts are computed only for simulated triggers.
            if (result.m_bLevel3X3_2BonusFlag && bSimulationFlag)
            {
                nNonLineBonusCoin = result.m_coinWheel.nValue;
                // A coin value of 5 or more is counted as 3. For example, coin 2 with total bet 1
                // and multiplier 3 adds 6; coin 7 with multiplier 6 counts as 3 × 2 = 6.
                if (nNonLineBonusCoin >= 5) nNonLineBonusCoin = 3;

                nNonLineBonusCoin = nNonLineBonusCoin * SceneSlotGame.instance.m_nTotalBet;
                nNonFreeSpinCount = result.m_freeSpinWheel.nValue;
                nWheelMultiple = result.m_multipleWheel.nValue;
                if (nWheelMultiple >= 5 ) nWheelMultiple = 2;
                nNonLineBonusCoin *= nWheelMultiple;
                result.m_fNonLineBonusWin += nNonLineBonusCoin;
                result.m_fWinMultiple = nWheelMultiple;
                result.m_TestNonLineWinItem.Hit++;
                result.m_TestNonLineWinItem.WinGold += nNonLineBonusCoin;
            }
            // The non-line bonus is added unmultiplied, then SpinWin is scaled by m_fWinMultiple
            // before it joins GameWin. This method sets that multiple only on a simulated trigger;
            // otherwise the value already in result is used.
            result.GameWin += result.m_fNonLineBonusWin;
            result.SpinWin *= result.m_fWinMultiple;
            result.GameWin += result.SpinWin;

            int l = (int)game.m_enumLevelType;
            // During a free spin, the line, non-line and jackpot wins of this spin are added to
            // both free-spin totals.
            if (result.InFreeSpin())
            {
                result.FreeSpinTotalWins += result.SpinWin;
                result.FreeSpinAccumWins += result.SpinWin;

                result.FreeSpinTotalWins += result.m_fNonLineBonusWin;
                result.FreeSpinAccumWins += result.m_fNonLineBonusWin;

                result.FreeSpinTotalWins += (float)result.m_fJackPotBonusWin;
                result.FreeSpinAccumWins += (float)result.m_fJackPotBonusWin;
            }
            if (result.m_bLevel3X3_2BonusFlag && bSimulationFlag)
            {
                // The free-spin wheel's value becomes new free spins, added to both the
                // accumulated and the total count.
                result.NewFreeSpinCount = nNonFreeSpinCount;
                result.FreeSpinAccumCount += result.NewFreeSpinCount;
                result.FreeSpinTotalCount += result.NewFreeSpinCount;
            }
            return result;
        }

        /// <summary>
        /// Runs simulated players who each start with m_nSimulationMaxCoins coins and pay 1 per
        /// paid spin. A player who drops below one coin is recorded and replaced by a new one. This
        /// stops after m_nSimulationCoin0Count bankruptcies or when the spin limits are reached,
        /// and then logs every record.
        /// </summary>
        private static void SimulationBankrupt()
        {
            SlotsGame game = SlotsGame.instance;
            int nBankCoins = game.m_nSimulationMaxCoins;
            int nCoin0SimulationCount = game.m_nSimulationCoin0Count;


            List<BankruptParam> BankruptSpinNums = new List<BankruptParam>();
            game.resultTest = new GameResult();
            GameResult result = game.resultTest;
            result.ResetGame(true);

            // The total bet is forced to 1 so wins come out in bet units; the saved value is put
            // back at the end.
            int nTotalBetTemp = SceneSlotGame.instance.m_nTotalBet;
            SceneSlotGame.instance.m_nTotalBet = 1;

            enumReturnRateTYPE returnRateUI = game.m_enumReturnRateType;

            result.TestSymbols.Clear();
            int nSymbolCount = game.Symbols.Count;
            // Three slots beyond the real symbols receive the mixed-line statistics that
            // CheckSpinWin writes.
            for (int symbolIndex = 0; symbolIndex < nSymbolCount + 3; symbolIndex++)
            {
                result.TestSymbols.Add(new TestWinItem(symbolIndex));
            }

            result.TestLines.Clear();
            for (int lineIndex = 0; lineIndex < game.Lines.Count; lineIndex++)
            {
                result.TestLines.Add(new TestWinItem(lineIndex));
            }

            result.m_TestJackPotBonusItems.Clear();
            int nWheelCount = 21;
            for (int nWheelIndex = 0; nWheelIndex < nWheelCount; nWheelIndex++)
            {
                result.m_TestJackPotBonusItems.Add(new TestWinItem(nWheelIndex));
            }

            enumReturnRateTYPE enumNormalRateType = game.m_enumSimRateType;
            enumReturnRateTYPE enumCurRateType = enumNormalRateType;
            enumReturnRateTYPE enumNewRateType = enumNormalRateType;
            bool bReturnRateEnable = false;
            // A simulation rate type of Null falls back to Normal. Here the return-rate flag it
            // sets is never read again.
            if (enumNormalRateType == enumReturnRateTYPE.enumReturnType_Null)
            {
                enumNewRateType = enumReturnRateTYPE.enumReturnType_Normal;
                bReturnRateEnable = true;
            }

            game.m_enumReturnRateType = enumNewRateType;
            // The choice tables are rebuilt after every change of m_enumReturnRateType, so draws
            // follow the rate's table.
            ChoiceCommonFunc.CreateChoice();

            int nWin0Count = 0;
            int nWinBigCount = 0;
            bool bWinBig = false;

            result.m_TestNonLineWinItem.Hit = 0;
            result.m_TestNonLineWinItem.WinGold = 0;

            Array.Clear(result.m_TestWin0Nums, 0, result.m_TestWin0Nums.Length);

            int SimulationCount = game.m_SimulationCount;
            float fNewPlayerStartCoins = (float)nBankCoins;
            int retsetCount = 0;
            BankruptParam bankruptParamtmp = new BankruptParam(0,0);
            // The list always ends with an open (0,0) record for the current player. It is filled
            // on bankruptcy, so the last entry stays (0,0) if the final run never went bankrupt.
            BankruptSpinNums.Add(bankruptParamtmp);
            for (int i = 1; ; i++)
            {
                // Past SimulationCount the loop continues only while a free-spin sequence is
                // running, with a hard stop at twice the count. Because i is reset on each
                // bankruptcy, these limits apply per player.
                if (i >= SimulationCount && !result.InFreeSpin())
                {
                    break;                    
                }
                if ( i > SimulationCount*2)
                {
                    break;
                }
                if (retsetCount >= nCoin0SimulationCount)
                {
                    break;
                }
                bool bInFreeGame = result.InFreeSpin();
                // Free spins cost nothing; every paid spin takes one coin at the forced bet of 1.
                if (bInFreeGame)
                {
                }
                else
                {
                    fNewPlayerStartCoins--;
                }
                bool bSpinReady = result.Spin();
                List<int> iDeck = game.GetDeck(bInFreeGame);
                result = game.CheckSpinWin(iDeck, result, true);

                fNewPlayerStartCoins += (float)result.m_fNonLineBonusWin;
                fNewPlayerStartCoins += (float)result.m_fJackPotBonusWin;
                fNewPlayerStartCoins += result.SpinWin;
                if (result.FreeSpinTotalCount > 0)
                {
                    result.FreeSpinCount += 1;
                }
                // Below one coin the player is bankrupt. The return rate is GameWin over paid
                // spins: for example, GameWin 80 after i = 120 with 20 free spins gives 80 / 100 =
                // 0.8.
                if (fNewPlayerStartCoins < 1)
                {
                    int nCount = BankruptSpinNums.Count;
                    float fReturnRate = result.GameWin / (i - result.FreeSpinAccumCount);
                    BankruptParam bankruptParam = new BankruptParam(fReturnRate,i);
                    BankruptSpinNums[nCount-1] = bankruptParam;
                    result.FreeSpinAccumCount = 0;
                    result.GameWin = 0.0f;
                    result.ResetGame(true);
                    retsetCount++;
                    // The loop's i++ runs next, so the new player's first spin is numbered 1
                    // again.
                    i = 0;
                    fNewPlayerStartCoins = (float)nBankCoins;
                    BankruptParam bankruptParamtmpNew = new BankruptParam(0,0);
                    BankruptSpinNums.Add(bankruptParamtmpNew);
                }
            }
            nSymbolCount = BankruptSpinNums.Count;
            for (int n = 0; n < nSymbolCount; n++)
            {
                BankruptParam bankruptParamtmp1 = BankruptSpinNums[n];
                Debug.Log("-----: " + n.ToString() );
                Debug.Log("--------BankruptSpinNum: ------ " + bankruptParamtmp1.m_nSpinNum.ToString());
                Debug.Log("--------BankruptReturnRate: --- " + bankruptParamtmp1.m_fReturnRate.ToString());
            }

            BankruptSpinNums.Clear();

            // The wheel tallies are cleared so the next simulation starts from zero.
            m_nWheelRotateSum = 0;
            m_nSimulationTotalBetSum = 0;
            m_nFreeSpinSum = 0;
            m_nMultiSum = 0;

            game.m_SimulationCount = SimulationCount;
            game.resultTest = result;
            SceneSlotGame.instance.m_nTotalBet = nTotalBetTemp;
            // The saved UI rate type is overwritten at once, so the game always ends on Normal
            // before the tables are rebuilt.
            game.m_enumReturnRateType = returnRateUI;
            game.m_enumReturnRateType = enumReturnRateTYPE.enumReturnType_Normal;
            ChoiceCommonFunc.CreateChoice();
        }
        public static void Simulation()
        {
			// Seeds Unity's Random from the seconds field of the current time before any draw.
			UnityEngine.Random.InitState ((int)System.DateTime.Now.Second);
            SlotsGame game = SlotsGame.instance;
            bool bSetMaxCoinFlag = game.m_bSimulationSetMaxCoin;
            // With the max-coin option on, the bankruptcy mode runs instead and none of the code
            // below executes.
            if (bSetMaxCoinFlag)
            {
                SimulationBankrupt();
                return;
            }


            game.resultTest = new GameResult();
            GameResult result = game.resultTest;
            result.ResetGame(true);

            int nTotalBetTemp = SceneSlotGame.instance.m_nTotalBet;
            SceneSlotGame.instance.m_nTotalBet = 1;

            enumReturnRateTYPE returnRateUI = game.m_enumReturnRateType;

            result.TestSymbols.Clear();
            int nSymbolCount = game.Symbols.Count;
            for (int symbolIndex = 0; symbolIndex < nSymbolCount + 3; symbolIndex++)
            {
                result.TestSymbols.Add(new TestWinItem(symbolIndex));
            }

            result.TestLines.Clear();
            for (int lineIndex = 0; lineIndex < game.Lines.Count; lineIndex++)
            {
                result.TestLines.Add(new TestWinItem(lineIndex));
            }

            result.m_TestJackPotBonusItems.Clear();
            int nWheelCount = 21;
            for (int nWheelIndex = 0; nWheelIndex < nWheelCount; nWheelIndex++)
            {
                result.m_TestJackPotBonusItems.Add(new TestWinItem(nWheelIndex));
            }

            enumReturnRateTYPE enumNormalRateType = game.m_enumSimRateType;
            enumReturnRateTYPE enumCurRateType = enumNormalRateType;
            enumReturnRateTYPE enumNewRateType = enumNormalRateType;
            bool bReturnRateEnable = false;
            if (enumNormalRateType == enumReturnRateTYPE.enumReturnType_Null)
            {
                enumNewRateType = enumReturnRateTYPE.enumReturnType_Normal;
                bReturnRateEnable = true;
            }

            game.m_enumReturnRateType = enumNewRateType;
            ChoiceCommonFunc.CreateChoice();

            int nWin0Count = 0;
            int nWinBigCount = 0;
            bool bWinBig = false;

            result.m_TestNonLineWinItem.Hit = 0;
            result.m_TestNonLineWinItem.WinGold = 0;

            Array.Clear(result.m_TestWin0Nums, 0, result.m_TestWin0Nums.Length);

            int SimulationCount = game.m_SimulationCount;

            // Default schedule of spins per rate type. For example, 1400 spins: half is 700, so N
            // = 100 gives Rate300 100, Rate140 100, Rate50 200 and Rate70 200. The other 700 give
            // Other = 140, which raises these to 170, 240, 480 and 270 and sets Normal to 240, for
            // a total of 1400.
            int normalBegin = SimulationCount / 2;

            int Normal = normalBegin / 7;

            int timesr300a = Normal;
            int timesr140b = Normal;
            int timesr50c = (int)(Normal * 2);
            int timesr70d = Normal * 2;

            int times = SimulationCount - normalBegin; 
            int Other = times / 5;
            timesr300a += Other / 2;
            timesr140b += Other;
            timesr50c += (int)(Other * 2);
            timesr70d += Other / 2;
            Normal += Other;
            int m_nReturnRateBaseRandomNumPerCent = 0;
            // With return rates enabled, 1% of the spins go to Normal and the rest are split in
            // proportion to the four configured rates. For example, 1000 spins with four equal
            // rates gives Normal 10 and 990 / 4 = 247.5, so each type gets 247.
            if (game.m_bReturnRateEnable)
            {
                float r300a = game.m_fReturnRate300;
                float r140b = game.m_fReturnRate140;
                float r50c = game.m_fReturnRate50;
                float r70d = game.m_fReturnRate70;
                Normal = SimulationCount / 100;

                int TimesTmp = SimulationCount - Normal;

                float m_nIterDataCount = TimesTmp / (r70d + r50c + r140b + r300a);
                timesr70d = (int)(m_nIterDataCount * r70d);
                timesr50c = (int)(m_nIterDataCount * r50c);
                timesr140b = (int)(m_nIterDataCount * r140b);
                timesr300a = (int)(m_nIterDataCount * r300a);
                m_nReturnRateBaseRandomNumPerCent = game.m_nReturnRateBaseRandom;
            }

  
 			int fNewPlayerStartCoins = 0;
            int nNewPlayerStartCoinNums = 0;
            for (int i = 0; ; i++)
            {
                if (i >= SimulationCount && !result.InFreeSpin())
                {
                    break;
                }
                if ( i > SimulationCount*2)
                {
                    break;
                }
                // The schedule is used only when the simulation rate type was Null. Its counts are
                // used up in this order: all Rate300, then Rate140, then Normal, then Rate50, then
                // Rate70, after which every spin is Normal.
                if (bReturnRateEnable)
                {
                    enumCurRateType = enumNewRateType;
                    if (timesr300a > 0)
                    {
                        timesr300a -= 1;
                        enumNewRateType = enumReturnRateTYPE.enumReturnType_Rate300;
                    }
                    else
                    if (timesr140b > 0)
                    {
                        timesr140b -= 1;
                        enumNewRateType = enumReturnRateTYPE.enumReturnType_Rate140;
                    }else
                    if (Normal > 0)
                    {
                        Normal -= 1;
                        enumNewRateType = enumReturnRateTYPE.enumReturnType_Normal;
                    }
                    else
                    if (timesr50c > 0)
                    {
                        timesr50c -= 1;
                        enumNewRateType = enumReturnRateTYPE.enumReturnType_Rate50;
                    }else
                    if (timesr70d > 0)
                    {
                        timesr70d -= 1;
                        enumNewRateType = enumReturnRateTYPE.enumReturnType_Rate70;
                    }
                    else
                    {
                        enumNewRateType = enumReturnRateTYPE.enumReturnType_Normal;
                    }
                    // The tables are rebuilt only when the type actually changes, so each block of
                    // the schedule pays for one rebuild.
                    if (enumNewRateType != enumCurRateType)
                    {
                        game.m_enumReturnRateType = enumNewRateType;
                        ChoiceCommonFunc.CreateChoice();
                        enumCurRateType = enumNewRateType;
                    }
                   

                }
                bool bInFreeGame = result.InFreeSpin();
                if (bInFreeGame)
                {
                }
                bool bSpinReady = result.Spin();
                List<int> iDeck = game.GetDeck(bInFreeGame);
                result = game.CheckSpinWin(iDeck, result, true);
                if (result.FreeSpinTotalCount > 0)
                {
                    result.FreeSpinCount += 1;
                }
                // nWin0Count holds the length of the current streak of spins whose line win is
                // effectively zero.
                if (result.SpinWin < 0.000001)
                {
                    nWin0Count++;                    
                }
                else
                if (nWin0Count > 0)
                {
                    int newLength = result.m_TestWin0Nums.Length;
                    // A streak at least as long as the array is counted only in its last bucket. A
                    // shorter streak of length n adds one to buckets 0 through n-1. For example, a
                    // streak of 3 with ten buckets increments buckets 0, 1 and 2, so bucket j
                    // counts streaks longer than j. A streak still running when the loop ends is
                    // not recorded.
                    if(nWin0Count >= newLength)
                    {
                        result.m_TestWin0Nums[newLength-1]++;
                    }else
                    {
                        for(int j=0;j<=(nWin0Count-1);j++)
                        {
                            result.m_TestWin0Nums[j]++;
                        }
                    }
                    nWin0Count = 0;
                }else
                {
                }
            }
            // Reports the wheel tallies gathered by checkMardigrasWheelDeckResult, then the
            // average multiplier and average free spins per wheel trigger.
            Debug.Log("----WheelRotateSum---: " + m_nWheelRotateSum);
            Debug.Log("----TotalBetSum---: " + m_nSimulationTotalBetSum);
            Debug.Log("----FreeSpinSum---: " + m_nFreeSpinSum);
            Debug.Log("----MultiSum---: " + m_nMultiSum);
            float fAvgMuti = (float)m_nMultiSum / (float)m_nWheelRotateSum;
            Debug.Log("----fAvgMulti---: " + fAvgMuti);
            float fAvgFreeSpin = (float)m_nFreeSpinSum / (float)m_nWheelRotateSum;
            Debug.Log("----fAvgFreeSpin---: " + fAvgFreeSpin);
            // The tallies are cleared so that the next run starts from zero.
            m_nWheelRotateSum = 0;
            m_nSimulationTotalBetSum = 0;
            m_nFreeSpinSum = 0;
            m_nMultiSum = 0;

            game.m_SimulationCount = SimulationCount;
            game.resultTest = result;
            SceneSlotGame.instance.m_nTotalBet = nTotalBetTemp;
            // As in the bankruptcy mode, the rate type ends at Normal, and the choice tables are
            // rebuilt for it.
            game.m_enumReturnRateType = returnRateUI;
            game.m_enumReturnRateType = enumReturnRateTYPE.enumReturnType_Normal;
            ChoiceCommonFunc.CreateChoice();

        }
        
    }

}
