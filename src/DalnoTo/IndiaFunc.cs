/*
 * Generates a random symbol deck for this level, filled reel by reel with RowCount entries per
 * reel, so a cell's index is RowCount * reel + row. Each cell is drawn from that reel's choice
 * table. During free spins, single symbols are swapped for their doubled forms. For levels flagged
 * as one-scatter-per-reel, the finished list is handed to
 * LevelCommonFunctions.CheckDeckOneScatterInReel for adjustment before it is returned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DalnoTo
{
    public class IndiaFunc
    {
        static public List<int> GetDeck(bool bFreeSpinFlag)
        {
            List<int> result = new List<int>();
            SlotsGame slotGame = SlotsGame.instance;

            for (int i = 0; i < slotGame.Reels.Count; i++)
            {
                for (int j = 0; j < slotGame.RowCount; j++)
                {
                    // Random.Range with int arguments excludes the upper bound, so the draw is in
                    // [0, ValueTotal - 1]; Choice maps that value to a symbol index for reel i.
                    int choice = UnityEngine.Random.Range(0, slotGame.choice[i].ValueTotal);
                    int symbol = slotGame.choice[i].Choice(choice);
                    if (bFreeSpinFlag) 
                    {
                        // The swap happens per cell before the scatter check, so that check sees
                        // the doubled ids.
                        symbol = SingleToDouble(symbol);
                    }
                    result.Add(symbol);
                }
            }
            
            bool bMustOneScatterAllReels = LevelCommonFunctions.isOnlyOneScatterInReel(slotGame.m_enumLevelType);
            if (bMustOneScatterAllReels == false) 
            {
                return result;
            }
            // Passed by ref so the helper can change cells of the list that is returned.
            LevelCommonFunctions.CheckDeckOneScatterInReel(ref result);
            return result;
        }

        /// <summary>
        /// Maps a symbol index to its doubled counterpart. Wild maps to the WildDouble symbol, and
        /// a Normal symbol maps to the NormalDouble symbol sharing its kind tag. A Normal symbol
        /// with an empty kind tag, and any other type, is returned unchanged.
        /// </summary>
        private static int SingleToDouble(int nSymbolIdx)
        {
            SlotsGame slotGame = SlotsGame.instance;
            SymbolType enumSymbolType = slotGame.GetSymbol(nSymbolIdx).type;
            if (enumSymbolType == SymbolType.Wild) 
            {
                int nWildDoubleSymbolId = slotGame.GetSymbolIdxByType(SymbolType.WildDouble);
                return nWildDoubleSymbolId;
            }
            else if (enumSymbolType == SymbolType.Normal) 
            {
                string strDoubleKindTag = slotGame.GetSymbol(nSymbolIdx).m_strKindTag;
                if (strDoubleKindTag == string.Empty)
                {
                    return nSymbolIdx;
                }

                int nSymbolIdAfterDoubling = slotGame.GetSymbolIdByTypeAndKindTag(SymbolType.NormalDouble, strDoubleKindTag);
                return nSymbolIdAfterDoubling;
            }
            else
            {
                return nSymbolIdx;
            }
        }

        private static void ModifyTestDeck(ref List<int> deck)
        {
            // Returns without touching the deck when RELEASE_VERSION is set or the total bet is
            // below 10.
            if (OldLevelCommonFunc.RELEASE_VERSION)
            {
                return;
            }
            if (SceneSlotGame.instance.m_nTotalBet < 10)
            {
                return;
            }

            SlotsGame slotGame = SlotsGame.instance;

            int ScatterSymbolIdx = slotGame.GetSymbolIdxByType(SymbolType.Scatter);
            bool isInFreeSpin = slotGame.gameResult.InFreeSpin();
            if (!isInFreeSpin)
            {
                int rand = UnityEngine.Random.Range(0, 100);
                
                if (rand < 60)
                {
                }
            }
        }
    }
}
