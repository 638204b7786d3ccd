/*
 * Handles the Farm level's sticky wilds on a deck of symbol indexes stored reel by reel, where
 * reel i, row j sits at RowCount × i + j. CheckStickyWildFarm moves each wild into a sticky list
 * on its reel and puts a plain symbol in its place, spawning an animated copy on real spins.
 * CheckStickyReelNoWild thins out new wilds on the first two reels and removes them from reels
 * that already hold sticky symbols. stopAllStickyWildSpineEffect stops and forgets the animations
 * recorded by CheckStickyWildFarm.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DalnoTo
{
    public class FarmFunc
    {
        /// <summary>
        /// Animations of spawned sticky wilds, keyed by deck offset; a later wild at the same
        /// offset replaces the earlier entry.
        /// </summary>
        private static Dictionary<int, SpineEffect> m_mapStickyWildSpineEffects = new Dictionary<int, SpineEffect>();


        public FarmFunc()
        {
        }

        public static void stopAllStickyWildSpineEffect()
        {
            foreach (SpineEffect spineEffect in m_mapStickyWildSpineEffects.Values)
            {
                spineEffect.StopActiveAnimation();
            }

            // Cleared after stopping, so the next round starts with no entries.
            m_mapStickyWildSpineEffects.Clear();
        }

        public static void CheckStickyWildFarm(ref List<int> deck, bool bSimulationFlag)
        {
            for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
            {
                for (int j = 0; j < SlotsGame.instance.RowCount; j++)
                {
                    // Example: with 3 rows, reel 2 row 1 is offset 7.
                    int nOffsetIdx = SlotsGame.instance.RowCount * i + j;
                    int nCheckIdx = deck[nOffsetIdx];
                    SymbolType symbolType = SlotsGame.instance.GetSymbol(nCheckIdx).type;
                    // All three wild types count, and each one becomes sticky.
                    bool bStickyFlag = symbolType == SymbolType.Wild
                        || symbolType == SymbolType.Wild2X
                        || symbolType == SymbolType.Wild3X;
                    if (bStickyFlag)
                    {
                        if (!bSimulationFlag)
                        {
                            Symbol symbol = SlotsGame.instance.GetSymbolByType(symbolType);
                            // The copy is placed at the world position of the reel cell, under the
                            // sticky symbols node rather than the reel.
                            GameObject newWildObject = SymbolObjectPool.Spawn(symbol.prfab);
                            newWildObject.transform.SetParent(SlotsGame.instance.m_goStickySymbolsDir.transform);
                            newWildObject.transform.localScale = Vector3.one;
                            newWildObject.transform.position = SlotsGame.instance.Reels[i].Symbols[j].transform.position;
                            StickySymbol stickySymbol = new StickySymbol(newWildObject, symbolType, j);
                            SlotsGame.instance.Reels[i].m_listStickySymbol.Add(stickySymbol);
                            SpineEffect spineEffect = newWildObject.GetComponent<SpineEffect>();
                            if (spineEffect != null)
                            {
                                spineEffect.PlayActiveAnimation(true);

                                m_mapStickyWildSpineEffects[nOffsetIdx] = spineEffect;

                                if (symbolType == SymbolType.Wild3X)
                                {
                                    Debug.Log("---SymbolType.Wild3X----spineEffect.PlayActiveAnimation---");
                                }
                            }

                            // The reel cell gets a random symbol index from 0 to 3. The old object
                            // goes back to the pool, and the deck entry is updated to match.
                            int nNewWildIndex = UnityEngine.Random.Range(0, 4);
                            Symbol responsedSymbol = SlotsGame.instance.GetSymbol(nNewWildIndex);
                            GameObject goNew = SymbolObjectPool.Spawn(responsedSymbol.prfab);
                            goNew.transform.SetParent(SlotsGame.instance.Reels[i].tr);
                            goNew.transform.localScale = Vector3.one;
                            goNew.transform.localPosition = SlotsGame.instance.Reels[i].SymbolPos[j];
                            SymbolObjectPool.Unspawn(SlotsGame.instance.Reels[i].Symbols[j]);
                            SlotsGame.instance.Reels[i].Symbols[j] = goNew;
                            deck[nOffsetIdx] = nNewWildIndex;
                        }
                        else
                        {
                            // Simulated spins record the sticky wild without an object and set the
                            // cell to index 0.
                            StickySymbol stickySymbol = new StickySymbol(null, symbolType, j);
                            SlotsGame.instance.Reels[i].m_listStickySymbol.Add(stickySymbol);
                            deck[nOffsetIdx] = 0;
                        }
                    }
                }
            }
        }

        public static void CheckStickyReelNoWild(ref List<int> result)
        {
            // Reel i keeps a wild only when a roll from 0 to 99 exceeds 90 − 30 × i. So reel 0
            // keeps a wild 9% of the time and reel 1 keeps one 39% of the time. This pass assumes
            // there are at least two reels.
            int nTotalProb = 90;
            int nProbOffset = 30;
            int nStickyReelCount = 2;
            for (int i = 0; i < nStickyReelCount; i++)
            {
                for (int j = 0; j < SlotsGame.instance.RowCount; j++)
                {
                    bool bWildFlag = false;
                    int nReelOffset = SlotsGame.instance.RowCount * i + j;
                    int nResultIdx = result[nReelOffset];
                    SymbolType symbolType = SlotsGame.instance.GetSymbol(nResultIdx).type;
                    if (symbolType == SymbolType.Wild
                        || symbolType == SymbolType.Wild2X
                        || symbolType == SymbolType.Wild3X)
                    {
                        bWildFlag = true;
                    }
                    if (!bWildFlag)
                    {
                        continue;
                    }

                    int typeSymVal;
                    int typeIndex;
                    int nProb = UnityEngine.Random.Range(0, 100);
                    if (nProb > nTotalProb - nProbOffset * i)
                    {
                        continue;     // 该句执行粘性wild随机出现标准wild物块
                    }
                    // Redraws from the reel's weighted table until a normal symbol comes up; the
                    // table must contain one or this loop never ends.
                    do
                    {
                        typeSymVal = UnityEngine.Random.Range(0, (int)SlotsGame.instance.choice[i].ValueTotal);
                        typeIndex = SlotsGame.instance.choice[i].Choice(typeSymVal);
                        symbolType = SlotsGame.instance.GetSymbol(typeIndex).type;
                    }
                    while (symbolType != SymbolType.Normal);
                    result[nReelOffset] = typeIndex;
                }
            }

            // Reels that already hold sticky symbols lose every new wild, with no roll.
            for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
            {
                int nFarmCount = SlotsGame.instance.Reels[i].m_listStickySymbol.Count;
                if (nFarmCount == 0)
                {
                    continue;
                }

                for (int j = 0; j < SlotsGame.instance.RowCount; j++)
                {
                    bool bWildFlag = false;
                    int nResultOffset = SlotsGame.instance.RowCount * i + j;
                    int nResultIdx = result[nResultOffset];
                    SymbolType symbolType = SlotsGame.instance.GetSymbol(nResultIdx).type;
                    if (symbolType == SymbolType.Wild
                        || symbolType == SymbolType.Wild2X
                        || symbolType == SymbolType.Wild3X)
                    {
                        bWildFlag = true;
                    }
                    if (!bWildFlag)
                    {
                        continue;
                    }

                    int typeSymVal;
                    int typeIndex;
                    do
                    {
                        // Uses the same redraw as above, so that reel's table also needs a normal
                        // symbol.
                        typeSymVal = UnityEngine.Random.Range(0, (int)SlotsGame.instance.choice[i].ValueTotal);
                        typeIndex = SlotsGame.instance.choice[i].Choice(typeSymVal);
                        symbolType = SlotsGame.instance.GetSymbol(typeIndex).type;
                    }
                    while (symbolType != SymbolType.Normal);
                    result[nResultOffset] = typeIndex;
                }

            }
        }


    }
}
