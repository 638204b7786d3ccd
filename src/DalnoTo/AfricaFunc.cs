/*
 * Inspects a spun deck for large left-to-right ways wins on symbols 0 and 1, and thins those
 * symbols out of reels 3 to 5 when a win is too big. The deck is a flat list holding each reel's
 * cells at RowCount*reel+row. CheckSuperMegaWinData drives this: it scores both symbols on the
 * unchanged deck first, then calls reel456SymbolControl for each symbol over its threshold,
 * rewriting the deck in place. ModifyTestDeck separately overwrites the deck with a fixed layout
 * outside release builds.
 */
using UnityEngine;
using System.Collections.Generic;
using DalnoTo;

namespace DalnoTo
{
    public class AfricaFunc  //非洲函数
    {
        /// <summary>
        /// Scores nSymbolID as a ways win. nSameCount counts hits in deck[0..3], each later reel
        /// counts the cells that isSamekindSymbol matches, and these counts multiply until the
        /// first reel with none. Example: 2 hits in deck[0..3], then reels with 1, 2, 1 and 0
        /// matches, give nWays 1*1*2*1*2 = 4 and nMatches 4. With no hits in deck[0..3], both outs
        /// stay 1.
        /// </summary>
        static void CheckSuperMegaWinBySymbolID(ref List<int> deck, int nSymbolID, out int nMatches, out int nWays)
        {
            nMatches = 1;
            nWays = 1;

            int reelCount = 4;
            int rowReelIndex = 0;
            int nReelRowCount = SlotsGame.instance.RowCount;
            int nTotalReelCount = SlotsGame.instance.Reels.Count;
            int nSameCount = 0;
            for (int j = 0; j < reelCount; ++j)
            {
                int symbol = deck[nReelRowCount * rowReelIndex + j];
                if (symbol != nSymbolID)
                {
                    continue;
                }
                ++nSameCount;
            }
            if (nSameCount <= 0)
            {
                return;
            }
            int cWildCount = 0;
            int cWildCountSum = 0;
            int[] matchArr = new int[nTotalReelCount - 1];
            System.Array.Clear(matchArr, 0, matchArr.Length);
            for (int i = 1; i < nTotalReelCount; ++i)
            {
                int n = SlotsGame.instance.Reels[i].m_nReelRow;

                for (int j = 0; j < n; ++j)
                {
                    int symbol = deck[nReelRowCount * i + j];

                    bool isSamekind = SlotsGame.instance.isSamekindSymbol(nSymbolID, symbol);

                    if (isSamekind)
                    {
                        matchArr[i - 1]++;

                        bool isWildKind = SlotsGame.instance.GetSymbol(symbol).IsWild();
                        if (isWildKind)
                        {
                            if (SlotsGame.instance.GetSymbol(symbol).type == SymbolType.Wild2X)
                            {
                                cWildCount++;
                            }

                            if (SlotsGame.instance.GetSymbol(symbol).type == SymbolType.Wild3X)
                            {
                                cWildCountSum++;
                            }
                        }
                    }
                }
            }

            // nMatches becomes i+2 because matchArr[i] holds reel i+1 and reel 0 already counts.
            // If reel 1 has no match, nMatches stays 1 and nWays ends as nSameCount.
            for (int i = 0; i < matchArr.Length; ++i)
            {
                if (matchArr[i] == 0)
                {
                    break;
                }

                nWays = nWays * matchArr[i];

                nMatches = i + 2;
            }

            nWays = nWays * nSameCount;
        }

        static void reel456SymbolControl(ref List<int> deck, int nSymbolID)
        {
            // Reads reels 3 to 5 across all RowCount rows, so the deck must hold at least six
            // reels' worth of cells.
            for (int i = 3; i <= 5; ++i)
            {
                for (int k = 0; k < SlotsGame.instance.RowCount; ++k)
                {
                    int nIndex = SlotsGame.instance.RowCount * i + k;

                    int symbol = deck[nIndex];
                    if (symbol != nSymbolID)
                    {

                        continue;
                    }
                    int controlRate = Random.Range(0, 100);

                    // Random.Range(0, 100) yields 0 to 99, so a cell is replaced when the draw is
                    // at most 10*i; on reel 3, for example, that means draws 0 through 30.
                    if (controlRate > 10 * i)  //30，40，50的概率
                    {
                        continue;
                    }

                    // Redraws from reel i's stacked choice until the result differs, so the cell
                    // never gets nSymbolID back.
                    while (symbol == nSymbolID)
                    {
                        symbol = SlotsGame.instance.m_stackedChoice[i].Choice();
                    }
                    deck[nIndex] = symbol;
                }
            }
        }

        /// <summary>
        /// Six reels need more than 30 ways and five reels more than 80; shorter matches never
        /// trigger. Both symbols are scored before either is thinned, so symbol 1's result ignores
        /// any changes made for symbol 0.
        /// </summary>
        public static void CheckSuperMegaWinData(ref List<int> deck)
        {
            int nSymbolID = 0;
            int nMatches;
            int nWays;
            CheckSuperMegaWinBySymbolID(ref deck, nSymbolID, out nMatches, out nWays);
            bool isSuperMega0 = false;
            if (nMatches == 6 && nWays > 30)
            {
                isSuperMega0 = true;
            }

            if (nMatches == 5 && nWays > 80)
            {
                isSuperMega0 = true;
            }

            int nSymbolID1 = 1;
            int nMatches1;
            int nWays1;
            CheckSuperMegaWinBySymbolID(ref deck, nSymbolID1, out nMatches1, out nWays1);
            bool isSuperMega1 = false;
            if (nMatches1 == 6 && nWays1 > 30)
            {
                isSuperMega1 = true;
            }

            if (nMatches1 == 5 && nWays1 > 80)
            {
                isSuperMega1 = true;
            }

            if (!isSuperMega0 && !isSuperMega1)
            {
                return;
            }

            if (isSuperMega0)
            {
                reel456SymbolControl(ref deck, nSymbolID);

                Debug.Log("----CheckSuperMegaWinData 0------nMatches0: " + nMatches + "  nWays0: " + nWays);
            }



            if (isSuperMega1)
            {
                reel456SymbolControl(ref deck, nSymbolID1);

                Debug.Log("----CheckSuperMegaWinData 1------nMatches1: " + nMatches1 + "  nWays1: " + nWays1);
            }
        }


        /// <summary>
        /// Test-only deck override. It returns in release builds or when the total bet is under 10,
        /// and it writes fixed values into deck[0..19] only outside free spins, so the deck needs
        /// at least 20 entries.
        /// </summary>
        public static void ModifyTestDeck(ref List<int> deck)
        {
            if (OldLevelCommonFunc.RELEASE_VERSION)
            {
                return;
            }

            if (SceneSlotGame.instance.m_nTotalBet < 10)
            {
                return;
            }
            int n = Random.Range(0, 100);

            SlotsGame sgInstance = SlotsGame.instance;
            bool inFreeSpin = sgInstance.gameResult.InFreeSpin();

            if (!inFreeSpin && n < 800)
            {
                deck[0] = 0;
                deck[1] = 0;
                deck[2] = 0;
                deck[3] = 0;
                deck[4] = 0;

                deck[5] = 1;
                deck[6] = 1;
                deck[7] = 1;
                deck[8] = 0;
                deck[9] = 1;
                deck[10] = 1;
                deck[11] = 1;

                deck[12] = 0;
                deck[13] = 2;
                deck[14] = 2;
                deck[15] = 2;
                deck[16] = 0;
                deck[17] = 2;
                deck[18] = 2;
                deck[19] = 2;
            }
        }
    }
}
