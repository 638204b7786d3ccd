/*
 * Static helpers that turn symbols matching the selected wild type into sticky symbols, and manage
 * how they are drawn. CheckStickyWildPixie scans a reel-major deck and the symbols outside the
 * visible rows. For each match it records a StickySymbol on the reel and, outside simulation,
 * spawns its sticky object and replaces the reel symbol. preUnStickySymbols later copies the live
 * sticky objects back into the reel slots, using the positions that were recorded. The other
 * helpers set sibling order and wild highlights, force a test symbol into the deck, and mark a
 * reel as started.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DalnoTo
{
    public class PixieFunc
    {
        /// <summary>
        /// deck holds RowCount ids per reel, reel after reel. When bSimulationFlag is true, only
        /// StickySymbol records are added and no game objects are touched, and the outside-symbol
        /// pass is skipped.
        /// </summary>
        static public void CheckStickyWildPixie(ref List<int> deck, bool bSimulationFlag)
        {
            // Falls back to Big4A_1 when no selection has been made, so the window check below
            // always has a defined centre.
            if (FreeSpinWildSel.m_sCurSelWildSymType == SymbolType.NullType)
            {
                FreeSpinWildSel.m_sCurSelWildSymType = SymbolType.Big4A_1;
            }
            int nRowCount = SlotsGame.instance.RowCount;
            for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
            {
                bool bHasSticky = false;
                for (int j = 0; j < nRowCount; j++)
                {
                    // The index is reel-major. With 3 rows, reel 2, row 1 reads deck[7].
                    int symbolId = deck[nRowCount * i + j];
                    int nSymbolType = (int)(SlotsGame.instance.GetSymbol(symbolId).type);
                    int nCurSymbolType = (int)(FreeSpinWildSel.m_sCurSelWildSymType);
                    // The test is strict on both sides, so it accepts values from the selected
                    // value minus 4 to the selected value plus 4. If the selected value were 100,
                    // types 96 through 104 would match.
                    if ((nSymbolType > (nCurSymbolType - 5)) && (nSymbolType < (nCurSymbolType + 5)))
                    {
                        // The sticky type's value is the matched type's value plus 10000. It is
                        // resolved through GetSymbolByType, so a matching entry must exist for
                        // every type that can pass the window.
                        SymbolType pixieSymbolType = (SymbolType)(nSymbolType + 10000);
                        if (!bSimulationFlag)
                        {
                            Symbol pixieSymbol = SlotsGame.instance.GetSymbolByType(pixieSymbolType);
                            GameObject goPixie = SymbolObjectPool.Spawn(pixieSymbol.prfab);
                            goPixie.transform.SetParent(SlotsGame.instance.m_goStickySymbolsDir.transform);
                            goPixie.transform.localScale = Vector3.one;
                            goPixie.transform.position = SlotsGame.instance.Reels[i].Symbols[j].transform.position;
                            StickySymbol newStickyWild = new StickySymbol(goPixie, pixieSymbolType, j);
                            SlotsGame.instance.Reels[i].m_listStickySymbol.Add(newStickyWild);
                            //换成任意的symbol.
                            int newSymbolId = UnityEngine.Random.Range(0, 5);
                            Symbol newSymbol = SlotsGame.instance.GetSymbol(newSymbolId);
                            GameObject goNew = SymbolObjectPool.Spawn(newSymbol.prfab);
                            goNew.transform.SetParent(SlotsGame.instance.Reels[i].tr);
                            goNew.transform.localScale = Vector3.one;
                            goNew.transform.localPosition = SlotsGame.instance.Reels[i].SymbolPos[j];
                            SymbolObjectPool.Unspawn(SlotsGame.instance.Reels[i].Symbols[j]);
                            SlotsGame.instance.Reels[i].Symbols[j] = goNew;
                            // When the match sits on the bottom visible row, the slot at index
                            // nRowCount, one past the visible rows, is also replaced with a random
                            // symbol id from 0 to 4.
                            if (j == (nRowCount - 1))
                            {
                                bHasSticky = true;
                                int newSymbolId2 = UnityEngine.Random.Range(0, 5);
                                Symbol newSymbol2 = SlotsGame.instance.GetSymbol(newSymbolId2);
                                GameObject goNew2 = SymbolObjectPool.Spawn(newSymbol2.prfab);
                                goNew2.transform.SetParent(SlotsGame.instance.Reels[i].tr);
                                goNew2.transform.localScale = Vector3.one;
                                goNew2.transform.localPosition = SlotsGame.instance.Reels[i].SymbolPos[nRowCount];
                                SymbolObjectPool.Unspawn(SlotsGame.instance.Reels[i].Symbols[nRowCount]);
                                SlotsGame.instance.Reels[i].Symbols[nRowCount] = goNew2;
                            }
                        }
                        else
                        {
                            // Simulation keeps only the type and row, with a null object.
                            // preUnStickySymbols skips entries with a null object.
                            StickySymbol newStickyWild = new StickySymbol(null, pixieSymbolType, j);
                            SlotsGame.instance.Reels[i].m_listStickySymbol.Add(newStickyWild);
                        }
                    }
                }
                if (!bSimulationFlag)
                {
                    List<GameObject> listObj = SlotsGame.instance.Reels[i].m_listOutSideSymbols;
                    int nOutSideCount = listObj.Count;
                    bool bFindNewWild = false;
                    // Matches are collected here and removed only after the scan, because removing
                    // from m_listOutSideSymbols during the loop would shift the indices still
                    // being read.
                    List<GameObject> listUnspawn = new List<GameObject>();
                    for (int j = 0; j < nOutSideCount; j++)
                    {
                        PixieWildSymbolInfo pixWildInfo = listObj[j].GetComponent<PixieWildSymbolInfo>();
                        if (pixWildInfo != null)
                        {
                            SymbolType symbolOutType = pixWildInfo.m_symbolType;
                            int symbolId = SlotsGame.instance.GetSymbolIdxByType(symbolOutType);
                            // Outside symbols get negative positions counted back from the list
                            // end. With 3 outside symbols, j = 0, 1 and 2 give -3, -2 and -1.
                            // preUnStickySymbols adds the list count back to find the slot again.
                            int index = j - nOutSideCount;
                            int nSymbolType = (int)(symbolOutType);
                            int nCurSymbolType = (int)(FreeSpinWildSel.m_sCurSelWildSymType);
                            if ((nSymbolType > (nCurSymbolType - 5)) && (nSymbolType < (nCurSymbolType + 5)))
                            {
                                SymbolType pixieSymbolType = (SymbolType)(nSymbolType + 10000);
                                Symbol pixieSymbol = SlotsGame.instance.GetSymbolByType(pixieSymbolType);
                                GameObject goPixie = SymbolObjectPool.Spawn(pixieSymbol.prfab);
                                goPixie.transform.SetParent(SlotsGame.instance.m_goStickySymbolsDir.transform);
                                goPixie.transform.localScale = Vector3.one;
                                goPixie.transform.position = listObj[j].transform.position;
                                StickySymbol newStickyWild = new StickySymbol(goPixie, pixieSymbolType, index);
                                SlotsGame.instance.Reels[i].m_listStickySymbol.Add(newStickyWild);
                                bFindNewWild = true;
                                listUnspawn.Add(listObj[j]);
                            }
                        }
                    }
                    // Reels with no outside match skip the removal pass entirely.
                    if (!bFindNewWild)
                    {
                        continue;
                    }
                    nOutSideCount = listUnspawn.Count;
                    for (int j = 0; j < nOutSideCount; j++)
                    {
                        SymbolObjectPool.Unspawn(listUnspawn[j]);
                        SlotsGame.instance.Reels[i].m_listOutSideSymbols.Remove(listUnspawn[j]);
                    }
                    listUnspawn.Clear();
                }
            }
        }

        /// <summary>
        /// Turns on the wild overlay for one visible symbol and for every outside symbol on that
        /// reel that has PixieWildSymbolInfo. The outside ones are also moved to the end of their
        /// sibling order.
        /// </summary>
        static public void showPixieWildInfo(int nReelIndex, int nSymbolIndex)
        {
            PixieWildSymbolInfo pixWildInfo = SlotsGame.instance.Reels[nReelIndex].Symbols[nSymbolIndex].GetComponent<PixieWildSymbolInfo>();
            if (pixWildInfo != null)
            {
                pixWildInfo.setPixieWild(true);
            }
            List<GameObject> listObj = SlotsGame.instance.Reels[nReelIndex].m_listOutSideSymbols;
            int nCount = listObj.Count;
            for (int i = 0; i < nCount; i++)
            {
                pixWildInfo = listObj[i].GetComponent<PixieWildSymbolInfo>();
                if (pixWildInfo != null)
                {
                    pixWildInfo.setPixieWild(true);
                    listObj[i].transform.SetAsLastSibling();
                }
            }
        }

		
		/// <summary>
		/// Wild and scatter symbols go to the end of the sibling order and all others to the front.
		/// The loop then moves every visible scatter last, so scatters end up after a newly placed
		/// wild.
		/// </summary>
		static public void initPixieScatterParam(Symbol newSymbol, GameObject go, int nReelID)
        {
            SlotsGame slotsGame = SlotsGame.instance;
            SlotsReel reel = slotsGame.Reels[nReelID];
            bool bWildFlag = (newSymbol.type == SymbolType.Big4A_1) || (newSymbol.type == SymbolType.Big4B_1) || (newSymbol.type == SymbolType.Big4C_1)
                || (newSymbol.type == SymbolType.Big4D_1) || (newSymbol.type == SymbolType.Scatter);
            if (bWildFlag)
            {
                go.transform.SetAsLastSibling();
            }
            else
            {
                go.transform.SetAsFirstSibling();
            }
            for (int i = 0; i < reel.m_nReelRow; i++)
            {
                int symbolId = reel.m_curSymbolIds[i];
                SymbolType symbolType = slotsGame.GetSymbol(symbolId).type;
                if (symbolType == SymbolType.Scatter)
                {
                    reel.Symbols[i].transform.SetAsLastSibling();
                }
            }
        }

        /// <summary>
        /// Does nothing in release builds or when the total bet is under 10.
        /// </summary>
        static public void ModifyTestDeck(ref List<int> deck)
        {
            if (OldLevelCommonFunc.RELEASE_VERSION)
            {
                return;
            }
            if (SceneSlotGame.instance.m_nTotalBet < 10)
            {
                return;
            }
            int nTestType = UnityEngine.Random.Range(0, 100);
            SlotsGame slotsGame = SlotsGame.instance;
            int symbolId = slotsGame.GetSymbolIdxByType(SymbolType.Big4A_1);
            // With the reel-major layout used above, index 2 is reel 0, row 2 when there are at
            // least three rows. It then holds Big4A_1, which the sticky check matches when that
            // type is selected.
            deck[2] = symbolId;
        }

        /// <summary>
        /// Puts copies of the live sticky objects back into the reels. Entries with a null object,
        /// such as those recorded during simulation, are skipped, and so are objects whose name
        /// lacks "_1". Copies are made with Instantiate, and the symbol they replace is returned to
        /// the pool.
        /// </summary>
        static public void preUnStickySymbols()
        {
            SlotsGame slotsGame = SlotsGame.instance;
            for (int i = 0; i < slotsGame.Reels.Count; i++)
            {
                int nStickyCount = slotsGame.Reels[i].m_listStickySymbol.Count;
                if (nStickyCount == 0)
                {
                    continue;
                }
                for (int j = 0; j < nStickyCount; j++)
                {
                    StickySymbol stickySymbol = slotsGame.Reels[i].m_listStickySymbol[j];
                    GameObject goSymbol = stickySymbol.m_goSymbol;
                    if (goSymbol != null)
                    {
                        string strName = goSymbol.name;
                        if (strName.Contains("_1"))
                        {
                            GameObject go = GameObject.Instantiate(goSymbol);
                            go.transform.SetParent(slotsGame.Reels[i].tr);
                            go.transform.localScale = Vector3.one;
                            int nReelPos = stickySymbol.m_nReelPos;
                            if (nReelPos < 0)
                            {
                                Vector3 pos = slotsGame.Reels[i].SymbolPos[0];
                                // A negative position is placed relative to row 0, shifted by that
                                // many symbol heights.
                                Vector3 posNew = new Vector3(pos.x, pos.y + nReelPos * slotsGame.m_fSymbolHeight, pos.z);
                                go.transform.localPosition = posNew;
                                int nCount = slotsGame.Reels[i].m_listOutSideSymbols.Count;
                                // Converts the negative position back into a list index. With 3
                                // outside symbols, -3 gives 0. If the list has shrunk since the
                                // symbol was recorded, the index goes negative; it is then only
                                // logged and nothing is replaced.
                                int nIndex = nCount + nReelPos;
                                if (nIndex < 0)
                                {
                                    Debug.Log("---error!!!!-----preUnStickySymbols-----nIndex: " + nIndex.ToString());
                                }
                                else
                                {
                                    SymbolObjectPool.Unspawn(slotsGame.Reels[i].m_listOutSideSymbols[nIndex]);
                                    slotsGame.Reels[i].m_listOutSideSymbols[nIndex] = go;
                                }
                            }
                            else
                            {
                                go.transform.localPosition = slotsGame.Reels[i].SymbolPos[nReelPos];
                                SymbolObjectPool.Unspawn(slotsGame.Reels[i].Symbols[nReelPos]);
                                slotsGame.Reels[i].Symbols[nReelPos] = go;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks the reel as having started its deck and returns true every time.
        /// </summary>
        public static bool isReelCanStartDeck(int nReelID)
        {
            SlotsGame slotsGame = SlotsGame.instance;
            SlotsReel reel = slotsGame.Reels[nReelID];
            reel.m_bHasStartDectFlag = true;
            return true;
        }
	}
}
