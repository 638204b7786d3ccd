/*
 * Builds and reworks the flat deck for a tiger-dragon level, where each cell sits at key reel *
 * RowCount + row, and scores it as ways pays anchored on reel 1. GetDeck draws each cell from its
 * reel's weighted choice table, and isRespinDeck decides whether marked symbols on reels 0 and 4
 * start a respin. In that case CheckRespinDeckAndStickyDoorSymbol passes the edge offsets to
 * TigerDragonTestVideoLevelUI and moves middle-reel doors onto sticky objects. PreCheckWin fills
 * the static door-key list from the live deck and then starts the level UI's door animation. The
 * simulation variants apply the same rules directly to the deck without touching game objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DalnoTo
{
    public class TigerDragonTestVideoFunc
    {
        /// <summary>
        /// Set to true when a respin deck is found; nothing in this class clears it.
        /// </summary>
        public static bool m_bRespinStartFlag = false;
        /// <summary>
        /// Counts door symbols drawn while CheckSimulationRespinDeck refills the middle reels; this
        /// class only ever increases it.
        /// </summary>
        public static int m_nSimulationDoorExtra = 0;
        // 记录一局游戏中所有门图标
        public static List<int> m_listAllDoorSymbols = new List<int>();

        private static int TESTNUM = 0;

        /// <summary>
        /// Draws a replacement symbol from 0 to 10. A draw of 3 or 4 is redrawn once with a chance
        /// of nMin percent, and the redraw may land on 3 or 4 again. For example, under Rate50 a
        /// first draw of 4 with pp 12 is below 20, so it is redrawn.
        /// </summary>
        public static int GetReplaceDoorSymbolID()
        {
            int nSymbolID = UnityEngine.Random.Range(0, 11);
            // Default chance; return-rate types not listed below keep 10.
            int nMin = 10;

            SlotsGame game = SlotsGame.instance;
            if (game.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate300)
            {
                nMin = 10;
            }
            else if (game.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate140)
            {
                nMin = 10;
            }
            else if (game.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate50)
            {
                nMin = 20;
            }
            else if (game.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate70)
            {
                nMin = 15;
            }
            else
            {

            }

            if (nSymbolID == 3 || nSymbolID == 4)
            {
                int pp = UnityEngine.Random.Range(0, 100);
                if (pp < nMin)
                {
                    nSymbolID = UnityEngine.Random.Range(0, 11);
                }
            }

            return nSymbolID;
        }

        // 检查本局有几个门图标
        public static void CheckTigerDragonDoorSymbols(ref List<int> deck, bool bSimulationFlag = false)
        {
            // Cleared before the level check, so keys from an earlier spin never carry over, even
            // for another level type.
            m_listAllDoorSymbols.Clear();
            SlotsGame game = SlotsGame.instance;
            // Only the TigerDragonTestVideo level type collects doors; for any other type the list
            // stays empty.
            if (game.m_enumLevelType != enumLEVELTYPE.enumLevelType_TigerDragonTestVideo)
            {
                return;
            }
            // One draw is shared by every door replaced in simulation mode.
            int nSymbolID = GetReplaceDoorSymbolID();

            for (int index = 0; index < game.Reels.Count; index++)
            {
                // Only the m_nReelRow visible rows are scanned, not every row the deck holds for
                // the reel.
                for (int subIndex = 0, nRowCount = game.Reels[index].m_nReelRow; subIndex < nRowCount; subIndex++)
                {
                    int key = game.RowCount * index + subIndex;
                    SymbolType nP = game.GetSymbol(deck[key]).type;
                    if (nP != SymbolType.TigerDragonDoor)
                    {
                        continue;
                    }

                    // Simulation replaces the door in the deck right away; live play queues its
                    // key for the door animation instead.
                    if (bSimulationFlag)
                    {
                        deck[key] = nSymbolID;
                    }
                    else
                    {
                        int nStickyIdx = 0;
                        bool bIsStickyPos = game.Reels[index].isStickyPos(subIndex, out nStickyIdx);
                        // Doors at sticky positions are not queued.
                        if (!bIsStickyPos)
                        {
                            m_listAllDoorSymbols.Add(key);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the first symbol in rows 0 to 2 of reel 0 whose type value is 23001 to 23003, and
        /// likewise on reel 4 for 23004 to 23006. Each offset is the row minus the distance from
        /// the start of that range: 23001 in row 1 gives 1, and 23003 in row 0 gives -2. Returns
        /// true only when both reels have a hit; a side without one keeps -100.
        /// </summary>
        private static bool isRespinDeck(ref List<int> deck, out int nLeftValue, out int nRightValue)
        {
            nLeftValue = -100;
            nRightValue = -100;
            SlotsGame game = SlotsGame.instance;
            bool bLeftFlag = false;
            bool bRightFlag = false;
            // Reel0
            for (int subIndex = 0; subIndex < 3; subIndex++)
            {
                int key = game.RowCount * 0 + subIndex;
                int nT = (int)game.GetSymbol(deck[key]).type;
                if (nT >= 23001 && nT <= 23003)
                {
                    bLeftFlag = true;
                    int nMinus = nT - 23001;
                    nLeftValue = subIndex - nMinus;
                    break;
                }
            }

            for (int subIndex = 0; subIndex < 3; subIndex++)
            {
                int key = game.RowCount * 4 + subIndex;
                int nT = (int)game.GetSymbol(deck[key]).type;
                if (nT >= 23004 && nT <= 23006)
                {
                    bRightFlag = true;
                    int nMinus = nT - 23004;
                    nRightValue = subIndex - nMinus;
                    break;
                }
            }

            bool bDeckFlag = bLeftFlag && bRightFlag;
            if (!bDeckFlag)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Turns a stopped deck into a respin when no respin is active. It stores the edge offsets
        /// for the UI and sets up the respin counters. Each visible door on the middle reels is
        /// replaced by a random symbol, while the door object lives on as a sticky symbol.
        /// </summary>
        public static bool CheckRespinDeckAndStickyDoorSymbol(ref List<int> deck)
        {
            SlotsGame game = SlotsGame.instance;
            if (game.m_enumLevelType != enumLEVELTYPE.enumLevelType_TigerDragon)
            {
                return false;
            }
            if (game.gameResult.InReSpin())
            {
                return false;
            }

            int nLeftValue, nRightValue;
            bool bRespinDeck = isRespinDeck(ref deck, out nLeftValue, out nRightValue);
            if (!bRespinDeck)
            {
                return false;
            }

            // These offsets drive the edge-reel slide the UI plays later.
            TigerDragonTestVideoLevelUI.m_nRespinLeftMoveValue = nLeftValue;
            TigerDragonTestVideoLevelUI.m_nRespinRightMoveValue = nRightValue;
            game.gameResult.ReSpinCount = 0;
            game.gameResult.ReSpinTotalCount = 1;
            game.gameResult.m_bRespinCompletedFlag = false;
            m_bRespinStartFlag = true;

            // Middle reels only: from reel 1 to the second-to-last reel.
            for (int index = 1; index <= game.Reels.Count - 2; index++)
            {
                for (int subIndex = 0, nRowCount = game.Reels[index].m_nReelRow; subIndex < nRowCount; subIndex++)
                {
                    int key = game.RowCount * index + subIndex;
                    SymbolType nP = game.GetSymbol(deck[key]).type;
                    if (nP != SymbolType.TigerDragonDoor)
                    {
                        continue;
                    }

                    // The door object leaves the reel for the sticky container and is drawn at
                    // order -4, which frees the reel slot for a new object.
                    GameObject goSymbol = game.Reels[index].Symbols[subIndex];
                    SpriteRenderer sr = goSymbol.GetComponentInChildren<SpriteRenderer>();
                    sr.sortingOrder = -4;
                    goSymbol.transform.SetParent(game.m_goStickySymbolsDir.transform);
                    goSymbol.transform.localScale = Vector3.one;
                    goSymbol.transform.position = game.Reels[index].Symbols[subIndex].transform.position;
                    StickySymbol stickySymbol = new StickySymbol(goSymbol, nP, subIndex);
                    game.Reels[index].m_listStickySymbol.Add(stickySymbol);

                    // The slot and the deck both get a random ID from 0 to 10, so the win check
                    // sees that symbol rather than the door.
                    int nSymbolIdx = UnityEngine.Random.Range(0, 11);
                    Symbol symbol = game.GetSymbol(nSymbolIdx);
                    GameObject symbolObject = SymbolObjectPool.Spawn(symbol.prfab);
                    symbolObject.transform.SetParent(game.Reels[index].tr);
                    symbolObject.transform.localScale = Vector3.one;
                    symbolObject.transform.localPosition = game.Reels[index].SymbolPos[subIndex];
                    game.Reels[index].Symbols[subIndex] = symbolObject;
                    deck[key] = nSymbolIdx;
                }
            }

            return true;
        }

        /// <summary>
        /// Simulation counterpart for a respin deck. It writes the BigA3A and BigA3B parts into
        /// reels 0 and 4 and replaces middle-reel doors with one shared ID. Every other middle cell
        /// is redrawn from its reel's weighted table.
        /// </summary>
        public static bool CheckSimulationRespinDeck(ref List<int> deck)
        {
            SlotsGame game = SlotsGame.instance;
            if (game.m_enumLevelType != enumLEVELTYPE.enumLevelType_TigerDragon)
            {
                return false;
            }

            bool bRespinDeck = false;
            int nLeftValue, nRightValue;
            bRespinDeck = isRespinDeck(ref deck, out nLeftValue, out nRightValue);
            if (!bRespinDeck)
            {
                return false;
            }

            initRespinDeckReel0reel4(ref deck);

            // Non-door keys are collected first, so doors already on the deck keep their shared ID
            // and only the other cells are redrawn.
            List<int> listOtherKeys = new List<int>();
            int nSymbolID = GetReplaceDoorSymbolID();
            int nDoorSymbolIdx = game.GetSymbolIdxByType(SymbolType.TigerDragonDoor);
            for (int index = 1; index <= game.Reels.Count - 2; index++)
            {
                for (int subIndex = 0, nRowCount = game.Reels[index].m_nReelRow; subIndex < nRowCount; subIndex++)
                {
                    int key = game.RowCount * index + subIndex;
                    SymbolType nP = game.GetSymbol(deck[key]).type;
                    if (nP != SymbolType.TigerDragonDoor)
                    {
                        listOtherKeys.Add(key);
                    }
                    else
                    {
                        deck[key] = nSymbolID;
                    }
                }
            }

            for (int i = listOtherKeys.Count, j = 0; j < i; j++)
            {
                int key = listOtherKeys[j];
                // Recovers the reel for its weighted table; with RowCount 4, key 6 is reel 1.
                int nReel = key / game.RowCount;
                int nRandom = UnityEngine.Random.Range(0, game.choice[nReel].ValueTotal);
                int nSymbol = game.choice[nReel].Choice(nRandom);
                deck[key] = nSymbol;
                // A newly drawn door is turned into the shared ID at once and counted in
                // m_nSimulationDoorExtra.
                if (nSymbol == nDoorSymbolIdx)
                {
                    deck[key] = nSymbolID;
                    m_nSimulationDoorExtra++;
                }
            }
            listOtherKeys.Clear();

            return true;
        }

        /// <summary>
        /// Writes BigA3A_1 to BigA3A_3 into rows 0 to 2 of reel 0 and BigA3B_1 to BigA3B_3 into
        /// rows 0 to 2 of reel 4; all other rows keep their values.
        /// </summary>
        private static void initRespinDeckReel0reel4(ref List<int> deck)
        {
            // init deck reel0 and reel4
            SlotsGame game = SlotsGame.instance;
            int key0 = game.RowCount * 0;
            int key1 = game.RowCount * 0 + 1;
            int key2 = game.RowCount * 0 + 2;
            int key3 = game.RowCount * 4 + 0;
            int key4 = game.RowCount * 4 + 1;
            int key5 = game.RowCount * 4 + 2;

            deck[key0] = game.GetSymbolIdxByType(SymbolType.BigA3A_1);
            deck[key1] = game.GetSymbolIdxByType(SymbolType.BigA3A_2);
            deck[key2] = game.GetSymbolIdxByType(SymbolType.BigA3A_3);

            deck[key3] = game.GetSymbolIdxByType(SymbolType.BigA3B_1);
            deck[key4] = game.GetSymbolIdxByType(SymbolType.BigA3B_2);
            deck[key5] = game.GetSymbolIdxByType(SymbolType.BigA3B_3);
        }

        /// <summary>
        /// Draws RowCount symbols per reel from each reel's weighted table, then applies the level
        /// rules in order. On a respin deck, scatters on the edge reels become bonus symbols.
        /// During a respin the edge wilds are forced in full; otherwise partial stacks are
        /// completed. Last comes the one-scatter-per-reel rule where the level uses it.
        /// </summary>
        public static List<int> GetDeck(bool bFreeSpinFlag)
        {
            List<int> deck = new List<int>();
            SlotsGame game = SlotsGame.instance;
            for (int index = 0; index < game.Reels.Count; index++)
            {
                for (int nRow = 0; nRow < game.RowCount; nRow++)
                {
                    int i = UnityEngine.Random.Range(0, game.choice[index].ValueTotal);
                    int nSymbol = game.choice[index].Choice(i);

                    deck.Add(nSymbol);
                }
            }

            int nLeftValue, nRightValue;
            bool bRespinDeck = isRespinDeck(ref deck, out nLeftValue, out nRightValue);
            if (bRespinDeck)
            {
                // kk takes only the values 0 and 4, the two edge reels.
                for (int kk = 0; kk <= 4; kk += 4)
                {
                    for (int nRow = 0, nRowCount = game.Reels[kk].m_nReelRow; nRow < nRowCount; nRow++)
                    {
                        int key = game.RowCount * kk + nRow;
                        int nSymbol = deck[key];
                        SymbolType nP = game.GetSymbol(nSymbol).type;
                        if (nP != SymbolType.Scatter)
                        {
                            continue;
                        }

                        // Redraws until a Bonus type comes up, so the reel's table must be able to
                        // produce one for this loop to end.
                        while (nP != SymbolType.Bonus)
                        {
                            int i = UnityEngine.Random.Range(0, game.choice[kk].ValueTotal);
                            nSymbol = game.choice[kk].Choice(i);
                            nP = game.GetSymbol(nSymbol).type;
                        }
                        deck[key] = nSymbol;
                    }
                }
            }

            bool bInRespin = game.gameResult.InReSpin();
            if (bInRespin)
            {
                // During a respin the edge reels always show the full parts in rows 0 to 2.
                initRespinDeckReel0reel4(ref deck);
            }
            else
            {
                // Outside a respin, a part 1 or 2 on an edge reel is followed by the rest of its
                // stack.
                CheckDeckReel0Reel4BigSymbol(ref deck);
            }

           bool isOnlyOneScatter = LevelCommonFunctions.isOnlyOneScatterInReel(game.m_enumLevelType);
            if (isOnlyOneScatter)
            {
                LevelCommonFunctions.CheckDeckOneScatterInReel(ref deck);
            }

            return deck;
        }

        static void ModifyTestDeck(ref List<int> deck)
        {
            if (OldLevelCommonFunc.RELEASE_VERSION)
            {
                return;
            }
            if (SceneSlotGame.instance.m_nTotalBet < 10)
            {
                return;
            }

            SlotsGame game = SlotsGame.instance;

            bool bInFreeSpin = game.gameResult.InFreeSpin();
            if (bInFreeSpin)
            {
                if (game.gameResult.FreeSpinCount == game.gameResult.FreeSpinTotalCount)
                {
                    int nKeyFrom = game.RowCount * 0 + 1;
                    int nKeyTo = game.RowCount * 4 + 1;
                    deck[nKeyFrom] = game.GetSymbolIdxByType(SymbolType.BigA3A_1);
                    deck[nKeyTo] = game.GetSymbolIdxByType(SymbolType.BigA3B_1);
                }
            }
            else
            {
                int nSlotsRandomValue = UnityEngine.Random.Range(0, 100);
                if (nSlotsRandomValue < 80)
                {
                    TESTNUM++;
                    int nSymbolIdx = game.GetSymbolIdxByType(SymbolType.Scatter);

                    int key0 = game.RowCount * 0 + 1;
                    int key1 = game.RowCount * 2 + 1;
                    int key2 = game.RowCount * 4 + 1;

                    deck[key0] = nSymbolIdx;
                    deck[key1] = nSymbolIdx;
                    deck[key2] = nSymbolIdx;
                }
            }
        }

        /// <summary>
        /// On the first and last reel, each row that follows a BigA3A_1/_2 or BigA3B_1/_2 becomes
        /// the next part (type value plus 1). Rows are read after earlier writes, so BigA3A_1 in
        /// row 0 turns row 1 into BigA3A_2 and then row 2 into BigA3A_3; a part 3 ends the run.
        /// </summary>
        private static void CheckDeckReel0Reel4BigSymbol(ref List<int> deck)
        {
            SlotsGame game = SlotsGame.instance;
            for (int index = 0; index < game.Reels.Count; index++)
            {
                if (index != 0 && index != game.Reels.Count - 1)
                {
                    continue;
                }
                // Starts at row 1, because each row is set from the row above it.
                for (int nRow = 1; nRow < game.RowCount; nRow++)
                {
                    int nSymbol = deck[game.RowCount * index + nRow - 1];
                    SymbolType nP = game.GetSymbol(nSymbol).type;

                    // 针对3X4GRID中大图标纠正，不能连续垂直方向出现
                    if (nP == SymbolType.BigA3A_1
                        || nP == SymbolType.BigA3A_2)
                    {
                        int kk = (int)nP + 1;
                        int index2 = game.GetSymbolIdxByType((SymbolType)kk);
                        deck[game.RowCount * index + nRow] = index2;
                    }

                    if (nP == SymbolType.BigA3B_1
                        || nP == SymbolType.BigA3B_2)
                    {
                        int kk = (int)nP + 1;
                        int index2 = game.GetSymbolIdxByType((SymbolType)kk);
                        deck[game.RowCount * index + nRow] = index2;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true and sets m_bHasStartDectFlag when the symbol in the reel's last slot
        /// (visible rows plus extra symbols) has a type value below 23001, or equal to 23003 or
        /// 23006. Every other value returns false and leaves the flag unchanged.
        /// </summary>
        public static bool isReelCanStartDeck(int nReelID)
        {
            SlotsGame SlotsGame = SlotsGame.instance;
            var reel = SlotsGame.Reels[nReelID];
            int nLastIdx = reel.m_nReelRow + reel.m_nAddSymbolNums - 1;
            int symbolIdx = reel.m_curSymbolIds[nLastIdx];
            SymbolType nSp = SlotsGame.instance.GetSymbol(symbolIdx).type;

            int nT = (int)nSp;
            if (nT < 23001 || nT == 23003 || nT == 23006)
            {
                reel.m_bHasStartDectFlag = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Picks the symbol for slot nIndex of a reel. When the slot above holds BigA3A_1/_2 or
        /// BigA3B_1/_2, it returns the next part's index instead of SymbolIdx. Slot 0 and every
        /// other case return SymbolIdx unchanged.
        /// </summary>
        public static int checkBigSymbolIdx(int nReelIndex, int SymbolIdx, int nIndex)
        {
            if (nIndex < 1)
            {
                return SymbolIdx;
            }
            SlotsGame SlotsGame = SlotsGame.instance;
            var reel = SlotsGame.Reels[nReelIndex];
            int symbolIdx = reel.m_curSymbolIds[nIndex - 1];
            SymbolType nSp = SlotsGame.instance.GetSymbol(symbolIdx).type;
            SymbolType nSp2 = SlotsGame.instance.GetSymbol(SymbolIdx).type;

            if (nSp == SymbolType.BigA3A_1 || nSp == SymbolType.BigA3A_2)
            {
                int kk = (int)nSp + 1;
                int index2 = SlotsGame.GetSymbolIdxByType((SymbolType)kk);
                return index2;
            }

            if (nSp == SymbolType.BigA3B_1 || nSp == SymbolType.BigA3B_2)
            {
                int kk = (int)nSp + 1;
                int index2 = SlotsGame.GetSymbolIdxByType((SymbolType)kk);
                return index2;
            }

            return SymbolIdx;
        }

        /// <summary>
        /// Tells whether a reel stays still. It is false outside a respin and true for reels 0 and
        /// 4. Any other reel stays still only when every row from 0 to RowCount-1 is sticky; with
        /// RowCount 4 and three sticky rows, it returns false.
        /// </summary>
        public static bool isStopReel(int nReelIndex)
        {
            SlotsGame SlotsGame = SlotsGame.instance;
            bool bInReSpin = SlotsGame.gameResult.InReSpin();
            if (!bInReSpin)
            {
                return false;
            }

            if (nReelIndex == 0 || nReelIndex == 4)
            {
                return true;
            }

            bool bIsClick = true;

            bool bInRespin = SlotsGame.gameResult.InReSpin();

            for (int i = 0; i < SlotsGame.RowCount; i++)
            {
                int SymbolNum;
                bool IsStickyPos = SlotsGame.Reels[nReelIndex].isStickyPos(i, out SymbolNum);
                if (!IsStickyPos)
                {
                    bIsClick = false;
                    break;
                }
            }
            if (bIsClick)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Ways-pay scoring for the TigerDragon level, anchored on the first four rows of reel 1.
        /// For each anchor it counts same-kind cells on every other reel and multiplies the counts
        /// left to right until a reel has none. The win is reward[count-1] * bet/100 * ways, scaled
        /// by the wild multipliers. Wins are merged per anchor symbol index, then added to the game
        /// and free-spin totals along with new free spins from scatters.
        /// </summary>
        public static GameResult CheckTigerDragonPayWaysWin(ref List<int> iDeck, ref GameResult result, bool bSimulationFlag)
        {
            SlotsGame SlotsGame = SlotsGame.instance;
            if (SlotsGame.m_enumLevelType != enumLEVELTYPE.enumLevelType_TigerDragon)
            {
                return result;
            }

            int nMinCound = 4;
            int nReel = 1;
            for (int k = 0; k < nMinCound; k++)
            {
                int leftKey = iDeck[SlotsGame.RowCount * nReel + k];
                int nWildSymbol2X = 0;
                int nWildSymbol3X = 0;
                // One slot per reel except reel 1: slot 0 is reel 0, and slots 1 onward are reels
                // 2 onward, through idx = p - 1 with p = 0 mapped to 0.
                int[] nValidSymbol = new int[SlotsGame.Reels.Count - 1];
                Array.Clear(nValidSymbol, 0, nValidSymbol.Length);
                // find Result
                for (int p = 0; p < SlotsGame.Reels.Count; p++)
                {
                    if (p == nReel)
                    {
                        continue;
                    }
                    for (int j = 0, nRowCount = SlotsGame.Reels[p].m_nReelRow; j < nRowCount; j++)
                    {
                        int curKey = iDeck[SlotsGame.RowCount * p + j];
                        bool A = SlotsGame.isSamekindSymbol(leftKey, curKey);
                        if (A)
                        {
                            int idx = p - 1;
                            if (p == 0) idx = 0;
                            nValidSymbol[idx] += 1;
                            bool bIsWild = SlotsGame.GetSymbol(curKey).IsWild();
                            // Wilds are counted on every reel with a match, including reels after
                            // the first reel without one.
                            if (bIsWild)
                            {
                                if (SlotsGame.GetSymbol(curKey).type == SymbolType.Wild2X)
                                {
                                    nWildSymbol2X++;
                                }
                                if (SlotsGame.GetSymbol(curKey).type == SymbolType.Wild3X)
                                {
                                    nWildSymbol3X++;
                                }
                            }
                        }
                    }
                }

                int nHitWay = 1;
                int nSameSymbolCount = 1;
                // Stops at the first slot with no match; nSameSymbolCount includes reel 1 itself.
                // Counts of 2, 1, 0, 3 give 2 ways and a count of 3.
                for (int j = 0; j < nValidSymbol.Length; j++)
                {
                    if (nValidSymbol[j] == 0)
                    {
                        break;
                    }
                    nHitWay *= nValidSymbol[j];
                    nSameSymbolCount = j + 2;
                }

                Symbol symbol = SlotsGame.GetSymbol(leftKey);
                float fWinSymbolCoin = symbol.m_fRewards[nSameSymbolCount - 1];
                if (SlotsGame.m_enumLevelType == enumLEVELTYPE.enumLevelType_Witch && result.InFreeSpin())
                {
                    fWinSymbolCoin = symbol.m_freeSpinRewards[nSameSymbolCount - 1];
                }
                if (nSameSymbolCount > 1 && fWinSymbolCoin > 0.0f)
                {
                    float fWinGold = fWinSymbolCoin * (SceneSlotGame.instance.m_nTotalBet / 100f) * nHitWay;
                    // 映射正确的赔付盘面的WILD3X WILD2X
                    if (nWildSymbol3X > 0)
                    {
                        // Each 3X wild triples and each 2X wild doubles the win; two 3X wilds and
                        // one 2X give x18.
                        fWinGold *= Mathf.Pow(3, nWildSymbol3X);
                    }
                    if (nWildSymbol2X > 0)
                    {
                        fWinGold *= Mathf.Pow(2, nWildSymbol2X);
                    }

                    WinItemNoPayLine item = new WinItemNoPayLine(leftKey, nSameSymbolCount, nHitWay, fWinGold);
                    // Several rows of reel 1 showing the same symbol share one entry, whose ways
                    // and gold add up.
                    if (result.m_NoPayLineWinItems.ContainsKey(leftKey))
                    {
                        WinItemNoPayLine tempItem = result.m_NoPayLineWinItems[leftKey];
                        tempItem.nWays += nHitWay;
                        tempItem.fWinGold += fWinGold;
                        result.m_NoPayLineWinItems[leftKey] = tempItem;
                    }
                    else
                    {
                        result.m_NoPayLineWinItems.Add(leftKey, item);
                    }

                    result.SpinWin += fWinGold;

                    // When the test table has entries, it must already hold this symbol index.
                    if (result.m_TestNoPayLineWinItems.Count != 0)
                    {
                        result.m_TestNoPayLineWinItems[leftKey].nHit += nHitWay;
                        result.m_TestNoPayLineWinItems[leftKey].fWinGold += fWinGold;
                    }
                }
            }

            var levelType = (int)SlotsGame.m_enumLevelType;
            result.GameWin += result.SpinWin;
            if (result.InFreeSpin())
            {
                result.FreeSpinTotalWins += result.SpinWin;
                result.FreeSpinAccumWins += result.SpinWin;
            }
            // Scatters anywhere on the deck set the new free-spin count.
            int nCount = SlotsGame.GetResultSymbolCount(iDeck, SymbolType.Scatter);
            int nNewFreeSpinCount = LevelCommonFunctions.getNewFreeSpinCount(nCount, result);

            // Only live play reports the new spins and ends the spin on the level data handler.
            if (!bSimulationFlag)
            {
                OldLevelCommonFunc.addNewFreeSpinCount(nNewFreeSpinCount);
                OldLevelCommonFunc.addTotalFreeSpinCount(nNewFreeSpinCount);

                OldLevelCommonFunc.LevelDataHandlerEndSpin();
            }

            result.NewFreeSpinCount = nNewFreeSpinCount;
            result.FreeSpinAccumCount += result.NewFreeSpinCount;
            result.FreeSpinTotalCount += result.NewFreeSpinCount;

            return result;
        }

        /// <summary>
        /// Collects the live deck's door keys, then starts the level UI's door animation, which
        /// ends with the win check.
        /// </summary>
        public static void PreCheckWin()
        {
            SlotsGame SlotsGame = SlotsGame.instance;
            // 先排除盘面中局部门图标
            CheckTigerDragonDoorSymbols(ref SlotsGame.Deck);
            SceneSlotGame.instance.m_uiTigerDragonTestVideoLevel.PlayDoorAniAndCheckWin();
        }

        public static void Simulation()
        {

        }
    }
}
