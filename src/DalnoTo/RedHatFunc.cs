/*
 * Runs the collect-and-sticky-wolf feature of a slot level through static state shared by every
 * caller. CheckSpinWin scores paylines on a deck, then CheckCollectSymbols tallies collect symbols
 * toward the current sticky type's target; a full tally or enough scatters awards free spins and
 * queues sticky wolf positions. Progress lives in m_RedHatData: ReadRedHatData loads it through a
 * restricting binder, and SaveRedHatData writes it but skips total bets under 10. GetDeck draws
 * and reshapes decks, stickyWolf and recoverStickySymbols place two-cell sticky wilds, and
 * collectCoins drives the fly effects. Simulation replays many spins through the same paths using
 * separate _Simulation counters, then restores the bet and return-rate settings.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;


namespace DalnoTo
{
    /// <summary>
    /// Every member is static, so live play and the simulation share the parameter map, the flags
    /// and the key lists declared here.
    /// </summary>
    public class RedHatFunc
    {
        // =============================Simulation变量=================================
        public static int m_nStickyType_Simulation = 0;
        /// <summary>
        /// Collect-symbol tally used instead of m_RedHatData.nCollectedNum while simulating; it is
        /// reset to 0 whenever a simulated full collect is reached.
        /// </summary>
        public static int m_nCurCollectSymbol_Simulation = 0;
        /// <summary>
        /// Free spins banked for the current simulated sticky type; the starting 9 equals
        /// nInitFreeSpinNum of type 0, and after each full collect it is reloaded with the next
        /// type's initial value.
        /// </summary>
        public static int m_nCurFreeSpin_Simulation = 9;
        // ============================================================================
        public static int m_nAverageFreeSpinTotalBet = 0;
        /// <summary>
        /// Persistent progress: sticky type, collected count, banked free spins, sticky wild keys
        /// and spin statistics. ReadRedHatData replaces it wholesale and leaves it null when the
        /// file's root object is another type.
        /// </summary>
        public static RedHatData m_RedHatData = new RedHatData();
        /// <summary>
        /// Maps sticky type 0..8 to its parameters. initStickyBonusTypeParams fills it once, and
        /// other methods index it directly, so a type missing from it throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<int, StickyBonusTypeParam> m_mapStickyBonusTypeParam = new Dictionary<int, StickyBonusTypeParam>();
        /// <summary>
        /// Parameters of the sticky type whose full collect just fired, captured before the type
        /// counter advances.
        /// </summary>
        public static StickyBonusTypeParam m_stickyBonusParam = null;
        /// <summary>
        /// Set to true on every full collect in CheckSpinWin, whether live or simulated.
        /// </summary>
        public static bool m_bCollectFullNeedSticky = false;
        /// <summary>
        /// Set only on a live full collect, not in simulation.
        /// </summary>
        public static bool m_bNeedShowBonusFreeSpinBegin = false;
        /// <summary>
        /// Guard that keeps the parameter table from being rebuilt; while it is true,
        /// initStickyBonusTypeParams returns at once.
        /// </summary>
        public static bool m_bInitParamFlag = false;
        public static bool m_bRetrigerFreeSpinFlag = false;
        /// <summary>
        /// Deck keys written by getNeedStickyPosKey; each call to it clears the list before filling
        /// it.
        /// </summary>
        public static List<int> m_listNeedStickySymbolKey = new List<int>();
        // ===============
        public static bool m_bHasScatterNeedStickyWolf = false;
        public static bool m_bRecoverStickyFlag = false;

        // ===============for Simulation
        public static bool m_bSimuNeedBaseToFree = false;
        /// <summary>
        /// Simulation statistics keyed by sticky type, counting full collects and the free spins
        /// they banked; Simulation prints and clears them at the end of a run.
        /// </summary>
        public static Dictionary<int, SimuParam> m_mapFullCoinFreeSpins = new Dictionary<int, SimuParam>();
        /// <summary>
        /// Free spins awarded by scatters during simulation, split by 3-row and 6-row layouts; both
        /// totals are logged and zeroed when Simulation ends.
        /// </summary>
        public static int m_nTotalScatterFreeSpins3x5 = 0;
        public static int m_nTotalScatterFreeSpins6x5 = 0;
        /// <summary>
        /// Set from the game's m_enumSimRateType when Simulation starts.
        /// </summary>
        public static enumReturnRateTYPE m_enumSimuType = enumReturnRateTYPE.enumReturnType_Normal;
        /// <summary>
        /// True only while Simulation is running.
        /// </summary>
        public static bool m_bSimulationFlag = false;
        // ===============for Simulation

        public static bool m_bHasCoinNeedCollect = false;
        /// <summary>
        /// Deck indices of collect symbols found by CheckCollectSymbols in live play. collectCoins
        /// animates and then clears them, so indices accumulate until it is called.
        /// </summary>
        public static List<int> m_listNeedCollectCoinsKey = new List<int>();

        // 存档只允许反序列化游戏自身类型和基础类型
        private sealed class RedHatDataBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves each type named in the stream. It admits only types from the assembly that
            /// defines RedHatData, or core-library types in the System and
            /// System.Collections.Generic namespaces. An unresolved or excluded type throws
            /// SerializationException out of Deserialize, and ReadRedHatData does not catch it.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                bool bAllowed = type != null
                    && (type.Assembly == typeof(RedHatData).Assembly
                        || (type.Assembly == typeof(object).Assembly && (type.Namespace == "System" || type.Namespace == "System.Collections.Generic")));
                // Delegates are refused even when their namespace is allowed, and so is the holder
                // type the formatter uses to rebuild delegates.
                if (!bAllowed || typeof(Delegate).IsAssignableFrom(type) || type.FullName == "System.DelegateSerializationHolder")
                {
                    throw new SerializationException("Unexpected type in save data: " + typeName);
                }
                return type;
            }
        }

        // ==============================初始化，存档相关相关===================================
        public static void initStickyBonusTypeParams()
        {
            if (m_bInitParamFlag)
            {
                return;
            }
            m_bInitParamFlag = true;
            // The map is cleared before refilling so the Add calls below cannot hit duplicate
            // keys.
            m_mapStickyBonusTypeParam.Clear();

            // These three tables and the key lists below are read in parallel by index. For type
            // i, list18[i] collects fill the tally, list9[i] free spins are banked at the start,
            // and list18_1[i] is stored as the maximum. Example: type 3 needs 130 collects, starts
            // at 7 spins, has a maximum of 14, and uses sticky keys 0, 4, 24 and 28.
            List<int> list18 = new List<int>() { 90, 110, 120, 130, 140, 150, 160, 180, 200 };
            List<int> list9 = new List<int>() { 9, 9, 9, 7, 7, 7, 5, 5, 5 };
            List<int> list18_1 = new List<int>() { 18, 18, 18, 14, 14, 14, 10, 10, 10 };
            // Sticky bonus 9种类型,第一格对应的列表
            List<List<int>> list2DStickyKeys = new List<List<int>>() {
                    new List<int>(){8,20},
                    new List<int>(){4,14,24},
                    new List<int>(){6,14,22},
                    new List<int>(){0,4,24,28},
                    new List<int>(){2,12,16,26},
                    new List<int>(){0,2,4},
                    new List<int>(){4,12,16,24},
                    new List<int>(){6,10,18,22},
                    new List<int>(){2,14,26}
            };
            // Loops 9 times, matching the length of every table above and the wrap back to type 0
            // at 9 in CheckSpinWin.
            for (int i = 0; i < 9; i++)
            {
                StickyBonusTypeParam param1 = new StickyBonusTypeParam();
                param1.nStickyType = i;
                param1.nWolfFullNum = list18[i];
                param1.nInitFreeSpinNum = list9[i];
                param1.nMaxFreeSpinNum = list18_1[i];
                // The param keeps a reference to the inner list rather than a copy of it.
                param1.listStickyKeys = list2DStickyKeys[i];
                m_mapStickyBonusTypeParam.Add(i, param1);
            }
        }

        // =============读取、保存存档相关==============
        // 读存档
        public static bool ReadRedHatData()
        {
            string fileName = "RedHatData";
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new RedHatDataBinder();
            // The file sits under Application.persistentDataPath as RedHatData.txt even though it
            // holds BinaryFormatter output; SaveRedHatData builds the same path.
            string filePath = Application.persistentDataPath + "/" + fileName + ".txt";
            bool bFileExists = File.Exists(filePath);
            if (!bFileExists)
            {
                // SaveRedHatData returns without writing when the total bet is under 10, so on a
                // fresh install at that bet the file can still be absent here; the defaults stay.
                SaveRedHatData();
                if (!File.Exists(filePath))
                {
                    return false;
                }
            }
            using FileStream file = File.Open(filePath, FileMode.Open);
            // The 'as' cast turns a stream whose root object is not RedHatData into null instead
            // of an exception. Binder rejections and malformed data still throw out of
            // Deserialize.
            m_RedHatData = bf.Deserialize(file) as RedHatData;
            file.Close();
            // On a null result m_RedHatData stays null and the caller gets false.
            if (m_RedHatData == null)
            {
                Debug.Log("--------error!!------");
                return false;
            }
            return true;
        }
        // 保存存档
        public static void SaveRedHatData()
        {
            // Bets under 10 never write the file, so progress made at those bets is kept only in
            // memory. The forced bet of 1 in Simulation therefore never touches the save.
            if (SceneSlotGame.instance.m_nTotalBet < 10 ) // 表示15 credit bet
            {
                return;
            }

            SlotsGame game = SlotsGame.instance;
            int nLevelID = (int)game.m_enumLevelType;

            string fileName = "RedHatData";
            string filePath = Application.persistentDataPath + "/" + fileName + ".txt";
            
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(filePath, FileMode.OpenOrCreate);
            // Version and level ID are stamped right before serializing, so every file written
            // carries them.
            m_RedHatData.nVersion = 1;
            m_RedHatData.nLevelID = nLevelID;
            bf.Serialize(file, m_RedHatData);
            file.Close();
        }
        // ============================添加sticky wolf 相关=============
        // 获取当前deck scatter的数量
        public static int getResultScatterCount(List<int> deck)
        {
            // Counts scatters not covered by a sticky symbol, reel by reel from the left, and
            // stops at the first reel that has none. Example: non-sticky scatters on reels 0 and 1
            // but none on reel 2 give 2, whatever reels 3 and 4 hold. A scatter under a sticky
            // position neither counts nor keeps the scan going.
            int scatterCount = 0;
            SlotsGame game = SlotsGame.instance;

            for (int nReelIndex = 0; nReelIndex < game.Reels.Count; nReelIndex++)
            {
                bool foundScatter = false;
                // The row loop runs to the reel's own m_nReelRow, while deck cells are addressed
                // as RowCount * reel + row.
                int nReelRow = game.Reels[nReelIndex].m_nReelRow;
                for (int nIndex = 0; nIndex < nReelRow; nIndex++)
                {
                    int nStickyIndex = -1;
                    bool bStrickySymbol = game.Reels[nReelIndex].isStickyPos(nIndex, out nStickyIndex);
                    // add for scatter make sticky
                    if (game.GetSymbol(deck[game.RowCount * nReelIndex + nIndex]).type == SymbolType.Scatter && !bStrickySymbol)
                    {
                        scatterCount += 1;
                        foundScatter = true;
                    }
                }
                // scatters only appear on the first ( leftmost ) reel, so that if a scatter is
                // not found we theoretically cannot find another one.
                if (!foundScatter)
                {
                    break;
                }
            }
            return scatterCount;
        }
        // 将scatter sticky 3x9 中的grand mother位置变为sticky wolf
        public static void StickyWolfGrandMaSymbols(List<int> iDeck)
        {
            // Turns each scatter22 scatter that is not already sticky into a sticky wolf. Reels
            // are walked left to right, and the scan stops at the first reel with no scatter at
            // all. Any scatter, sticky or not and with either tag, keeps the scan going.
            SlotsGame game = SlotsGame.instance;
            int rowCount = game.RowCount;

            // Below a total bet of 10, the data-only path of stickyWolf is used and no UI objects
            // are created; otherwise the level UI performs the change.
            bool bIsNormalBet = false;
            if (SceneSlotGame.instance.m_nTotalBet < 10) // 表示15 credit bet
            {
                bIsNormalBet = true;
            }

            for (int nReelIndex = 0; nReelIndex < game.Reels.Count; nReelIndex++)
            {
                bool foundScatter = false;
                for (int nIndex = 0; nIndex < rowCount; nIndex++)
                {
                    int deckIndex = rowCount * nReelIndex + nIndex;
                    int symbolIdx = iDeck[deckIndex];
                    // sticky wolf
                    SymbolType type = SlotsGame.instance.GetSymbol(symbolIdx).type;
                    if (type != SymbolType.Scatter)
                    {
                        continue;
                    }
                    foundScatter = true;
                    string tag = SlotsGame.instance.GetSymbol(symbolIdx).m_strKindTag;
                    if (tag != "scatter22") // WolfGrandMother
                    {
                        continue;
                    }
                    int nStickyIndex = -1;
                    bool bStrickySymbol = game.Reels[nReelIndex].isStickyPos(nIndex, out nStickyIndex);
                    if (bStrickySymbol)
                    {
                        continue;
                    }
                    //搞成sticky wolf
                    if (bIsNormalBet)
                    {
                        stickyWolf(nReelIndex, nIndex, false);
                    }
                    else
                    {
                        SceneSlotGame.instance.m_uiRedHatLevel.ScatterChangeToStickyWolf(nReelIndex, nIndex);
                    }

                }
                // scatters only appear on the first ( leftmost ) reel, so that if a scatter is
                // not found we theoretically cannot find another one.
                if (!foundScatter)
                {
                    break;
                }
            }

            // Saves once, after all conversions; below a bet of 10 this returns without writing.
            SaveRedHatData();
        }
        // 变成sticky wild
        public static void stickyWolf(int nReelIndex, int nRowIndex, bool bRecoverFlag = false)
        {
            // Makes the cell at nRowIndex and the cell below it sticky wilds, so nRowIndex + 1
            // must be a valid row of the reel. Both branches append two entries to the reel's
            // m_listStickySymbol.
            SlotsGame game = SlotsGame.instance;
            int nReel = nReelIndex;
            int nIndex = nRowIndex;
            // The low-bet branch registers the two sticky cells without display objects and
            // without recording a key in m_RedHatData. recoverStickySymbols therefore has nothing
            // to replay for them.
            if (SceneSlotGame.instance.m_nTotalBet < 10) // 表示15 credit bet
            {
                StickySymbol sitcky = new StickySymbol(null, SymbolType.Wild, nIndex); 
                game.Reels[nReel].m_listStickySymbol.Add(sitcky);
                StickySymbol sitcky1 = new StickySymbol(null, SymbolType.Wild, nIndex + 1);
                game.Reels[nReel].m_listStickySymbol.Add(sitcky1);
                return;

            }

            // 2个单格的wild代替原来的scatter符号
            int MultID1 = game.GetSymbolIdByTypeAndKindTag(SymbolType.Wild, "sticky_1");
            // The upper cell uses the sticky_1 wild prefab and the lower cell sticky_2. Both are
            // spawned from SymbolObjectPool and parented under m_goStickySymbolsDir.
            Symbol MultSymbol1 = game.GetSymbol(MultID1);
            GameObject singleObject = SymbolObjectPool.Spawn(MultSymbol1.prfab);
            singleObject.transform.SetParent(game.m_goStickySymbolsDir.transform);

            singleObject.transform.localScale = Vector3.one;

            // Copies x and y from the reel's symbol at that row and takes z from getSymbolOrderZ,
            // so the sticky draws in that symbol's layer order.
            Vector3 vPos = game.Reels[nReel].Symbols[nIndex].transform.position;
            float fZ = LevelCommonFunctions.getSymbolOrderZ(nReel, nIndex, false);
            Vector3 vNewPos = new Vector3(vPos.x, vPos.y, fZ);
            singleObject.transform.position = vNewPos;

            StickySymbol singleSticky = new StickySymbol(singleObject, SymbolType.Wild, nIndex);
            game.Reels[nReel].m_listStickySymbol.Add(singleSticky);

            int MultID2 = game.GetSymbolIdByTypeAndKindTag(SymbolType.Wild, "sticky_2");
            Symbol MultSymbol2 = game.GetSymbol(MultID2);
            GameObject singleObject2 = SymbolObjectPool.Spawn(MultSymbol2.prfab);
            singleObject2.transform.SetParent(game.m_goStickySymbolsDir.transform);

            singleObject2.transform.localScale = Vector3.one;

            vPos = game.Reels[nReel].Symbols[nIndex + 1].transform.position;
            // The lower cell's depth is computed inline as -15 plus its row; for an upper row of
            // 2, that is -15 + 3 = -12.
            fZ = -15 + nIndex+1;
            vNewPos = new Vector3(vPos.x, vPos.y, fZ);
            singleObject2.transform.position = vNewPos;

            StickySymbol singleSticky2 = new StickySymbol(singleObject2, SymbolType.Wild, nIndex + 1);
            game.Reels[nReel].m_listStickySymbol.Add(singleSticky2);
            // Recovery passes true because the keys it replays are already in listStickyWildKey;
            // adding them again would grow the list on every recovery.
            if (!bRecoverFlag)
            {
                // The key is RowCount * reel + upper row, and recoverStickySymbols decodes it with
                // / and %. Example: with 6 rows, reel 2, row 2 gives 14.
                int nStickyWildKey = game.RowCount * nReel + nIndex;
                m_RedHatData.listStickyWildKey.Add(nStickyWildKey);
            }
        }
        // stop之前的scatter校正
        public static void PreCheckWin()
        {
            SlotsGame game = SlotsGame.instance;
            // Every path ends in CheckWinEnd. The 6-row layout skips the correction altogether.
            if (game.RowCount == 6)
            {
                game.CheckWinEnd();
                return;
            }
            // Computes how many collects the current sticky type still lacks, and treats each wild
            // on the deck as one potential collect. Example: type 0 needs 90 and 85 are collected,
            // so 5 or more wilds move on to the scatter check.
            int nCollectedNum = m_RedHatData.nCollectedNum;
            int nStickyType = m_RedHatData.nStickyType;
            int nNeedWolfNum = m_mapStickyBonusTypeParam[nStickyType].nWolfFullNum;
            int nOffsetNum = nNeedWolfNum - nCollectedNum;
            // 这里有计数不包括5个wild的情况
            int nWildNum = 0;
            for(int nReelIndex=0; nReelIndex < game.Reels.Count; nReelIndex++)
            {
                for (int nSymbolIndex = 0; nSymbolIndex <  game.RowCount; nSymbolIndex++)
                {
                    int deckIndex = game.RowCount * nReelIndex + nSymbolIndex;
                    SymbolType type = SlotsGame.instance.GetSymbol(game.Deck[deckIndex]).type;
                    if (type != SymbolType.Wild)
                    {
                        continue;
                    }
                    nWildNum++;
                }
            }
            // 如果收集到的小于需要收集的数目
            if (nWildNum < nOffsetNum)
            {
                game.CheckWinEnd();
                return;
            }
            // 如果收集到的wild达到或大于需要的数目,将scatter变成普通的
            int nScatterNums = getResultScatterCount(game.Deck);
            //如果scatter数目小于4个，直接退出
            if (nScatterNums < 4)
            {
                game.CheckWinEnd();
                return;
            }
            // When this spin could fill the tally, scatter22 scatters anywhere and every scatter
            // on reel 0 are redrawn. The redraws come from the reel's stacked choice and rewrite
            // game.Deck in place before wins are checked.
            for (int nReelIndex = 0; nReelIndex < game.Reels.Count; nReelIndex++)
            {
                for (int nRowIndex = 0; nRowIndex < game.RowCount; nRowIndex++)
                {
                    int deckIndex = game.RowCount * nReelIndex + nRowIndex;
                    int symbolIdx = game.Deck[deckIndex];
                    // add for scatter make sticky
                    SymbolType type = SlotsGame.instance.GetSymbol(symbolIdx).type;
                    if (type != SymbolType.Scatter)
                    {
                        continue;
                    }
                    string tag = SlotsGame.instance.GetSymbol(symbolIdx).m_strKindTag;
                    if (tag == "scatter22" || nReelIndex == 0)
                    {
                        // 有可能选到scatter形成循环
                        while (symbolIdx >= 9)
                        {
                            // Redraws until the index is below 9; every redraw comes from the same
                            // reel's choice.
                            symbolIdx = game.m_stackedChoice[nReelIndex].Choice();
                        }
                        game.Deck[deckIndex] = symbolIdx;
                    }

                }
            }

            game.CheckWinEnd();
        }
        // ======================================校验中奖是否链接Sticky Wolf======================
        //  Sim、 Test Spin
        public static GameResult CheckSpinWin(List<int> iDeck, ref GameResult result, bool bSimulationFlag)
        {
            // Clears the per-spin fields of result before scoring; the same object is updated
            // through ref and also returned.
            result.ResetSpin();
            SlotsGame game = SlotsGame.instance;
            // Holds the symbol on each reel for the line being scored and is reused for every
            // line.
            int[] symbols = new int[game.Reels.Count];

            // works for both line types.
            for (int i = 0; i < game.Lines.Count; i++)
            {
                Line line = game.GetLine(i);

                // lets extract which symbols occupy this line
                for (int c = 0; c < game.Reels.Count; c++)
                {
                    // add for sticky
                    symbols[c] = iDeck[game.RowCount * c + line.Slots[c]];
                    // During free spins, a sticky position replaces the drawn symbol with the
                    // index GetSymbolIdxByType gives for the sticky's type, so sticky wilds take
                    // part in line wins.
                    if (result.InFreeSpin())
                    {
                        int nIndex;
                        bool bStrickySymbol = game.Reels[c].isStickyPos(line.Slots[c], out nIndex);
                        if (bStrickySymbol)
                        {
                            SymbolType stickyType = game.Reels[c].m_listStickySymbol[nIndex].m_symbolType;
                            int nSymbolIdx = game.GetSymbolIdxByType(stickyType);
                            symbols[c] = nSymbolIdx;
                        }
                    }

                }

                // consecutive symbols count
                int consecutive = 0;
                // first occurance of a wild symbol
                int wildSymbol = 0;

                // wild symbol was found.
                bool wild_found = false;

                // position of wild symbol
                int wild_pos = -1;

                // the major symbol we are testing.
                int idx = -1;
                // Scans the line from left to right. Leading wilds count toward the run, and the
                // first non-wild becomes idx, the symbol being paid; wild_found turns true at that
                // point even though that symbol is not wild. After that, a cell extends the run if
                // isSamekindSymbol matches it with idx, or if it is a wild and idx is a normal
                // symbol. Example: Wild, Wild, A, A, B pays A with a run of 4 and wild_pos 3.
                for (int c = 0; c < game.Reels.Count; c++)
                {
                    bool normal = game.GetSymbol(symbols[c]).IsNormalSymbol();

                    // check if the symbol is a wild.
                    if (!wild_found)
                    {

                        if (!game.GetSymbol(symbols[c]).IsWild())
                        {
                            // A non-normal symbol after leading wilds ends the run there and
                            // leaves idx at -1, so the wilds are paid as wilds. On reel 0 such a
                            // symbol is still taken as idx.
                            if (!normal && consecutive > 0)
                            {
                                break;
                            }
                            idx = symbols[c];
                            wild_found = true;
                        }

                        consecutive++;
                        // wild_pos records the last reel included in the run and is passed on to
                        // WinItem.
                        wild_pos = c;
                    }
                    else
                    {
                        // is it a different symbol? 
                        Symbol s = game.GetSymbol(idx);
                        normal = s.IsNormalSymbol();
                        bool same = false;
                        same = game.isSamekindSymbol(idx, symbols[c]);

                        //					large symbol - large symbol
                        //					normal symbol - normal symbol
                        //
                        //					large symbol - wild symbol
                        //					nromal symbol - wild symbol
                        if (same || (game.GetSymbol(symbols[c]).IsWild() && normal))
                        {

                            // same type of symbol 
                            consecutive++;
                            wild_pos = c;
                        }
                        else
                        {
                            break;
                        }
                    }

                }

                //有可能全部是wild
                if (consecutive < 1)
                {

                    continue;
                }

                Symbol symbol = null;
                float ppp = 0;
                // With idx still -1, the run is made only of wilds, so it pays from the wild
                // symbol's reward table.
                if (idx == -1)
                {
                    // 最小的wild的赔率
                    SymbolType type = SymbolType.Wild;
                    symbol = game.GetSymbolByType(type);
                    // Reward tables are indexed by run length minus one, so a run of 3 reads
                    // m_fRewards[2].
                    ppp = symbol.m_fRewards[consecutive - 1];
                    idx = game.GetSymbolIdxByType(type);
                }
                else
                {
                    symbol = game.GetSymbol(idx);
                    ppp = symbol.m_fRewards[consecutive - 1];
                }

                // if there was a win
                if ((int)ppp != 0)
                {
                    // Reached only when the reward, truncated to int, is non-zero, so a reward
                    // between 0 and 1 adds nothing. Each line stakes an equal share of the total
                    // bet. Example: a total bet of 50 on 25 lines with a reward of 4 wins 4 * 2 =
                    // 8.
                    float symbolWin = (float)SceneSlotGame.instance.m_nTotalBet / (float)game.Lines.Count;
                    float finalWin = ppp * symbolWin;

                    // create win info and add it
                    result.Wins.Add(new WinItem(i, idx, consecutive, finalWin, false, wild_pos));

                    result.SpinWin += finalWin;
                    // Per-symbol statistics are recorded only when both TestSymbols and TestLines
                    // have entries, as Simulation sets up.
                    if (result.TestSymbols.Count > 0 && result.TestLines.Count > 0)
                    {
                        result.TestSymbols[idx].Hit++;
                        result.TestSymbols[idx].WinGold += finalWin;
                    }
                }

            }

            // Free-spin wins are added to both the current free-spin total and the accumulated
            // total.
            result.GameWin += result.SpinWin;
            if (result.InFreeSpin())
            {
                result.FreeSpinTotalWins += result.SpinWin;
                result.FreeSpinAccumWins += result.SpinWin;
            }


            // The collect check runs after line wins, so this spin's collect can add free spins to
            // the same result.
            bool bHitRedHatFullCollect = false;

            // collect symbol
            bool bFullLuckySpin = RedHatFunc.CheckCollectSymbols(ref iDeck, ref result, bSimulationFlag);
            if (bFullLuckySpin)
            {
                bHitRedHatFullCollect = true;
            }
            // ==============================================calc scatter, get wins
            int addOriginFreeSpins = 0;
            if (bHitRedHatFullCollect)
            {
                // A full collect awards the spins banked for the type that just filled. It then
                // advances the type through 0..8 cyclically, resets the tally and loads the next
                // type's initial spins. Example: type 8 fills with 13 banked spins, so 13 are
                // awarded, the type wraps to 0 and the bank becomes 9.
                m_bCollectFullNeedSticky = true;
                if (bSimulationFlag)
                {
                    m_bSimuNeedBaseToFree = true;
                    // Parameters are read before the counter advances, so they describe the type
                    // that filled.
                    m_stickyBonusParam = m_mapStickyBonusTypeParam[m_nStickyType_Simulation];
                    addOriginFreeSpins = m_nCurFreeSpin_Simulation;
                    // 做统计
                    if (m_mapFullCoinFreeSpins.ContainsKey(m_nStickyType_Simulation))
                    {
                        // Statistics for the filled type are updated before the type advances.
                        SimuParam newParam = m_mapFullCoinFreeSpins[m_nStickyType_Simulation];
                        newParam.nTotalTimes++;
                        newParam.nTotalFreeSpins = newParam.nTotalFreeSpins + m_nCurFreeSpin_Simulation;
                    }
                    else
                    {
                        SimuParam newParam = new SimuParam();
                        newParam.nTotalTimes = 1;
                        newParam.nTotalFreeSpins = m_nCurFreeSpin_Simulation;
                        m_mapFullCoinFreeSpins.Add(m_nStickyType_Simulation, newParam);
                    }
                    // 转下一个bonus free game
                    m_nCurCollectSymbol_Simulation = 0;
                    m_nStickyType_Simulation++;
                    if (m_nStickyType_Simulation >= 9)
                    {
                        m_nStickyType_Simulation = 0;
                    }
                    m_nCurFreeSpin_Simulation = m_mapStickyBonusTypeParam[m_nStickyType_Simulation].nInitFreeSpinNum;
                }
                else
                {
                    // The live branch does the same on m_RedHatData and saves the advanced state.
                    m_bNeedShowBonusFreeSpinBegin = true;
                    m_stickyBonusParam = m_mapStickyBonusTypeParam[m_RedHatData.nStickyType];
                    addOriginFreeSpins = m_RedHatData.nCurFreeSpin;

                    // 转下一个bonus free game
                    m_RedHatData.nCollectedNum = 0;
                    m_RedHatData.nStickyType++;
                    if (m_RedHatData.nStickyType >= 9)
                    {
                        m_RedHatData.nStickyType = 0;
                    }
                    m_RedHatData.nCurFreeSpin = m_mapStickyBonusTypeParam[m_RedHatData.nStickyType].nInitFreeSpinNum;
                    // ---存档相关
                    SaveRedHatData();
                }
            }

            // calc the free spins obteined from 3+ scatters
            int matchScatterNum = game.GetResultSymbolCount(iDeck, SymbolType.Scatter);
            // sticky wolf
            int nAddFreeSpinCount = LevelCommonFunctions.getNewFreeSpinCount(matchScatterNum, result);
            // Scatter-awarded spins are handled per layout. The 3-row deck records where sticky
            // wolves will go, and the 6-row deck converts scatter22 scatters at once, but only in
            // simulation.
            if (nAddFreeSpinCount > 0)
            {
                if (game.RowCount == 3)
                {
                    // 补充Sticky Wolf的key数组
                    getNeedStickyPosKey(iDeck);
                    // This flag is also raised in live play; within this class only Simulation
                    // reads and clears it.
                    m_bSimuNeedBaseToFree = true;
                    // 记录需要统计
                    if (bSimulationFlag)
                    {
                        m_nTotalScatterFreeSpins3x5 += nAddFreeSpinCount;
                    }
                }
                else if (game.RowCount == 6)
                {
                    if (bSimulationFlag)
                    {
                        StickyWolfGrandMaSymbols(iDeck);
                        m_nTotalScatterFreeSpins6x5 += nAddFreeSpinCount;
                    }
                }
            }
            // Banked spins from a full collect are added after the layout handling, so that
            // handling sees only the scatter award.
            nAddFreeSpinCount += addOriginFreeSpins;
            // Live play reports the combined count to the level handlers and ends the spin through
            // them; simulation only updates result.
            if (!bSimulationFlag)
            {
                OldLevelCommonFunc.addNewFreeSpinCount(nAddFreeSpinCount);
                // file: 需要进行存档
                OldLevelCommonFunc.addTotalFreeSpinCount(nAddFreeSpinCount);
                OldLevelCommonFunc.LevelDataHandlerEndSpin();
            }

            // mobile:
            result.NewFreeSpinCount += nAddFreeSpinCount;
            // The accumulated and total free-spin counts grow by NewFreeSpinCount as it stands
            // after this spin's addition.
            result.FreeSpinAccumCount += result.NewFreeSpinCount;
            result.FreeSpinTotalCount += result.NewFreeSpinCount;
            return result;
        }
        // 根据NeedStickyKey数组，记录需要stickywolf的key
        public static void getNeedStickyPosKey(List<int> iDeck)
        {
            // Rebuilds the key list for the given deck. It uses the same left-to-right scan and
            // early stop as StickyWolfGrandMaSymbols and keeps only scatter22 scatters that are
            // not yet sticky.
            m_listNeedStickySymbolKey.Clear();
            SlotsGame game = SlotsGame.instance;
            int rowCount = game.RowCount;
            
            for (int nReelIndex = 0; nReelIndex < game.Reels.Count; nReelIndex++)
            {
                bool foundScatter = false;
                for (int nIndex = 0; nIndex < rowCount; nIndex++)
                {
                    int deckIndex = rowCount * nReelIndex + nIndex;
                    int symbolIdx = iDeck[deckIndex];
                    // sticky wolf
                    SymbolType type = SlotsGame.instance.GetSymbol(symbolIdx).type;
                    if (type != SymbolType.Scatter)
                    {
                        continue;
                    }
                    foundScatter = true;
                    string tag = SlotsGame.instance.GetSymbol(symbolIdx).m_strKindTag;
                    if (tag != "scatter22")
                    {
                        continue;
                    }
                    int nStickyIndex = -1;
                    bool bStrickySymbol = game.Reels[nReelIndex].isStickyPos(nIndex, out nStickyIndex);
                    if (bStrickySymbol)
                    {
                        continue;
                    }
                    // Stores twice the deck index. On a 3-row deck, index 3r + i becomes 6r + 2i,
                    // which is row 2i of reel r on a 6-row deck. Example: reel 1, row 2 is index
                    // 5, stored as 10.
                    m_listNeedStickySymbolKey.Add(deckIndex*2);
                }
                // scatters only appear on the first ( leftmost ) reel, so that if a scatter is
                // not found we theoretically cannot find another one.
                if (!foundScatter)
                {
                    break;
                }
            }

        }
        // 检查是否collect symbol得到奖励
        public static bool CheckCollectSymbols(ref List<int> iDeck, ref GameResult result, bool bSimulationFlag)
        {
            
            // 注意不能在free spin的时候触发 RedHatData.bBonusFreeSpin
            bool bInFreeSpin = result.InFreeSpin();
            if (bInFreeSpin)
            {
                return false;
            }
            // Live play needs the level's collect feature enabled; simulation ignores that switch.
            bool bRedHatEnable = SceneSlotGame.instance.m_uiRedHatLevel.m_bCollectCoinEnable;
            if (!bSimulationFlag && !bRedHatEnable)
            {
                return false;
            }

            if (!bSimulationFlag)
            {
                // Spin count and summed total bet are recorded for every live base-game spin that
                // reaches this point, before any collect symbol is checked.
                m_RedHatData.nAllSpinNum++;
                int total_bet = SceneSlotGame.instance.m_nTotalBet;
                m_RedHatData.fAllSpinTotalBets += total_bet;
            }
            SlotsGame game = SlotsGame.instance;
            // 通过信息统计
            for (int nReelIndex = 0; nReelIndex < game.Reels.Count; nReelIndex++)
            {
                for (int nRowIndex = 0; nRowIndex < game.RowCount; nRowIndex++)
                {
                    if (!bSimulationFlag)
                    {
                        // Live play finds collect symbols through the RedHatCollectSymbolInfo
                        // attached to the visible symbol objects, not through the deck values.
                        GameObject goSymbol = game.Reels[nReelIndex].Symbols[nRowIndex];
                        RedHatCollectSymbolInfo info = null;
                        if (SymbolObjectPool.m_mapRedHatCollectSymbolInfo.ContainsKey(goSymbol))
                        {
                            info = SymbolObjectPool.m_mapRedHatCollectSymbolInfo[goSymbol];
                        }
                        if (info == null)
                        {
                            continue;
                        }

                        // Each coin found queues its deck index for collectCoins, counts once
                        // toward the fill and banks its extra free spins.
                        m_bHasCoinNeedCollect = true;
                        int deckIndex = game.RowCount * nReelIndex + nRowIndex;
                        m_listNeedCollectCoinsKey.Add(deckIndex);

                        m_RedHatData.nCollectedNum++;
                        m_RedHatData.nCurFreeSpin += info.m_Data.m_nExtraFreeSpins;
                    }
                    else
                    {
                        // for simulation
                        int deckIndex = SlotsGame.instance.RowCount * nReelIndex + nRowIndex;
                        int symbolIdx = iDeck[deckIndex];
                        // Simulation has no symbol objects, so every wild on the deck counts as a
                        // collect symbol. Its extra spins come from getExtraFreeSpins_simulFunc.
                        if (SlotsGame.instance.GetSymbol(symbolIdx).type == SymbolType.Wild)
                        {
                            CollectSymbolData collectData = new CollectSymbolData();
                            collectData.getExtraFreeSpins_simulFunc();
                            m_nCurCollectSymbol_Simulation++;
                            m_nCurFreeSpin_Simulation += collectData.m_nExtraFreeSpins;
                        }
                    }
                }
            }

            // add for wolf full
            int nStickyType = m_RedHatData.nStickyType;
            // Live and simulated tallies are compared against the nWolfFullNum of their own
            // current type.
            int nCollectedNum = m_RedHatData.nCollectedNum;
            if (bSimulationFlag)
            {
                nStickyType = m_nStickyType_Simulation;
                nCollectedNum = m_nCurCollectSymbol_Simulation;
            }
            int nNeedWolfNum = m_mapStickyBonusTypeParam[nStickyType].nWolfFullNum;
            // The test is >=, so a spin that overshoots still fills. Example: type 0 needs 90, and
            // 88 collected plus 3 coins gives 91.
            if (nCollectedNum >= nNeedWolfNum)
            {
                if (bSimulationFlag)
                {
                    m_nCurCollectSymbol_Simulation = 0;
                }
                else
                {
                    // Progress goes to the UI before the reset, so it can exceed 1; 91 / 90 is
                    // about 1.01.
                    float fProgress = (float)m_RedHatData.nCollectedNum / (float)nNeedWolfNum;
                    SceneSlotGame.instance.m_uiRedHatLevel.RefreshProgress(fProgress, true);
                    // Clears the tally and sets bFullCollectSymbolFlag, which collectCoins reads
                    // to play the fill sequence; CheckSpinWin then advances the sticky type.
                    m_RedHatData.nCollectedNum = 0;
                    m_RedHatData.bFullCollectSymbolFlag = true;
                    SaveRedHatData();
                }
                return true;
            }
            // Live spins that do not fill also save, so the tally persists at bets of 10 or more.
            if (!bSimulationFlag)
            {
                // ---存档相关
                SaveRedHatData();
            }
            return false;
        }

        public static void collectCoins()
        {
            // Animates the coins queued by CheckCollectSymbols. With an empty queue it returns
            // before any progress or fill UI is touched.
            int nCoinNums = RedHatFunc.m_listNeedCollectCoinsKey.Count;
            if(nCoinNums == 0)
            {
                return;
            }
            SlotsGame game = SlotsGame.instance;
            Vector2 posTargetLogo = SceneSlotGame.instance.m_uiRedHatLevel.m_posTargetLogo;
            Vector2 posCurFreeSpin = SceneSlotGame.instance.m_uiRedHatLevel.m_posCurFreeSpin;
            // Shifts the extra-spin target from the free-spin counter position by a fixed offset.
            posCurFreeSpin = posCurFreeSpin - new Vector2(53.3f, 55.3f);
            // Coins fly for fInitDelayTime and their extra-spin labels for fDelayTime after that,
            // so follow-up effects are scheduled at 1 + 0.7 = 1.7 seconds.
            float fDelayTime = 0.7f;
            float fInitDelayTime = 1f;

            bool bFirstSetFlag = false;
            for (int i = 0; i < nCoinNums; i++)
            {
                int deckIndex = RedHatFunc.m_listNeedCollectCoinsKey[i];
                // The deck index decodes back to reel and row with RowCount; with 3 rows, index 7
                // is reel 2, row 1.
                int nReelIndex = deckIndex / game.RowCount;
                int nRowIndex = deckIndex % game.RowCount;
                GameObject goSymbol = game.Reels[nReelIndex].Symbols[nRowIndex];
                RedHatCollectSymbolInfo info = null;
                if (SymbolObjectPool.m_mapRedHatCollectSymbolInfo.ContainsKey(goSymbol))
                {
                    info = SymbolObjectPool.m_mapRedHatCollectSymbolInfo[goSymbol];
                }
                // A queued index whose symbol object no longer has collect info is skipped.
                if (info == null)
                {
                    continue;
                }

                Vector2 posReel = game.Reels[nReelIndex].transform.localPosition;
                Vector2 posSymbol = game.Reels[nReelIndex].Symbols[nRowIndex].transform.localPosition;
                // The spawn point sums the local positions of the symbol, its reel and the game.
                Vector2 posSpawn = posReel + posSymbol + (Vector2)game.transform.localPosition;

                // Sounds, the hit effect and the spin delay are scheduled once per call, on the
                // first coin that has info.
                if (!bFirstSetFlag)
                {
                    bFirstSetFlag = true;
                    OldLevelAudioManager.PlayBonusCollectionFly();
                    float fDelayTimeRes = fInitDelayTime + fDelayTime;
                    SlotsGame.instance.delayPlaySoundGemCollected(fDelayTimeRes);
                    SceneSlotGame.instance.m_uiRedHatLevel.delayPlayHitCoinEffect(fDelayTimeRes);
                    game.setDelaySpinTime(fDelayTimeRes);
                }

                int nExtraFreeSpins = info.m_Data.m_nExtraFreeSpins;
                SceneSlotGame.instance.m_uiRedHatLevel.playFlyCoinEffect(posSpawn, posTargetLogo, nExtraFreeSpins);

                enumEffectType eType = enumEffectType.EnumEffectType_NULL;
                // Only 1, 2 and 3 extra spins map to a specific fly effect type.
                if (nExtraFreeSpins == 3)
                {
                    eType = enumEffectType.EnumEffectType_RedHatFlyExtraSpinAdd3;
                }
                else if (nExtraFreeSpins == 2)
                {
                    eType = enumEffectType.EnumEffectType_RedHatFlyExtraSpinAdd2;
                }
                else if (nExtraFreeSpins == 1)
                {
                    eType = enumEffectType.EnumEffectType_RedHatFlyExtraSpinAdd1;
                }
                if (nExtraFreeSpins >= 1)
                {
                    // The label on the symbol is hidden as its extra spins start flying toward the
                    // counter.
                    info.m_goExtraFreeSpins.SetActive(false);
                    float delayTime1 = fInitDelayTime;
                    float disTime = fDelayTime;
                    SceneSlotGame.instance.m_uiRedHatLevel.delayPlayFlyExtraSpinEffect(delayTime1, posSpawn, posCurFreeSpin, eType, disTime);
                }
            }

            // Clearing the queue here means each coin is animated once.
            RedHatFunc.m_listNeedCollectCoinsKey.Clear();
            // A fill locks the spin button and sets the UI state while the full-progress effect
            // plays; bFullCollectSymbolFlag is not cleared in this method.
            if (m_RedHatData.bFullCollectSymbolFlag)
            {
                float disTime = fInitDelayTime + fDelayTime;
                SceneSlotGame.instance.m_uiRedHatLevel.delayPlayProgressFullEffect(disTime);

                SceneSlotGame.instance.btnSpin.interactable = false;
                SceneSlotGame.m_bUIState = true;
                OldLevelAudioManager.PlayBonusCollectionFilled();   // ---音效
            }
            else
            {
                // Otherwise the bar moves to collected / needed after the fly time; for example,
                // 45 of 90 refreshes to 0.5.
                int nStickyType = m_RedHatData.nStickyType;
                int nNeedWolfNum = m_mapStickyBonusTypeParam[nStickyType].nWolfFullNum;
                float fProgress = (float)m_RedHatData.nCollectedNum / (float)nNeedWolfNum;
                SceneSlotGame.instance.m_uiRedHatLevel.delayRefreshProgress(fInitDelayTime + fDelayTime, fProgress);
            }
        }

        // 重置CollectSymbolInfo的内部变量
        public static void resetCollectSymbolInfo(GameObject goSymbol)
        {
            // Objects without an entry in m_mapRedHatCollectSymbolInfo are ignored.
            RedHatCollectSymbolInfo info = null;
            if (SymbolObjectPool.m_mapRedHatCollectSymbolInfo.ContainsKey(goSymbol))
            {
                info = SymbolObjectPool.m_mapRedHatCollectSymbolInfo[goSymbol];
            }
            if (info != null)
            {
                info.resetCollectSymbolInfo();
            }              
        }
        // 初始化Info
        public static void initCollectSymbolParam(GameObject goSymbol, bool bResultDeck)
        {
            // Does nothing for objects without collect info; bResultDeck is passed through
            // unchanged.
            RedHatCollectSymbolInfo info = null;
            if (SymbolObjectPool.m_mapRedHatCollectSymbolInfo.ContainsKey(goSymbol))
            {
                info = SymbolObjectPool.m_mapRedHatCollectSymbolInfo[goSymbol];
            }
            if (info != null)
            {
                info.initCollectSymbolParam(bResultDeck);
            }
        }
        // ==========================获得Deck方法和校正Deck方法=========================
        public static List<int> GetDeck(bool bFreeSpinFlag)
        {
            // Draws every cell from its reel's stacked choice, reel by reel with RowCount cells
            // each. On the 6-row layout it then reshapes the deck in three ordered passes.
            List<int> deck = new List<int>();
            SlotsGame game = SlotsGame.instance;
            for (int nReelIndex = 0; nReelIndex < game.Reels.Count; nReelIndex++)
            {
                for (int nSymboIndex = 0; nSymboIndex < game.RowCount; nSymboIndex++)
                {
                    int symbolIdx = game.m_stackedChoice[nReelIndex].Choice();
                    deck.Add(symbolIdx);
                    // 判断symboIdx是否正确
                    if (symbolIdx > 12)
                    {
                        // Indices above 12 are only logged, never replaced.
                        Debug.Log("----error!!-----SymbolIdx: " + symbolIdx);
                    }
                }
            }
            if (game.RowCount == 6)
            {
                // Pass one: a scatter on an odd row whose index is above 10 is redrawn from 0..8,
                // since Random.Range with ints excludes its upper bound.
                for (int nReelIndex = 0; nReelIndex < game.Reels.Count; nReelIndex++)
                {
                    for (int nRowIndex = 1; nRowIndex < game.RowCount; nRowIndex += 2)
                    {
                        int deckIndex = game.RowCount * nReelIndex + nRowIndex;
                        int symbolIdx = deck[deckIndex];
                        // sticky wolf
                        SymbolType type = SlotsGame.instance.GetSymbol(symbolIdx).type;
                        if (type != SymbolType.Scatter)
                        {
                            continue;
                        }
                        while (symbolIdx > 10)
                        {
                            symbolIdx = UnityEngine.Random.Range(0, 9);
                        }
                        deck[deckIndex] = symbolIdx;
                    }
                }
                // 上下位置只能出现普通符号
                for (int nReelIndex = 0; nReelIndex < game.Reels.Count; nReelIndex++)
                {
                    // Pass two: a scatter on an even row turns the cell below it into the Normal
                    // symbol with the same kind tag, so each scatter fills a pair of rows.
                    // Example: a scatter at reel 1, row 2 sets deck[9]. Because this runs after
                    // pass one, these filled cells are not redrawn.
                    for (int nRowIndex = 0; nRowIndex < game.RowCount; nRowIndex += 2)
                    {
                        int deckIndex = game.RowCount * nReelIndex + nRowIndex;
                        int symbolIdx = deck[deckIndex];
                        // sticky wolf
                        SymbolType type = SlotsGame.instance.GetSymbol(symbolIdx).type;
                        if (type != SymbolType.Scatter)
                        {
                            continue;
                        }
                        string tag = SlotsGame.instance.GetSymbol(symbolIdx).m_strKindTag;
                        int deckIndex1 = deckIndex + 1;
                        int newSymbolIdx = game.GetSymbolIdByTypeAndKindTag(SymbolType.Normal, tag);
                        deck[deckIndex1] = newSymbolIdx;
                    }
                }

                // 设置不能生成sticky的区域
                for (int nReelIndex = 0; nReelIndex < game.Reels.Count; nReelIndex++)
                {
                    // Pass three runs last, so every sticky position ends up holding one of the
                    // small symbols from getRandomSmallSymbolID, whatever the earlier passes wrote
                    // there.
                    for (int nRowIndex = 0; nRowIndex < game.RowCount; nRowIndex++)
                    {
                        int nStickyIndex = -1;
                        bool bStrickySymbol = game.Reels[nReelIndex].isStickyPos(nRowIndex, out nStickyIndex);
                        if (!bStrickySymbol)
                        {
                            continue;
                        }
                        int deckIndex = game.RowCount * nReelIndex + nRowIndex;
                        int symbolIdx = getRandomSmallSymbolID();
                        deck[deckIndex] = symbolIdx;
                    }
                }
            }
            return deck;
        }

        // 从一些普通出块中选
        private static void ModifyTestDeck(ref List<int> deck)
        {
            // Does nothing when RELEASE_VERSION is set. Otherwise, on a 3-row deck it forces the
            // top cell of reels 0 to 3 (indices 0, 3, 6 and 9) to fixed symbols.
            if (OldLevelCommonFunc.RELEASE_VERSION)
            {
                return;
            }
            SlotsGame game = SlotsGame.instance;
            if (game.RowCount == 3)
            {
                deck[0] = 12;
                deck[3] = 11;
                deck[6] = 11;
                deck[9] = 11;
            }
        }

        // 随机选一个图案作为Sticky Wolf位置兜底
        private static int getRandomSmallSymbolID()
        {
            // Picks uniformly among four fixed IDs; Range(0, 4) yields 0..3.
            int[] nsids = new int[] { 2, 3, 5, 8 };
            int nlength = nsids.Length;
            int randomIndex = UnityEngine.Random.Range(0, nlength);
            int nRandomSymbolId = nsids[randomIndex];
            return nRandomSymbolId;
        }

        public static bool isReelCanStartDeck(int nReelID)
        {
            SlotsGame game = SlotsGame.instance;
            SlotsReel reel = game.Reels[nReelID];
            // Inspects the last of the reel's shown symbols, meaning the rows plus the added
            // symbols. The start is allowed only when that symbol's tag is neither scatter12 nor
            // scatter22, and success also sets m_bHasStartDectFlag.
            int nShowSymbolCount = reel.m_nReelRow + reel.m_nAddSymbolNums;
            int sid = reel.m_curSymbolIds[nShowSymbolCount - 1];

            string sMaskKindTag = SlotsGame.instance.GetSymbol(sid).m_strKindTag;
            if ((sMaskKindTag != "scatter12") && (sMaskKindTag != "scatter22"))
            {
                reel.m_bHasStartDectFlag = true;
                return true;
            }
            return false;
        }

        // tempest 能否stop当前列
        public static bool isStopReel(int nReelIndex)
        {
            SlotsGame game = SlotsGame.instance;
            bool bFreeSpin = game.gameResult.InFreeSpin();
            // Outside free spins this always returns false.
            if (!bFreeSpin)
            {
                return false;
            }
            // 如果只有一个格子是空的，无法stop
            bool bIsFull = true;
            // Checks only even rows, the upper cell of each two-row pair. With 6 rows that is 0, 2
            // and 4, and the reel can stop only when all three are sticky.
            for(int nIndex=0; nIndex < game.RowCount; nIndex += 2)
            {
                int nStickyIndex;
                bool bStrickySymbol = game.Reels[nReelIndex].isStickyPos(nIndex, out nStickyIndex);
                if (!bStrickySymbol)
                {
                    bIsFull = false;
                    break;
                }
            }
            if (bIsFull)
            {
                return true;
            }
            return false;
        }

        public static void SetRandomSymbolToReel()
        {
            SlotsGame game = SlotsGame.instance;
            for (int i = 0; i < game.Reels.Count; ++i)
            {
                // Gives each reel a fresh array sized to its shown symbols before SetSymbolRandom
                // fills it.
                int nShowSymbolCount = game.Reels[i].m_nReelRow + game.Reels[i].m_nAddSymbolNums;
                game.Reels[i].m_curSymbolIds = new int[nShowSymbolCount];
                game.Reels[i].SetSymbolRandom();
            }
        }
        // 校正生成临时表，添加额外格子
        public static int checkBigSymbolIdx(int nReelIndex, int SymbolIdx, int nIndex)
        {
            // Row 0 has no cell above it, so its drawn symbol is returned unchanged.
            if (nIndex < 1)
            {
                return SymbolIdx;
            }
            SlotsGame game = SlotsGame.instance;
            SlotsReel reel = game.Reels[nReelIndex];
            // Looks at the symbol already placed just above. If it is a scatter, this cell becomes
            // the Normal symbol with that scatter's kind tag, continuing it over two cells. This
            // relies on m_curSymbolIds being filled from the top down.
            int sid = reel.m_curSymbolIds[nIndex - 1];
            SymbolType type = game.GetSymbol(sid).type;

            if (type == SymbolType.Scatter)
            {
                string tag = game.GetSymbol(sid).m_strKindTag;
                int newSid = game.GetSymbolIdByTypeAndKindTag(SymbolType.Normal, tag);
                return newSid; //新sid
            }
            return SymbolIdx;
        }
        // free game中恢复sticky wolf
        public static void recoverStickySymbols()
        {
            // Replays each saved key through stickyWolf with the recover flag set, so the list is
            // read but not grown. Example: key 14 with 6 rows is reel 2, row 2.
            SlotsGame game = SlotsGame.instance;
            List<int> listSticky = m_RedHatData.listStickyWildKey;
            for(int index=0; index < listSticky.Count; index++)
            {
                int nStickyKeyTemp = listSticky[index];
                int nReelIndex = nStickyKeyTemp / game.RowCount;
                int nRowIndex = nStickyKeyTemp % game.RowCount;
                stickyWolf(nReelIndex, nRowIndex, true);
            }
        }

        // ==========================模拟计算RTP和Simulation========
        public static void Simulation()
        {
            // game is fetched again after each base/free switch, so later spins run against
            // whatever m_slotsGame holds at that point.
            SlotsGame game = SlotsGame.instance;

            GameResult newResult = new GameResult();
            newResult.ResetGame(true);
            int nTotalBetTemp = SceneSlotGame.instance.m_nTotalBet;
            // The total bet is forced to 1 for the run, so wins come out in units of the bet. This
            // also makes SaveRedHatData return without writing and sends stickyWolf down its
            // data-only branch, since both test for bets under 10.
            SceneSlotGame.instance.m_nTotalBet = 1;
            enumReturnRateTYPE enumTypeTemp = game.m_enumReturnRateType;
            newResult.TestSymbols.Clear();
            int nSymbolLength = game.Symbols.Count;
            // TestSymbols gets three more entries than there are symbols and is indexed by symbol
            // index when CheckSpinWin records hits.
            for (int i = 0; i < nSymbolLength + 3; i++)
            {
                newResult.TestSymbols.Add(new TestWinItem(i));
            }

            newResult.TestLines.Clear();
            for (int i = 0; i < game.Lines.Count; i++)
            {
                newResult.TestLines.Add(new TestWinItem(i));
            }

            ///// MOBILE //////////////
            enumReturnRateTYPE nSimulationType = game.m_enumSimRateType;
            // A simulation type of enumReturnType_Null selects a mixed run across several
            // return-rate types, with the choice tables starting on Normal.
            m_enumSimuType = nSimulationType;
            m_bSimulationFlag = true;

            enumReturnRateTYPE enumTempType = nSimulationType;
            enumReturnRateTYPE enumNewType = nSimulationType;
            bool bTest = false;
            if (nSimulationType == enumReturnRateTYPE.enumReturnType_Null)
            {
                enumNewType = enumReturnRateTYPE.enumReturnType_Normal;
                bTest = true;
            }

            game.m_enumReturnRateType = enumNewType;
            ChoiceCommonFunc.CreateChoice();

            newResult.m_TestNonLineWinItem.Hit = 0;
            newResult.m_TestNonLineWinItem.WinGold = 0;
            Array.Clear(newResult.m_TestWin0Nums, 0, newResult.m_TestWin0Nums.Length);
            //////////////////////////
            int nSimulationCount = game.m_SimulationCount;
            // The mixed run splits the spin count into sevenths: one share each for Rate300,
            // Rate140 and Normal, and two each for Rate50 and Rate70. Each counter is tested with
            // >= 0, so each share runs one spin longer. Example: 700 spins give 100 per share, and
            // Rate300 covers 101 spins.
            int nAverageNum = nSimulationCount / 7;
            int nAdd50Num = (int)(nAverageNum * 2f);
            int nAdd140Num = nAverageNum;
            int nAddNormalNum = nAverageNum;
            int nAdd300Num = nAverageNum;
            int nAdd70Num = nAverageNum * 2;

            int nZeroWinStartNum = 0;
            int nIndex = 0;
            // Keeps spinning past m_SimulationCount until no free spins remain, so a started
            // free-spin round always completes.
            for (nIndex= 0; nIndex < nSimulationCount || newResult.HasFreeSpin(); nIndex++)
            {
                if (bTest)
                {
                    enumTempType = enumNewType;
                    if (nAdd300Num >= 0)
                    {
                        nAdd300Num--;
                        enumNewType = enumReturnRateTYPE.enumReturnType_Rate300;
                    }
                    else if (nAdd140Num >= 0)
                    {
                        nAdd140Num--;
                        enumNewType = enumReturnRateTYPE.enumReturnType_Rate140;
                    }
                    else if (nAddNormalNum >= 0)
                    {
                        nAddNormalNum--;
                        enumNewType = enumReturnRateTYPE.enumReturnType_Normal;
                    }
                    else if (nAdd50Num >= 0)
                    {
                        nAdd50Num--;
                        enumNewType = enumReturnRateTYPE.enumReturnType_Rate50;
                    }
                    else if (nAdd70Num >= 0)
                    {
                        nAdd70Num--;
                        enumNewType = enumReturnRateTYPE.enumReturnType_Rate70;
                    }
                    else
                    {
                        enumNewType = enumReturnRateTYPE.enumReturnType_Normal;
                    }

                    // The choice tables are rebuilt only when the rate type actually changes.
                    if (enumNewType != enumTempType)
                    {
                        game.m_enumReturnRateType = enumNewType;
                        ChoiceCommonFunc.CreateChoice();
                        enumTempType = enumNewType;
                    }
                }

                ChoiceCommonFunc.RefreshReelSymbolID();
                // When Spin returns true, the reels' sticky symbols are reset before the next deck
                // is drawn.
                bool bSpin = newResult.Spin();
                // 通过信息统计
                if (bSpin)
                {
                    // 重置Sticky
                    game.resetStickySymbols();
                }

                bool bInFreeSpinFlag = newResult.InFreeSpin();
                List<int> deck = game.GetDeck(bInFreeSpinFlag);

                newResult = game.CheckSpinWin(deck, newResult, true);

                // Every spin taken while a free-spin total exists counts toward FreeSpinCount.
                if (newResult.FreeSpinTotalCount > 0)
                {
                    newResult.FreeSpinCount++;
                }



                // Wins under 0.000001 count as zero. A streak of zero-win spins is recorded only
                // when a later winning spin ends it.
                if (newResult.SpinWin < 0.000001f)
                {
                    nZeroWinStartNum++;
                }
                else
                {
                    // 检查是否连续写0
                    if (nZeroWinStartNum > 0)
                    {
                        int nArrayLength = newResult.m_TestWin0Nums.Length;
                        // A streak at least as long as the array increments only the last bucket;
                        // a shorter one increments every bucket up to its length. Example: 3 zero
                        // spins with 10 buckets add one each to buckets 0, 1 and 2.
                        if (nZeroWinStartNum >= nArrayLength)
                        {
                            newResult.m_TestWin0Nums[nArrayLength - 1]++;
                        }
                        else
                        {
                            for (int i = 0; i <= (nZeroWinStartNum - 1); i++)
                            {
                                newResult.m_TestWin0Nums[i]++;
                            }
                        }

                        nZeroWinStartNum = 0;
                    }

                }

                // 假设是非此出，重置
                bool bRetriggerFreeSpin = false;
                // Entering free spins through the flag and leaving them once FreeSpinCount reaches
                // FreeSpinTotalCount both switch the level layout. That switch is why the game and
                // its choice tables are refreshed below.
                if (m_bSimuNeedBaseToFree)
                {
                    m_bSimuNeedBaseToFree = false;
                    SceneSlotGame.instance.m_uiRedHatLevel.BaseGameToFreeGame();
                    bRetriggerFreeSpin = true;
                }

                if (newResult.FreeSpinTotalCount > 0 && newResult.FreeSpinCount >= newResult.FreeSpinTotalCount)
                {
                    SceneSlotGame.instance.m_uiRedHatLevel.FreeGameToBaseGame();
                    bRetriggerFreeSpin = true;
                }

                // 假设转bonus或转base 
                if (bRetriggerFreeSpin)
                {
                    // 重新刷新game
                    game = SceneSlotGame.instance.m_slotsGame;
                    game.m_enumReturnRateType = enumNewType;
                    ChoiceCommonFunc.CreateChoice();
                    // resultTest is pointed at the running result after each switch.
                    game.resultTest = newResult;
                }
            }

            Debug.Log("------m_mapFullCoinFreeSpins--------");
            int nTotalSpins = 0;
            int nFullNum = 0;
            // Sums full collects and their banked spins over all sticky types for the log; the
            // statistics are then cleared.
            foreach (int nFulkID in m_mapFullCoinFreeSpins.Keys)
            {
                SimuParam nFullSpins = m_mapFullCoinFreeSpins[nFulkID];
                Debug.Log(nFulkID + " --- " + nFullSpins.nTotalTimes + " --- " + nFullSpins.nTotalFreeSpins);
                nTotalSpins += nFullSpins.nTotalFreeSpins;
                nFullNum += nFullSpins.nTotalTimes;
            }
            Debug.Log("---nFullNum --- nTotalSpins --- " + nFullNum + " --- " + nTotalSpins);
            Debug.Log("-------end----------");
            m_mapFullCoinFreeSpins.Clear();

            Debug.Log("----m_nTotalScatterFreeSpins3x5-----: " + m_nTotalScatterFreeSpins3x5);
            Debug.Log("----m_nTotalScatterFreeSpins6x5-----: " + m_nTotalScatterFreeSpins6x5);
            m_nTotalScatterFreeSpins3x5 = 0;
            m_nTotalScatterFreeSpins6x5 = 0;

            m_enumSimuType = nSimulationType;
            m_bSimulationFlag = false;
            // m_SimulationCount is overwritten with the number of spins actually run, including
            // the free-spin tail.
            game.m_SimulationCount = nIndex;
            game.resultTest = newResult;
            // The player's bet saved at the start is put back.
            SceneSlotGame.instance.m_nTotalBet = nTotalBetTemp;
            game.m_enumReturnRateType = enumTypeTemp;
            // The last assignment leaves the rate type at Normal before the choice tables are
            // rebuilt for it.
            game.m_enumReturnRateType = enumReturnRateTYPE.enumReturnType_Normal;
            ChoiceCommonFunc.CreateChoice();
        }
    }
}
