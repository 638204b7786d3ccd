/*
 * Applies the God of Wealth rule: in a row with a plain Wild on two different reels, the cells
 * between them become wild. checkTwoWildSameRowSymbols writes those cells directly on simulated
 * decks. On real spins it queues them in LevelCommonFunctions.m_listChangeToWildAniSymbols and
 * plays a clap animation on both wilds. checkGodOfWealthDeck_2WildNoScatter replaces scatters in
 * the same in-between cells with normal symbols. isStopReel reports the last reel during free
 * spins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DalnoTo
{
    public class GodOfWealthFunc
    {
        public GodOfWealthFunc()
        {
        }

        public static void checkTwoWildSameRowSymbols(ref List<int> iDeck, bool bSimulationFlag)
        {
            if (SlotsGame.instance.m_enumLevelType != enumLEVELTYPE.enumLevelType_GodOfWealth)
            {
                return;
            }
            // The shared list is emptied once per call and then collects cells from every row.
            LevelCommonFunctions.m_listChangeToWildAniSymbols.Clear();
            for (int i = 0; i < SlotsGame.instance.RowCount; i++)
            {
                // Only SymbolType.Wild counts here; Wild2X and Wild3X don't bound a row.
                int nLeftIdx = 0;
                int nRightIdx = 0;
                bool bLeftExist = false;
                bool bRightExist = false;
                for (int j = 0; j < SlotsGame.instance.Reels.Count; j++)
                {
                    // Deck offsets are RowCount × reel + row, so this loop walks one row across
                    // the reels.
                    int nIndex = SlotsGame.instance.RowCount * j + i;
                    if (SlotsGame.instance.GetSymbol(iDeck[nIndex]).type == SymbolType.Wild)
                    {
                        nLeftIdx = j;
                        bLeftExist = true;
                        break;
                    }
                }

                if (!bLeftExist)
                {
                    continue;
                }

                for (int j = SlotsGame.instance.Reels.Count - 1; j >= 0; j--)
                {
                    int nIndex = SlotsGame.instance.RowCount * j + i;
                    if (SlotsGame.instance.GetSymbol(iDeck[nIndex]).type == SymbolType.Wild)
                    {
                        nRightIdx = j;
                        bRightExist = true;
                        break;
                    }
                }

                // A single wild in a row gives the same reel from both scans and is skipped.
                if (!bRightExist || nRightIdx == nLeftIdx)
                {
                    continue;
                }

                // Example: with 3 rows and wilds at reels 0 and 3 on row 1, the cells between them
                // are at offsets 4 and 7.
                for (int j = nLeftIdx + 1; j < nRightIdx; j++)
                {
                    int nIndex = SlotsGame.instance.RowCount * j + i;
                    if (bSimulationFlag)
                    {
                        int nWildIdx = SlotsGame.instance.GetSymbolIdxByType(SymbolType.Wild);
                        iDeck[nIndex] = nWildIdx;
                    }
                    else
                    {
                        LevelCommonFunctions.m_listChangeToWildAniSymbols.Add(nIndex);
                    }
                }

                // Simulated decks stop here, with no sort or animation.
                if (bSimulationFlag)
                {
                    continue;
                }

                // Adjacent wilds have no cells between them, so there is nothing to animate.
                if (nLeftIdx == nRightIdx || nLeftIdx == (nRightIdx - 1))
                {
                    continue;
                }

                int nRowCountLocal = SlotsGame.instance.RowCount;
                // The comparator splits each offset back into reel (offset / RowCount) and row
                // (offset % RowCount). It sorts the whole list, including cells added from earlier
                // rows.
                LevelCommonFunctions.m_listChangeToWildAniSymbols.Sort((key1, key2) =>
                {
                    int nCol1 = key1 / nRowCountLocal;
                    int nRow1 = key1 % nRowCountLocal;

                    int nCol2 = key2 / nRowCountLocal;
                    int nRow2 = key2 % nRowCountLocal;

                    bool SortFlag = (nRow1 < nRow2) || (nCol1 > nCol2) ? true : false;
                    return SortFlag ? 1 : 0;
                });

                // Uses the on-screen symbol objects in the two wilds' cells.
                SpineEffect spineEffectLeft = SlotsGame.instance.Reels[nLeftIdx].Symbols[i].GetComponent<SpineEffect>();
                if (spineEffectLeft != null)
                {
                    spineEffectLeft.PlayActiveAnimation(enumSpinAnimationType.EnumSpinType_GodOfWealthClap);
                }
                SpineEffect spineEffectRight = SlotsGame.instance.Reels[nRightIdx].Symbols[i].GetComponent<SpineEffect>();
                if (spineEffectRight != null)
                {
                    spineEffectRight.PlayActiveAnimation(enumSpinAnimationType.EnumSpinType_GodOfWealthClap);
                }
            }
        }

        /// <summary>
        /// Has no level-type check, unlike checkTwoWildSameRowSymbols.
        /// </summary>
        public static void checkGodOfWealthDeck_2WildNoScatter(ref List<int> deck)
        {
            bool bHasScatters = false;
            for (int i = 0; i < SlotsGame.instance.RowCount; i++)
            {
                int nLeftIdx = 0;
                int nRightIdx = 0;
                bool bLeftExist = false;
                bool bRightExist = false;
                for (int j = 0; j < SlotsGame.instance.Reels.Count; j++)
                {
                    int nIndex = SlotsGame.instance.RowCount * j + i;
                    if (SlotsGame.instance.GetSymbol(deck[nIndex]).type == SymbolType.Wild)
                    {
                        nLeftIdx = j;
                        bLeftExist = true;
                        break;
                    }
                }

                if (!bLeftExist)
                {
                    continue;
                }

                for (int j = SlotsGame.instance.Reels.Count - 1; j >= 0; j--)
                {
                    int nIndex = SlotsGame.instance.RowCount * j + i;
                    if (SlotsGame.instance.GetSymbol(deck[nIndex]).type == SymbolType.Wild)
                    {
                        nRightIdx = j;
                        bRightExist = true;
                        break;
                    }
                }

                // A single wild, or two adjacent ones, leaves no cells between them to check.
                if (!bRightExist || nRightIdx == nLeftIdx || nLeftIdx == (nRightIdx - 1))
                {
                    continue;
                }

                for (int j = nLeftIdx + 1; j < nRightIdx; j++)
                {
                    int nIndex = -1;
                    int nOffset = SlotsGame.instance.RowCount * j + i;
                    int nCurrentIdx = deck[nOffset];
                    SymbolType symbolType = SlotsGame.instance.GetSymbol(nCurrentIdx).type;
                    // Only scatters between the wilds are replaced; other symbols stay.
                    if (symbolType != SymbolType.Scatter)
                    {
                        continue;
                    }

                    // Draws from that reel's weighted table until a normal symbol comes up; the
                    // table must contain one.
                    while (symbolType != SymbolType.Normal)
                    {
                        nIndex = UnityEngine.Random.Range(0, (int)SlotsGame.instance.choice[j].ValueTotal);
                        nCurrentIdx = SlotsGame.instance.choice[j].Choice(nIndex);
                        symbolType = SlotsGame.instance.GetSymbol(nCurrentIdx).type;
                    }
                    deck[nOffset] = nCurrentIdx;
                }
            }
        }

        /// <summary>
        /// 判断reel是否可执行滚动静止操作：freespin下，且在最后一个滚动停止的reel上
        /// </summary>
        /// <param name="nReelIndex"></param>
        /// <returns></returns>
        public static bool isStopReel(int nReelIndex)
        {
            // Example: with 5 reels, only index 4 during free spins gives true.
            bool bFreeFlag = SlotsGame.instance.gameResult.InFreeSpin();
            bool bFreeLastReel = bFreeFlag && nReelIndex == (SlotsGame.instance.Reels.Count - 1);

            return bFreeLastReel;
        }

    }
}
