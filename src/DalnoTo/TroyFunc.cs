/*
 * Builds and scores the reel grid for a line-based slot level, and runs an offline return
 * simulation over it. GetDeck draws each cell from a per-reel weighted table into a reel-major
 * list (key = RowCount * reel + row). It then runs the list through a fixed chain of rewrites:
 * free spins lose their scatters, each reel keeps one wild, low bets get a full-reel wild feature,
 * and reel 0 loses its wilds when any scatter is present. CheckSpinWin scores every payline left
 * to right over such a deck, adds line wins and awards free spins for scatters. Simulation sets
 * the bet to 1 and cycles return-rate tables while spinning repeatedly, recording hits and no-win
 * streaks in the shared test result, then restores the bet and resets the rate type.
 */
using UnityEngine;
using System.Collections.Generic;
using Array = System.Array;
using UnityEngine.UI;
using System;
using DalnoTo;

namespace DalnoTo
{
    public class TroyFunc
    {
        /// <summary>
        /// PreCheckWin clears this before each win check.
        /// </summary>
        public static bool m_bReel0WildFlag = false;
        /// <summary>
        /// Counts base-game decks generated while the wild feature is eligible. Simulation logs
        /// this count at the end and zeroes it.
        /// </summary>
        private static int m_nSimulationWildFeatureNum = 0;
        public static void PreCheckWin()
        {
            m_bReel0WildFlag = false;
            SlotsGame game = SlotsGame.instance;
            game.CheckWinEnd();
        }
        
        /// <summary>
        /// 检查赢奖
        /// </summary>
        /// <param name="iDeck"></param>
        /// <param name="result"></param>
        public static GameResult CheckSpinWin(List<int> iDeck, ref GameResult result, bool bSimulationFlag)
        {
            // Lines are scored against the given deck, except that in free spins a sticky symbol
            // replaces the deck cell at its position. bSimulationFlag only decides whether awarded
            // free spins are also written to the level data.
            result.ResetSpin();
            SlotsGame game = SlotsGame.instance;

            bool bFreeSpinFlag = result.InFreeSpin();
            int[] nReels0Symbols = new int[game.Reels.Count];

            for (int i = 0; i < game.Lines.Count; i++)
            {
                Line line = game.GetLine(i);
                for (int j = 0; j < game.Reels.Count; j++)
                {
                    // Picks the cell this line crosses on reel j; with 4 rows, a line slot of 2 on
                    // reel 3 reads deck key 14.
                    nReels0Symbols[j] = iDeck[game.RowCount * j + line.Slots[j]];
                    if (bFreeSpinFlag)
                    {
                        int nIndex;
                        bool isStickyPos = game.Reels[j].isStickyPos(line.Slots[j], out nIndex);
                        if (isStickyPos)
                        {
                            SymbolType enumSymbol = game.Reels[j].m_listStickySymbol[nIndex].m_symbolType;
                            int nSymbolIdxByType = game.GetSymbolIdxByType(enumSymbol);
                            nReels0Symbols[j] = nSymbolIdxByType;
                        }
                    }
                }

                int nWildsInLine = 0;
                int nSymbolsInLine = 0;
                bool bNormalSymbolExist = false;
                int nSymbolIdLine = -1;

                // Walks left to right. Leading wilds are counted until the first non-wild sets the
                // line symbol, and a non-normal symbol ends the run if wilds came before it. After
                // that, a reel extends the run if it holds the same kind or, when the line symbol
                // is normal, a wild.
                for (int j = 0; j < game.Reels.Count; j++)
                {
                    bool bNormalSymbol = game.GetSymbol(nReels0Symbols[j]).IsNormalSymbol();
                    if (!bNormalSymbolExist)
                    {
                        if (!game.GetSymbol(nReels0Symbols[j]).IsWild())
                        {
                            if (!bNormalSymbol && nSymbolsInLine > 0)
                                break;
                            nSymbolIdLine = nReels0Symbols[j];
                            bNormalSymbolExist = true;
                        }

                        nSymbolsInLine++;

                        // nWildsInLine ends as the index of the last reel in the run, not as a
                        // count of wilds.
                        nWildsInLine = j;
                    }
                    else
                    {
                        Symbol symbolCurrent = game.GetSymbol(nSymbolIdLine);
                        bNormalSymbol = symbolCurrent.IsNormalSymbol();
                        bool bSameSymbol = game.isSamekindSymbol(nSymbolIdLine, nReels0Symbols[j]);
                        if (bSameSymbol || (game.GetSymbol(nReels0Symbols[j]).IsWild() && bNormalSymbol))
                        {
                            nSymbolsInLine++;
                            nWildsInLine = j;
                        }
                        else
                            break;
                    }
                }

                if (nSymbolsInLine < 1)
                    continue;

                Symbol symbol = null;
                float fline = 0;
                // A run made only of wilds pays as the Wild symbol; three wilds followed by a
                // break use the Wild reward at index 2.
                if (nSymbolIdLine == -1)
                {
                    SymbolType winType = SymbolType.Wild;
                    symbol = game.GetSymbolByType(winType);
                    fline = symbol.m_fRewards[nSymbolsInLine - 1];
                    nSymbolIdLine = game.GetSymbolIdxByType(winType);
                }
                else
                {
                    symbol = game.GetSymbol(nSymbolIdLine);
                    fline = symbol.m_fRewards[nSymbolsInLine - 1];
                }

                // A reward that truncates to 0, such as 0.5, counts as no win.
                if ((int)fline != 0)  // 有图标奖励
                {
                    // Pay scales with the bet per line; a reward of 10 with a total bet of 100 on
                    // 50 lines pays 20.
                    float fClientBetTimes = (float)SceneSlotGame.instance.m_nTotalBet / (float)game.Lines.Count;
                    float fWinGold = fline * fClientBetTimes;
                    result.Wins.Add(new WinItem(i, nSymbolIdLine, nSymbolsInLine, fWinGold, false, nWildsInLine));
                    result.SpinWin += fWinGold;
                    // Per-symbol statistics are kept only when Simulation has filled the test
                    // lists.
                    if (result.TestSymbols.Count != 0 && result.TestLines.Count != 0)
                    {
                        result.TestSymbols[nSymbolIdLine].Hit++;
                        result.TestSymbols[nSymbolIdLine].WinGold += fWinGold;
                    }
                }
            }

            // The multiplier applies once to the whole spin, after all lines are summed.
            result.SpinWin *= result.m_fWinMultiple; // 该轮奖加上倍数
            result.GameWin += result.SpinWin; // 总体赢取钻石数量

            if (result.InFreeSpin())
            {
                result.FreeSpinTotalWins += result.SpinWin;
                result.FreeSpinAccumWins += result.SpinWin;
            }

            // Free spins need 3 or more scatters anywhere in the deck; with fewer, the result
            // returns here.
            int nResultScatterCount = game.GetResultSymbolCount(iDeck,SymbolType.Scatter);
            bool bScatterWin = false;
            if (nResultScatterCount >= 3) bScatterWin = true;
            if (!bScatterWin) return result;
            int nAddFreeSpinCount = 0;
            nAddFreeSpinCount = LevelCommonFunctions.getNewFreeSpinCount(nResultScatterCount, result);
            // Level data is updated only outside simulation, while the result counters below are
            // updated either way.
            if (!bSimulationFlag)
            {
                OldLevelCommonFunc.addNewFreeSpinCount(nAddFreeSpinCount);
                OldLevelCommonFunc.addTotalFreeSpinCount(nAddFreeSpinCount);
                OldLevelCommonFunc.LevelDataHandlerEndSpin();
            }
            result.NewFreeSpinCount += nAddFreeSpinCount;

            result.FreeSpinAccumCount += result.NewFreeSpinCount;
            result.FreeSpinTotalCount += result.NewFreeSpinCount;
            return result;
        }
        /// <summary>
        /// 根据服务器的符号表来检查是否存在nvshenwild, 这个地方只检查happy，不检查免费游戏
        /// </summary>
        /// <param name="deck"></param>
        private static void CheckHasScatterDeckNoNvshenWild(ref List<int> deck)
        {
            // Counts the reels that hold at least one scatter, counting each reel once. If there
            // is any, every Wild-type cell on reel 0 is redrawn from reel 0's table until a
            // Normal-type symbol comes up.
            int nReel0ScatterCount = 0; // 统计有几列含Scatter符号
            SlotsGame game = SlotsGame.instance;
            for (int i = 0; i < game.Reels.Count; i++)
            {
                for (int j = 0; j < game.RowCount; j++)
                {
                    int nKey = game.RowCount * i + j;  // 换算查询表deck[nKey]
                    int nSymbolID = deck[nKey];  // 解析获取对应的值
                    SymbolType type = game.GetSymbol(nSymbolID).type;
                    if (type != SymbolType.Scatter)
                        continue;
                    nReel0ScatterCount++;
                    break;
                }
            }
            // 不存在Scatter符号，直接返回
            if (nReel0ScatterCount < 1)
                return;
            for (int j = 0; j < game.RowCount; j++)  // 循环第一列
            {
                int nKey = game.RowCount * 0 + j;  // 换算查询表deck[nKey]
                int nSymbolID = deck[nKey];  // 解析获取对应的值
                SymbolType type = game.GetSymbol(nSymbolID).type;
                if (type != SymbolType.Wild)  // 如果发现
                    continue;
                // type is still Wild here, so the loop redraws at least once.
                while (type != SymbolType.Normal)
                {
                    int nRand = UnityEngine.Random.Range(0, game.choice[0].ValueTotal);
                    nSymbolID = game.choice[0].Choice(nRand);
                    type = game.GetSymbol(nSymbolID).type;
                }
                deck[nKey] = nSymbolID;
            }
        }

        /// <summary>
        /// Redraws every scatter cell from its own reel's weighted table until a Normal-type symbol
        /// comes up, so a free-spin deck holds no scatters.
        /// </summary>
        private static void CheckFreeSpinNoScatterDeck(ref List<int> deck)
        {
            SlotsGame game = SlotsGame.instance;

            for (int i = 0; i < game.Reels.Count; i++)
            {
                for (int j = 0; j < game.RowCount; j++)  // 每列4行
                {
                    int nKey = game.RowCount * i + j;  // 换算查询表deck[nKey]
                    int nSymbolID = deck[nKey];  // 解析获取对应的值
                    SymbolType type = game.GetSymbol(nSymbolID).type;
                    if (type != SymbolType.Scatter)
                        continue;
                    while (type != SymbolType.Normal)
                    {
                        int nRand = UnityEngine.Random.Range(0, game.choice[i].ValueTotal);
                        nSymbolID = game.choice[i].Choice(nRand);
                        type = game.GetSymbol(nSymbolID).type;
                    }
                    deck[nKey] = nSymbolID;
                }
            }
        }

        /// <summary>
        /// On each reel, keeps the first cell whose kind tag contains "Wild" and redraws every
        /// later one to a Normal-type symbol from that reel's table. For example, wilds at rows 1
        /// and 3 keep row 1 and redraw row 3.
        /// </summary>
        private static void CheckTroyDeckWildSymbol(ref List<int> deck)
        {
            SlotsGame game = SlotsGame.instance;
            for (int i = 0; i < game.Reels.Count; i++)
            {
                bool bFirst = false;
                for (int j = 0; j < game.RowCount; j++)  // 每列4行
                {
                    int nKey = game.RowCount * i + j;  // 换算查询表deck[nKey]
                    int nSymbolID = deck[nKey];  // 解析获取对应的值
                    string prefix = game.GetSymbol(nSymbolID).m_strKindTag;
                    if (!prefix.Contains("Wild"))
                        continue;
                    SymbolType type = SymbolType.Wild;
                    if (bFirst)
                    {
                        while (type != SymbolType.Normal)
                        {
                            int nRand = UnityEngine.Random.Range(0, game.choice[i].ValueTotal);
                            nSymbolID = game.choice[i].Choice(nRand);
                            type = game.GetSymbol(nSymbolID).type;
                        }
                        deck[nKey] = nSymbolID; // 替换掉后面所有的wild
                    }
                    else
                        bFirst = true;
                }
            }
        }

        /// <summary>
        /// Scans reel 0 top to bottom and reports the first row whose kind tag is exactly
        /// "nvshenWild". nWildRow stays -1 when there is none.
        /// </summary>
        public static bool IsReel0HasNvshen(ref List<int> deck, out int nWildRow)
        {
            nWildRow = -1;
            SlotsGame game = SlotsGame.instance;
            for (int j = 0; j < game.RowCount; j++)  // 每列4行
            {
                int nKey = game.RowCount * 0 + j;  // 换算查询表deck[nKey]
                int nSymbolID = deck[nKey];  // 解析获取对应的值
                string prefix = game.GetSymbol(nSymbolID).m_strKindTag;
                if (prefix == "nvshenWild")
                {
                    nWildRow = j;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns a reel-major deck of Reels.Count * RowCount symbol IDs; bInitFlag does not
        /// change the result.
        /// </summary>
        public static List<int> GetDeck(bool bFreeSpinFlag, bool bInitFlag = false)
        {
            List<int> deck = new List<int>();

            SlotsGame game = SlotsGame.instance;
            for (int i = 0; i < game.Reels.Count; i++)
            {
                for (int j = 0; j < game.RowCount; j++)
                {
                    // Weighted draw: Choice maps a uniform value below the reel's total weight to
                    // a symbol ID.
                    int rand = UnityEngine.Random.Range(0, game.choice[i].ValueTotal);
                    int nSymbolID = game.choice[i].Choice(rand);
                    deck.Add(nSymbolID);
                }
            }
            if (bFreeSpinFlag)
                CheckFreeSpinNoScatterDeck(ref deck);

            // The wild feature is eligible only when the total bet is below 10. This always holds
            // during Simulation, which sets the bet to 1.
            bool bShowWildFeature = SceneSlotGame.instance.m_nTotalBet < 10;
            // Runs before the feature, so each reel is down to one wild before whole reels are
            // filled with wilds.
            CheckTroyDeckWildSymbol(ref deck); // 将所有wild特征的其余wild轴数替换掉
            if (bShowWildFeature)
            {
                bool bHasWild = false;
                // In free spins the feature always fires. In the base game it needs a nvshenWild
                // on reel 0, and the counter rises for every eligible base-game deck whether or
                // not one is found.
                if (bFreeSpinFlag)
                    bHasWild = true;
                else
                {// Happy
                    int nWildRow;
                    bHasWild = IsReel0HasNvshen(ref deck, out nWildRow);
                    ++m_nSimulationWildFeatureNum;
                }
                if (bHasWild)
                {
                    setReelWildFeatureDeck_Simulation(ref deck); // 将轴的中所有普通图标替换为wild
                }
            }
            // Runs after the feature. In the base game, any scatter then makes reel 0's wilds,
            // including those the feature just wrote, get redrawn to Normal-type symbols.
            LevelCommonFunctions.CheckDeckOneScatterInReel(ref deck);

            if (!bFreeSpinFlag)
                CheckHasScatterDeckNoNvshenWild(ref deck);

            if (bInitFlag)  // 创建符号表的时候，调用
            {
                return deck;
            }

            return deck;
        }

        /// <summary>
        /// Returns true only for reel 0 during free spins.
        /// </summary>
        public static bool isStopReel(int nReelIndex)
        {
            SlotsGame game = SlotsGame.instance;
            bool bFree = game.gameResult.InFreeSpin();

            if (bFree && nReelIndex == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Reallocates each reel's current-ID array to its visible plus extra slots and fills every
        /// slot with a random ID from 0 to 6.
        /// </summary>
        public static void SetRandomSymbolToReel()
        {
            SlotsGame game = SlotsGame.instance;
            for (int j = 0; j < game.Reels.Count; j++)
            {
                int nCount1 = game.Reels[j].m_nReelRow + game.Reels[j].m_nAddSymbolNums;
                game.Reels[j].m_curSymbolIds = new int[nCount1];
                for (int i = 0; i < nCount1; ++i) // 面板中4行内容
                {
                    int nSymbolID = 0;
                    nSymbolID = UnityEngine.Random.Range(0, 7);
                    game.Reels[j].SetSymbol(i, nSymbolID);
                }
            }
        }

        /// <summary>
        /// Reel 0 is always filled with wilds, and any other reel is filled when one of its cells
        /// has the kind tag "normalWild". Filling writes the Wild-type normalWild ID into every
        /// row; with 4 rows, reel 2 overwrites keys 8 to 11.
        /// </summary>
        private static void setReelWildFeatureDeck_Simulation(ref List<int> result)
        {
            SlotsGame game = SlotsGame.instance;
            List<int> nReelIndexs = new List<int>();
            nReelIndexs.Add(0);
            for (int i = 1; i < game.Reels.Count; i++)
            {
                for (int j = 0; j < game.RowCount; j++)  // 每列4行
                {
                    int nKey = game.RowCount * i + j;  // 换算查询表deck[nKey]
                    int nSymbolID = result[nKey];  // 解析获取对应的值
                    string prefix = game.GetSymbol(nSymbolID).m_strKindTag;
                    if (prefix == "normalWild")
                    {
                        nReelIndexs.Add(i);
                        break;
                    }
                }
            }
            // 上述已经获取到结果中所有的Wild特征轴数，替换为wild图标
            {
                int nNormlWildID = game.GetSymbolIdByTypeAndKindTag(SymbolType.Wild,"normalWild");
                int nCount = nReelIndexs.Count;
                for (int i = 0; i < nCount; ++i)
                {
                    int nReelIndex = nReelIndexs[i];
                    for (int j = 0; j < game.RowCount; j++)  // 每列4行
                    {
                        int nKey = game.RowCount * nReelIndex + j;  // 换算查询表deck[nKey]
                        result[nKey] = nNormlWildID;
                    }
                }
                nReelIndexs.Clear();
            }
        }

        /// <summary>
        /// Runs m_SimulationCount spins into game.resultTest with the bet forced to 1. It runs
        /// longer only to finish an active free-spin run, and never past twice the count. The
        /// caller's bet is restored at the end, while the return-rate type is left at Normal.
        /// </summary>
        public static void Simulation()
        {
            SlotsGame game = SlotsGame.instance;
            game.resultTest = new GameResult();
            GameResult result = game.resultTest;
            result.ResetGame(true);

            int nLastTotalBet = SceneSlotGame.instance.m_nTotalBet;
            SceneSlotGame.instance.m_nTotalBet = 1;
            enumReturnRateTYPE enumLastReturnRate = game.m_enumReturnRateType;
            // 初始化结果

            result.TestSymbols.Clear();
            int nCountTemp = game.Symbols.Count;
            // Statistic slots are indexed by symbol ID and include three spare entries past the
            // symbol list; 21 jackpot bonus slots are created as well.
            for (int i = 0; i < nCountTemp + 3; i++)
                result.TestSymbols.Add(new TestWinItem(i));

            result.TestLines.Clear();
            for (int i = 0; i < game.Lines.Count; i++)
                result.TestLines.Add(new TestWinItem(i));

            result.m_TestJackPotBonusItems.Clear();
            for (int i = 0; i < 21; i++)
                result.m_TestJackPotBonusItems.Add(new TestWinItem(i));

            enumReturnRateTYPE enumCurrentRateType = SlotsGame.instance.m_enumSimRateType;
            enumReturnRateTYPE enumLastRateType = enumCurrentRateType;
            enumReturnRateTYPE enumNewCurrentType = enumCurrentRateType;
            bool bOtherRateType = false;
            // When no simulation rate is chosen, the run steps through several rate tables in
            // phases instead of using one fixed table.
            if (enumCurrentRateType == enumReturnRateTYPE.enumReturnType_Null)
            {
                enumNewCurrentType = enumReturnRateTYPE.enumReturnType_Normal;
                bOtherRateType = true;
            }
            game.m_enumReturnRateType = enumNewCurrentType;
            ChoiceCommonFunc.CreateChoice();

            result.m_TestNonLineWinItem.Hit = 0;
            result.m_TestNonLineWinItem.WinGold = 0;
            System.Array.Clear(result.m_TestWin0Nums, 0, result.m_TestWin0Nums.Length);

            int nTotalCount = game.m_SimulationCount;
            // Phase lengths come from a seventh of the spin count. Each counter keeps its phase
            // running while it is 0 or more, so a phase lasts its value plus one spin. With 700
            // spins: 0-100 use Rate300, 101-201 Rate140, 202-302 Normal, 303-503 Rate50, 504-704
            // Rate70, then Normal.
            int nReset = nTotalCount / 7;

            int nCountScat141View = nReset;
            int nCountScat140View = nReset;
            int nCountNormalView = nReset;
            int nCountRetrig60View = nReset * 2;
            int nCountGetFreeNum300View = nReset * 2;

            int nNoWinCount = 0;
            int nTotalSpinCount = 0;
            while (true)
            {
                // The target count may be passed only while a free-spin run is still active.
                if (nTotalSpinCount >= nTotalCount && result.InFreeSpin() == false)  // 总的循环次数达到上限，并且没进免费游戏
                    break;
                if (nTotalSpinCount > nTotalCount * 2) // 最大不超过两倍的循环次数
                    break;

                if (bOtherRateType)
                {
                    enumLastRateType = enumNewCurrentType;
                    if (nCountScat141View >= 0)
                    {
                        nCountScat141View--;
                        enumNewCurrentType = enumReturnRateTYPE.enumReturnType_Rate300;
                    }
                    else if (nCountScat140View >= 0)
                    {
                        nCountScat140View--;
                        enumNewCurrentType = enumReturnRateTYPE.enumReturnType_Rate140;
                    }
                    else if (nCountNormalView >= 0)
                    {
                        nCountNormalView--;
                        enumNewCurrentType = enumReturnRateTYPE.enumReturnType_Normal;
                    }
                    else if (nCountGetFreeNum300View >= 0)
                    {
                        nCountGetFreeNum300View--;
                        enumNewCurrentType = enumReturnRateTYPE.enumReturnType_Rate50;
                    }
                    else if (nCountRetrig60View >= 0)
                    {
                        nCountRetrig60View--;
                        enumNewCurrentType = enumReturnRateTYPE.enumReturnType_Rate70;
                    }
                    else
                    {
                        enumNewCurrentType = enumReturnRateTYPE.enumReturnType_Normal;
                    }
                    // Choice tables are rebuilt only when the phase changes, not on every spin.
                    if (enumNewCurrentType != enumLastRateType)
                    {
                        game.m_enumReturnRateType = enumNewCurrentType;
                        ChoiceCommonFunc.CreateChoice();
                        enumLastRateType = enumNewCurrentType;
                    }
                }

                bool bFreeSpin = result.InFreeSpin();
                bool bReSpin = result.Spin();
                // Sticky symbols are reset whenever Spin returns true.
                if (bReSpin)
                {
                    game.resetStickySymbols();
                }

                List<int> iDeck = game.GetDeck(bFreeSpin); // 随机表的初始化

                result = game.CheckSpinWin(iDeck, result, true);
                if (result.FreeSpinTotalCount > 0)
                    result.FreeSpinCount++;

                float fWin = result.SpinWin;

                // Builds a histogram of no-win streaks. When a win ends a streak of n losses,
                // entries 0 to n-1 each gain one, so entry k counts streaks longer than k. A
                // streak as long as the array or longer adds only to the last entry. With 10
                // entries, a streak of 3 adds to entries 0-2 and a streak of 12 adds to entry 9. A
                // streak still open when the loop ends is not recorded.
                if (fWin < 0.000001f) // 没赢钱
                {
                    nNoWinCount++;
                }
                else
                {
                    if (nNoWinCount > 0)
                    {
                        int nLength = result.m_TestWin0Nums.Length;
                        if (nNoWinCount >= nLength)
                        {
                            result.m_TestWin0Nums[nLength - 1]++;
                        }
                        else
                        {
                            for (int i = 0; i <= nNoWinCount - 1; ++i)
                            {
                                result.m_TestWin0Nums[i]++;
                            }
                        }
                        nNoWinCount = 0;
                    }
                }

                nTotalSpinCount++;
            }

            Debug.Log("-----NoFreeSpin WildFeatureNum-----: " + m_nSimulationWildFeatureNum);
            m_nSimulationWildFeatureNum = 0;
            game.m_SimulationCount = nTotalCount;
            game.resultTest = result;
            SceneSlotGame.instance.m_nTotalBet = nLastTotalBet;
            // The saved rate type is restored and then replaced by Normal, and the choice tables
            // are rebuilt for Normal.
            game.m_enumReturnRateType = enumLastReturnRate;
            game.m_enumReturnRateType = enumReturnRateTYPE.enumReturnType_Normal;
            ChoiceCommonFunc.CreateChoice();
        }
    }
}
