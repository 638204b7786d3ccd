/*
 * Holds the spin logic for the 3x3 Irish level. GetDeck draws a reel-major deck and then enforces
 * the big-symbol rule: a Big symbol is followed on its reel by a NullSymbol filler. CheckSpinWin
 * then scores every payline, counting wilds, mixed AnyBar/Any7 matches and four-leaf symbols
 * anywhere on a line. It adds the gem-count jackpot from checkJackpotBonus and writes everything
 * into the shared GameResult. isReelCanStartDeck and AllGemBlinkHighLight work on the live reels
 * and on SlotsGame.Deck rather than on a passed-in list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DalnoTo
{
    public class IrishFunc
    {
        /// <summary>
        /// Payout multipliers for a mixed AnyBar match, indexed by HitCount - 1; only the three-hit
        /// entry is non-zero, paying 2 times the line bet.
        /// </summary>
        static public int[] m_AnyBarRewards = new int[] { 0, 0, 2, 0, 0, 0, 0, 0, 0, 0 };
        // 777倍率
        static public int[] m_Any7Rewards = new int[] { 0, 0, 5, 0, 0, 0, 0, 0, 0, 0 };
        /// <summary>
        /// Cells are filled in reel-major order, index = RowCount * reel + row; with 3 rows, reel 1
        /// row 2 is index 5.
        /// </summary>
        static public List<int> GetDeck(bool bFreeSpinFlag)
        {
            List<int> result = new List<int>();
            SlotsGame slotGame = SlotsGame.instance;

            for (int i = 0; i < slotGame.Reels.Count; i++)
            {
                for (int j = 0; j < slotGame.RowCount; j++)
                {
                    int choice = UnityEngine.Random.Range(0, slotGame.choice[i].ValueTotal);
                    int symbol = slotGame.choice[i].Choice(choice);
                    result.Add(symbol);
                }
            }

            // Must run after the whole deck is drawn, because it compares each cell with the one
            // above it on the same reel.
            checkSymbolSizeRule(ref result);

            return result;
        }

        private static void ModifyTestDeck(ref List<int> deck)
        {
            if (OldLevelCommonFunc.RELEASE_VERSION)
            {
                return;
            }

            int rand = UnityEngine.Random.Range(0, 100);

            SlotsGame slotGame = SlotsGame.instance;

            bool inFreeSpin = slotGame.gameResult.InFreeSpin();
            if (!inFreeSpin && rand < 180)
            {
                deck[0] = 3;
                deck[1] = 6;
                deck[2] = 3;

                deck[3] = 3;
                deck[4] = 6;
                deck[5] = 3;

                deck[6] = 3;
                deck[7] = 4;
                deck[8] = 3;
            }
        }

        /// <summary>
        /// Starts each reel at row 1 so every checked cell has a predecessor at index - 1 on the
        /// same reel. Row 0 is never altered. The corrected value is written back before the next
        /// row is checked, so each check sees the already-fixed cell above it.
        /// </summary>
        private static void checkSymbolSizeRule(ref List<int> result)
        {
            SlotsGame slotGame = SlotsGame.instance;
            for (int i = 0; i < slotGame.Reels.Count; i++)
            {
                for (int j = 1; j < slotGame.RowCount; j++)
                {
                    int nSymbolIndex = slotGame.RowCount * i + j;
                    int nSymbolID = result[nSymbolIndex];
                    int nPreID = result[nSymbolIndex - 1];
                    int nFixedSymbolID = checkSymbolSizeRule(i, nSymbolID, nPreID);
                    result[nSymbolIndex] = nFixedSymbolID;
                }
            }
        }

        /// <summary>
        /// Returns a symbol id that fits below nPreId on reel nReelIndex. After a NullSymbol,
        /// anything but NullSymbol is allowed, including Big. After a Big symbol, the cell is
        /// forced to NullSymbol. Otherwise a Big symbol is redrawn until the result is neither Big
        /// nor NullSymbol. Trace on 3 rows: Big, Small, Small becomes Big, Null, Small. Both redraw
        /// loops repeat until the reel's table yields an acceptable symbol, so the table must be
        /// able to produce one.
        /// </summary>
        static public int checkSymbolSizeRule(int nReelIndex, int SymbolIdx, int nPreId)
        {
            SlotsGame slotGame = SlotsGame.instance;
            SlotsReel slotReel = slotGame.Reels[nReelIndex];

            SymbolType preEnumSymbolType = slotGame.GetSymbol(nPreId).type;
            if (preEnumSymbolType == SymbolType.NullSymbol)
            {
                SymbolType symboltype = slotGame.GetSymbol(SymbolIdx).type;
                while (symboltype == SymbolType.NullSymbol)
                {
                    int choice = UnityEngine.Random.Range(0, slotGame.choice[nReelIndex].ValueTotal);
                    SymbolIdx = slotGame.choice[nReelIndex].Choice(choice);
                    symboltype = slotGame.GetSymbol(SymbolIdx).type;
                }
                return SymbolIdx;
            }

            SymbolSizeType preSymbolSizeType = slotGame.GetSymbol(nPreId).m_enumSizeType;
            if (preSymbolSizeType == SymbolSizeType.Big)
            {
                SymbolIdx = slotGame.GetSymbolIdxByType(SymbolType.NullSymbol);
                return SymbolIdx;
            }

            SymbolSizeType curSymbolSizeType = slotGame.GetSymbol(SymbolIdx).m_enumSizeType;
            if (curSymbolSizeType == SymbolSizeType.Big)
            {
                SymbolType tempSymboltype = slotGame.GetSymbol(SymbolIdx).type;
                while (curSymbolSizeType == SymbolSizeType.Big || tempSymboltype == SymbolType.NullSymbol)
                {
                    int choice = UnityEngine.Random.Range(0, slotGame.choice[nReelIndex].ValueTotal);
                    SymbolIdx = slotGame.choice[nReelIndex].Choice(choice);
                    curSymbolSizeType = slotGame.GetSymbol(SymbolIdx).m_enumSizeType;
                    tempSymboltype = slotGame.GetSymbol(SymbolIdx).type;
                }
            }

            return SymbolIdx;
        }

        /// <summary>
        /// Returns the GEM symbol id when the previous cell is a GEM, so a gem carries down onto
        /// the next cell. If either cell is NullSymbol, or the previous cell is not a GEM, the
        /// current id is returned unchanged.
        /// </summary>
        static public int checkSymbolGemRule(int nSymbolID, int nPreID)
        {
            SlotsGame slotGame = SlotsGame.instance;
            int nGemId = slotGame.GetSymbolIdByTypeAndKindTag(SymbolType.Normal, "GEM");

            if (slotGame.GetSymbol(nPreID).type == SymbolType.NullSymbol)
            {
                return nSymbolID;
            }
            
            if (slotGame.GetSymbol(nSymbolID).type == SymbolType.NullSymbol)
            {
                return nSymbolID;
            }
            
            string strPreKindTag = slotGame.GetSymbol(nPreID).m_strKindTag;
            string strKindTag = slotGame.GetSymbol(nSymbolID).m_strKindTag;
            if (strPreKindTag == "GEM")
            {
                return nGemId;
            }
            
            int nRandomValue = UnityEngine.Random.Range(0, 2);
            return nSymbolID;
        }

        // 奖池游戏，检查是否捡中  宝石ID
        static public enumJackpotTYPE checkJackpotBonus(ref List<int> iDeck)
        {
            // Only the Irish level has gem jackpots; any other level gets NULL without scanning.
            if(SlotsGame.instance.m_enumLevelType != enumLEVELTYPE.enumLevelType_3X3_Irish)
            {
                return enumJackpotTYPE.enumJackpotType_NULL;
            }

            // 获得这个卡牌的个数，
            int nCount = 0;
            // Counts GEM-tagged cells anywhere in the grid, not along lines. On a 3x3 grid the
            // count is 0 to 9.
            for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
            {
                for (int j = 0; j < SlotsGame.instance.RowCount; j++)
                {
                    int nSymbolIndex = SlotsGame.instance.RowCount * i + j;
                    int nSymbolID = iDeck[nSymbolIndex];

                    string strKindTag = SlotsGame.instance.GetSymbol(nSymbolID).m_strKindTag;
                    if (strKindTag == "GEM")
                    {
                        nCount = nCount + 1;
                    }
                }
            }

            // Four to nine gems select the matching tier, e.g. 6 gems return IrishGem6. Fewer than
            // 4 fall through to NULL.
            if(nCount == 4)
            {
                return enumJackpotTYPE.enumJackpotType_IrishGem4;
            }

            if (nCount == 5)
            {
                return enumJackpotTYPE.enumJackpotType_IrishGem5;
            }

            if (nCount == 6)
            {
                return enumJackpotTYPE.enumJackpotType_IrishGem6;
            }

            if (nCount == 7)
            {
                return enumJackpotTYPE.enumJackpotType_IrishGem7;
            }

            if (nCount == 8)
            {
                return enumJackpotTYPE.enumJackpotType_IrishGem8;
            }
                
            if(nCount == 9)
            {
                return enumJackpotTYPE.enumJackpotType_IrishGem9;
            }

            return enumJackpotTYPE.enumJackpotType_NULL;
        }

        /// <summary>
        /// Scores every payline of iDeck into result and returns that same object. SpinWin holds
        /// line wins. GameWin receives the gem jackpot, then m_fNonLineBonusWin, then SpinWin. When
        /// the test lists are filled, per-symbol, per-line and per-jackpot hit counts and gold are
        /// also recorded.
        /// </summary>
        static public GameResult CheckSpinWin(List<int> iDeck, ref GameResult result, bool bSimulationFlag)
        {
            result.ResetSpin();
            SlotsGame slotGame = SlotsGame.instance;
            // Reused for every line; each entry holds the symbol id this line crosses on reel j.
            int[] reelSymbols = new int[slotGame.Reels.Count];
            //结算各种奖励
            for (int i = 0; i < slotGame.Lines.Count; i++)
            {
                Line curLines = slotGame.GetLine(i);
                //构造要判断的元素
                for (int j = 0; j < slotGame.Reels.Count; j++)
                {
                    // curLines.Slots[j] is the row the line passes on reel j, turned into a deck
                    // index with the reel-major layout.
                    reelSymbols[j] = iDeck[slotGame.RowCount * j + curLines.Slots[j]];
                }

                int HitCount = 0;
                int LastHitIndex = 0;
                bool bFirst = false;
                // Holds a symbol id, not a reel number; it stays -1 while every counted symbol so
                // far is a wild.
                int firstReelIndex = -1;
                bool bTwoItemsValid = false;
                for (int j = 0; j < slotGame.Reels.Count; j++)
                {
                    bool bNormal = slotGame.GetSymbol(reelSymbols[j]).IsNormalSymbol();

                    if (!bFirst)
                    {
                        // Leading wilds add to HitCount without fixing the line's symbol, so wild,
                        // wild, cherry is scored as three cherries.
                        if (slotGame.GetSymbol(reelSymbols[j]).IsWild())
                        {
                            // NoThing，直接 ++ 判定下一个
                        }
                        else
                        {
                            // A non-normal symbol after leading wilds ends the run, so wilds never
                            // extend a non-normal symbol; the wilds alone are then scored with the
                            // wild table.
                            if ((!bNormal) && (HitCount > 0))
                            {
                                break;
                            }

                            firstReelIndex = reelSymbols[j];
                            bFirst = true;
                        }

                        HitCount++;
                        LastHitIndex = j;
                    }
                    else
                    {
                        Symbol firstSymbol = slotGame.GetSymbol(firstReelIndex);
                        bNormal = firstSymbol.IsNormalSymbol();

                        bool IsSame = false;
                        IsSame = slotGame.isSamekindSymbol(firstReelIndex, reelSymbols[j]);
                        // A later symbol counts if isSamekindSymbol matches it with the first
                        // symbol, or if it is a wild and the first symbol is normal.
                        if ((IsSame) || ((slotGame.GetSymbol(reelSymbols[j]).IsWild()) && bNormal))
                        {
                            HitCount++;
                            // A same-kind match between two different non-wild ids marks a mixed
                            // combination, which is later paid from the AnyBar/Any7 tables instead
                            // of the symbol's own rewards.
                            if (IsSame && (firstReelIndex != reelSymbols[j]))
                            {
                                bool isInItemWild = slotGame.GetSymbol(reelSymbols[j]).IsWild();
                                bool isFirstItemWild = slotGame.GetSymbol(firstReelIndex).IsWild();
                                //wild与别的元素配对不能计数。
                                if (!isInItemWild && !isFirstItemWild)
                                {
                                    bTwoItemsValid = true;
                                }
                            }

                            LastHitIndex = j;
                        }
                        else
                        {
                            // 不符合
                            break;
                        }
                    }
                }

                bool four_lef = false;

                // Runs of fewer than 3 are dropped, and the line is recounted as four-leaf symbols
                // anywhere on it. Leaves on reels 0 and 2 give HitCount 2, whatever sits on reel
                // 1. With no leaf the line is skipped.
                if (HitCount < 3)
                {
                    HitCount = 0;
                    for (int j = 0; j < slotGame.Reels.Count; j++)
                    {
                        SymbolType symboltype = slotGame.GetSymbol(reelSymbols[j]).type;
                        //缺省四叶草
                        if (symboltype == (SymbolType)SymbolType.Irish4Leaf)
                        {
                            HitCount++;
                            four_lef = true;
                            firstReelIndex = slotGame.GetSymbolIdxByType(symboltype);
                        }
                    }

                    if (!four_lef)
                    {
                        HitCount = 0;
                    }
                }

                if (HitCount < 1)
                    continue;

                bool bMode = false;
                bool bSpecialAnyBarSeven = false;
                bool bWild = false;
                int curLineSymbolId = -1;
                Symbol findSymbol = null;
                float fProfit = 0f;

                // Still -1 means every counted symbol was a wild, e.g. three wilds pay the Wild
                // symbol's m_fRewards[2].
                if (firstReelIndex == -1)
                {
                    SymbolType wildType = SymbolType.Wild;
                    findSymbol = slotGame.GetSymbolByType(wildType);
                    fProfit = findSymbol.m_fRewards[HitCount - 1];
                    bWild = true;

                    firstReelIndex = slotGame.GetSymbolIdxByType(wildType);
                }
                else
                {
                    findSymbol = slotGame.GetSymbol(firstReelIndex);
                    // A mixed match of 3 or more is paid from the static tables. curLineSymbolId
                    // is set to one of two ids just past the real symbol list, so the test
                    // statistics keep AnyBar and Any7 separate from single symbols. If the kind
                    // tag is neither, fProfit stays 0 and the line pays nothing.
                    if (bTwoItemsValid && HitCount >= 3)
                    {
                        bSpecialAnyBarSeven = true;
                        string strKindTag = findSymbol.m_strKindTag;
                        if ("AnyBar" == strKindTag)
                        {
                            fProfit = m_AnyBarRewards[HitCount - 1];
                            curLineSymbolId = slotGame.Symbols.Count;
                        }
                        else if ("Any7" == strKindTag)
                        {
                            fProfit = m_Any7Rewards[HitCount - 1];
                            curLineSymbolId = slotGame.Symbols.Count + 1;
                        }
                    }
                    else if ((int)findSymbol.type == (int)SymbolType.Normal)
                    {
                        fProfit = findSymbol.m_fRewards[HitCount - 1];
                        bMode = true;
                    }
                    else if (findSymbol.type == SymbolType.Irish4Leaf)
                    {
                        //四叶草元素
                        fProfit = findSymbol.m_fRewards[HitCount - 1];
                    }
                    else
                    {
                        // Non normal
                    }
                }

                // The profit is truncated to int for this test, so a multiplier below 1 (e.g. 0.5)
                // is treated as no win.
                if ((int)fProfit != 0)
                {
                    // With a total bet of 90 over 9 lines the line bet is 10, so a three-hit Any7
                    // mix pays 5 * 10 = 50.
                    float fBetPerLine = (float)(SceneSlotGame.instance.m_nTotalBet) / (float)slotGame.Lines.Count;

                    float Gold = fProfit * fBetPerLine;

                    result.Wins.Add(new WinItem(i, firstReelIndex, HitCount, Gold, bSpecialAnyBarSeven, LastHitIndex));
                    result.SpinWin += Gold;

                    // Statistics are collected only when the test lists are filled. Symbol ids are
                    // used directly as indices, so those lists must cover every symbol plus the
                    // extra mixed-match slots.
                    if (result.TestSymbols.Count != 0 && result.TestLines.Count != 0)
                    {
                        if ((curLineSymbolId == slotGame.Symbols.Count) ||
                            (curLineSymbolId == slotGame.Symbols.Count + 1) ||
                            (curLineSymbolId == slotGame.Symbols.Count + 2))
                        {
                            result.TestSymbols[curLineSymbolId].Hit++;
                            result.TestSymbols[curLineSymbolId].WinGold += Gold;
                        }
                        else
                        {
                            result.TestSymbols[firstReelIndex].Hit++;
                            result.TestSymbols[firstReelIndex].WinGold += Gold;
                        }

                        result.TestLines[i].Hit++;
                        result.TestLines[i].WinGold += Gold;
                    }
                }
            }

            // The gem count is checked on the whole deck after all lines, so a jackpot can come on
            // a spin with no line win.
            enumJackpotTYPE eJackpot = checkJackpotBonus(ref iDeck);
            result.m_enumJackpotType = eJackpot;

            //额外的宝石奖池档位
            float bonusWin = (float)LevelCommonFunctions.getJackPotBonus(result, bSimulationFlag);
            result.m_fJackPotBonusWin += bonusWin;
            result.GameWin += bonusWin;

            int jackpotIndex = (int)result.m_enumJackpotType;
            // A tier's statistics are recorded only for a non-negative enum value and when the
            // test jackpot list is non-empty; the enum value is the list index.
            if (jackpotIndex >= 0)
            {
                if(result.m_TestJackPotBonusItems.Count != 0)
                {
                    result.m_TestJackPotBonusItems[jackpotIndex].Hit++;
                    result.m_TestJackPotBonusItems[jackpotIndex].WinGold += bonusWin;
                }
            }

            result.GameWin += result.m_fNonLineBonusWin;

            result.GameWin += result.SpinWin;

            return result;
        }

        /// <summary>
        /// Decides from the reel's live symbols whether it may set m_bHasStartDectFlag. The last
        /// symbol in m_curSymbolIds, at m_nReelRow + m_nAddSymbolNums - 1, is compared with the
        /// deck's row-0 symbol for this reel. Either being NullSymbol allows it. A Small current
        /// symbol allows it unless the next one is Big. A Big current symbol followed by a non-null
        /// symbol never allows it, e.g. Big then Small returns false.
        /// </summary>
        public static bool isReelCanStartDeck(int nReelID)
        {
            SlotsGame slotGame = SlotsGame.instance;

            SlotsReel reel = slotGame.Reels[nReelID];
            int iTempReelIndex = reel.m_nReelRow + reel.m_nAddSymbolNums - 1;
            int iTempSymbolIndex = reel.m_curSymbolIds[iTempReelIndex];

            SymbolType curEnumSymbolType = slotGame.GetSymbol(iTempSymbolIndex).type;
            SymbolSizeType curSymbolSizeType = slotGame.GetSymbol(iTempSymbolIndex).m_enumSizeType;

            int nLocalNextDeckIndex = slotGame.RowCount * (int)nReelID;
            int localNextIndex = slotGame.Deck[nLocalNextDeckIndex];
            SymbolType enumSymbolType = slotGame.GetSymbol(localNextIndex).type;
            SymbolSizeType symbolSizeType = slotGame.GetSymbol(localNextIndex).m_enumSizeType;

            bool bAllow = false;

            if ((curEnumSymbolType == SymbolType.NullSymbol) ||
                (enumSymbolType == SymbolType.NullSymbol))
            {
                bAllow = true;
            }
            else if (curSymbolSizeType == SymbolSizeType.Small)
            {
                if (symbolSizeType != SymbolSizeType.Big)
                {
                    bAllow = true;
                }
            }
            else
            {
            }

            if (bAllow)
            {
                // The flag is only ever set here, never cleared.
                reel.m_bHasStartDectFlag = true;
                return true;
            }
            return false;
        }

        // 宝石特殊特效，闪烁一下高亮
        public static void AllGemBlinkHighLight()
        {
            SlotsGame slotGame = SlotsGame.instance;
            for (int i = 0; i < slotGame.Reels.Count; i++)
            {
                for (int j = 0; j < slotGame.RowCount; j++)
                {
                    int nSymbolIndex = slotGame.RowCount * i + j;
                    int nSymbolID = slotGame.Deck[nSymbolIndex];

                    string strKindTag = slotGame.GetSymbol(nSymbolID).m_strKindTag;
                    if (strKindTag != "GEM")
                    {
                        continue;
                    }

                    GameObject curObject = slotGame.Reels[i].Symbols[j];

                    bool isHighLightPool = SymbolObjectPool.m_mapHighLightEffect.ContainsKey(curObject);
                    if(isHighLightPool)
                    {
                        HighLightEffect tmpHighEffect = SymbolObjectPool.m_mapHighLightEffect[curObject];
                        tmpHighEffect.PlayHighLightAnimation(0);
                    }
                }
            }
        }
    }
}
