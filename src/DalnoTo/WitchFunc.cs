/*
 * Static helpers for a witch-themed slot level. They build the result deck, a flat list indexed as
 * RowCount * reel + row, and adjust it after each draw. During respins they turn landed magic
 * balls into sticky symbols, save that sticky state to disk and rebuild it on load, and add up
 * ball values into a non-line win. GetDeck draws every cell from its reel's weighted choice, then
 * runs the wild stacking, scatter removal, 12-ball thinning and one-scatter passes in that order.
 * CheckStickyMagicBallWitch records new stickies in m_WitchData.mapSticky and calls SaveWitchData;
 * initStickyMagicBallInfoFromDBdata reads that map back after a restart. The static fields at the
 * end, chiefly m_bFreeReSpinFlag, m_WitchData and the spine effect map, are shared by every method
 * and every caller.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Rendering;

using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace DalnoTo
{
    /// <summary>
    /// Every field is static, so the instance made by the empty constructor carries no state; all
    /// callers share one set of values.
    /// </summary>
    public class WitchFunc
    {
        public WitchFunc()
        {
        }

        /// <summary>
        /// Loads m_WitchData with BinaryFormatter from the same path that SaveWitchData writes. If
        /// no file exists, it first tries to create one by saving the current in-memory data.
        /// SaveWitchData does nothing when the total bet is below 10, so the file can still be
        /// missing; the method then returns false. It also returns false when the stored object
        /// does not cast to WitchData.
        /// </summary>
        public static bool ReadWitchData()
        {
            string fileName = "WitchData";
            BinaryFormatter bf = new BinaryFormatter();
            // This path is built the same way in SaveWitchData, and the two must stay identical or
            // the saved data will never be read back. The ".txt" extension is only part of the
            // name; the content is binary.
            string dataPath = Application.persistentDataPath + "/" + fileName + ".txt";
            bool isExists = File.Exists(dataPath);
            if (!isExists)
            {
                // Writes the data currently in memory, which may be the default WitchData created
                // by the field initializer.
                SaveWitchData();
                if (!File.Exists(dataPath))
                {
                    return false;
                }
            }

            using FileStream stream = File.Open(dataPath, FileMode.Open);
            // The "as" cast gives null instead of throwing when the stream holds some other type,
            // which is what the null check below relies on.
            m_WitchData = (bf.Deserialize(stream) as WitchData);
            stream.Close();
            if (m_WitchData == null)
            {
                Debug.Log("--------error!!------");
                return false;
            }
            return true;
        }

        public static void SaveWitchData()
        {
            // Uses the same bet threshold of 10 as GetDeck and ModifyTestDeck, so low-bet play
            // never writes sticky state.
            if (SceneSlotGame.instance.m_nTotalBet < 10)
            {
                return;
            }

            SlotsGame slot = SlotsGame.instance;
            int nCurBetLevelID = (int)slot.m_enumLevelType;

            string fileName = "WitchData";
            string dataPath = Application.persistentDataPath + "/" + fileName + ".txt";
            BinaryFormatter bf = new BinaryFormatter();

            // OpenOrCreate opens an existing file or creates a new one, so the first save needs no
            // separate existence check.
            FileStream stream = File.Open(dataPath, FileMode.OpenOrCreate);
            // Each save stamps the version and the current level type, as an int, into the data
            // before writing it.
            m_WitchData.nVersion = 1;
            m_WitchData.nLevelID = nCurBetLevelID;
            bf.Serialize(stream, m_WitchData);
            stream.Close();
        }


        /// <summary>
        /// Thins out new magic balls once enough are already sticky. It counts the sticky balls on
        /// all reels. Then it visits each non-sticky cell that holds a ball and replaces it with a
        /// random id from 0 to 4 with probability nProb * count percent. When a ball is kept, the
        /// count goes up by one, so each later ball is more likely to be removed. Example: 12
        /// sticky with nProb 3 gives a 36% chance; if that ball stays, the next one sees 13 and a
        /// 39% chance.
        /// </summary>
        public static void CheckDeckBallNum12(ref List<int> deck)
        {
            int nTotalMagicBallNum = 0;
            SlotsGame slot = SlotsGame.instance;
            for (int i = 0; i < slot.Reels.Count; i++)
            {
                nTotalMagicBallNum += slot.Reels[i].m_listStickySymbol.Count;
            }

            if (m_bFreeReSpinFlag)
            {
                int nPos;
                // Row 0 of reel 1 is where the 3x3 big symbol sits. The loop above already counted
                // that sticky once, so adding 8 makes it weigh as nine cells in total.
                bool bSticky = SlotsGame.instance.Reels[1].isStickyPos(0, out nPos);
                if (bSticky)
                {
                    nTotalMagicBallNum += 8;
                }
            }

            // Below 12 sticky balls the deck is left as drawn.
            if (nTotalMagicBallNum < 12)
            {
                return;
            }

            // In a free respin the base rate doubles to 6, so 12 sticky balls give 72%, and 17
            // give 102%, which removes the ball every time because the roll is at most 99.
            int nProb = 3;
            if (m_bFreeReSpinFlag)
            {
                nProb = 6;
            }

            bool bGrandExist = false;
            if (SceneSlotGame.instance.m_uiWitchLevel.m_bUnlockGrandJackpotFlag)
            {
                bGrandExist = true;
            }

            for (int i = 0; i < slot.Reels.Count; i++)
            {
                // In a free respin, reels 1 to 3 are covered by the big symbol, so their cells are
                // not checked.
                if (m_bFreeReSpinFlag && (i == 1 || i == 2 || i == 3))
                {
                    continue;
                }


                for (int j = 0; j < slot.RowCount; j++)
                {
                    // For example, with RowCount 4, reel 2 row 1 maps to index 9.
                    int nPos = slot.RowCount * i + j;

                    int nTempPos;
                    // Cells that are already sticky are skipped, because CheckStickyMagicBallWitch
                    // empties them anyway.
                    bool bSticky = SlotsGame.instance.Reels[i].isStickyPos(j, out nTempPos);
                    if (bSticky)
                    {
                        continue;
                    }

                    int nSymbolID = deck[nPos];
                    SymbolType nSymbolType = SlotsGame.instance.GetSymbol(nSymbolID).type;
                    bool bIsMagicBall = nSymbolType == SymbolType.WitchMagicBall;
                    if (!bIsMagicBall)
                    {
                        continue;
                    }

                    // The int overload of Random.Range excludes the max, so the roll is 0 to 99
                    // and the comparison below gives exactly nProbValue percent.
                    int nValue = UnityEngine.Random.Range(0, 100);
                    int nProbValue = nProb * nTotalMagicBallNum;
                    // When the grand jackpot is still locked and the count is exactly 14, the ball
                    // is always removed. A ball kept at a count of 13 raises the count to 14, so
                    // the next ball found is removed for sure.
                    if (!bGrandExist && nTotalMagicBallNum == 14)
                    {
                        nProbValue = 100;
                    }

                    if (nValue < nProbValue)
                    {
                        deck[nPos] = UnityEngine.Random.Range(0, 5);
                    }
                    else
                    {
                        // The count only grows for kept balls, so the increasing chance depends on
                        // the order cells are visited: reel by reel, then row by row.
                        nTotalMagicBallNum = nTotalMagicBallNum + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Stacks wilds vertically. On a passing roll it picks one wild at random from rows 1 and
        /// below on any reel. It then turns the cell above into a wild, and sometimes the cell
        /// above that as well.
        /// </summary>
        public static void CheckDeckChangeWitch23(ref List<int> deck)
        {
            int triggerProbability = 60;
            int rndVal = UnityEngine.Random.Range(0, 100);
            // rndVal runs from 0 to 99 and the method continues when it is 60 or less, so the pass
            // runs on 61 of the 100 values.
            if (rndVal > triggerProbability)
            {
                return;
            }
            List<int> availablePositions = new List<int>();
            for (int i = 0; i < SlotsGame.instance.Reels.Count; ++i)
            {
                // Row 0 is left out so that aValPos - 1 always stays on the same reel.
                for (int j = 1; j < SlotsGame.instance.RowCount; ++j)
                {
                    int deckPos = SlotsGame.instance.RowCount * i + j;
                    int symbolID = deck[deckPos];
                    Symbol symbol = SlotsGame.instance.GetSymbol(symbolID);
                    if (symbol.type == SymbolType.Wild)//same as wildID
                    {
                        availablePositions.Add(deckPos);
                    }
                }
            }
            int size = availablePositions.Count;
            if (size == 0)
            {
                return;
            }
            // scatterId holds the index returned for SymbolType.Wild; the cells written below get
            // the wild id.
            int scatterId = SlotsGame.instance.GetSymbolIdxByType(SymbolType.Wild);
            int tmpVal = UnityEngine.Random.Range(0, size);
            int aValPos = availablePositions[tmpVal];
            // Example with RowCount 4: position 6 is reel 1 row 2. Row 1, at index 5, becomes
            // wild, and index 4 is the candidate for row 0.
            int row = aValPos % SlotsGame.instance.RowCount;
            deck[aValPos - 1] = scatterId; //for it to be 2nd row
            // triggerProbability * m_fWitch3Prob is 60 * 0.8 = 48. So a roll below 48 that picked
            // a wild in row 2 gives a stack of three. Any other passing roll gives a stack of two.
            if (rndVal < triggerProbability * m_fWitch3Prob && row == 2)
            {
                deck[aValPos - 2] = scatterId; //for it to be 1st row
            }
        }


        // if Witch，有6个Ball，则删除Scatter。
        public static void CheckDeck6BallNoScatter(ref List<int> deck)
        {
            // Makes two passes. The first counts magic balls and records every scatter position in
            // the same scan. The second runs only when there are 6 or more balls and overwrites
            // each recorded scatter with a random id from 0 to 4. A deck with five balls keeps all
            // its scatters.
            List<int> scatterPos = new List<int>();
            int nTotalMagicBallNum = 0;

            for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
            {
                for (int j = 0; j < SlotsGame.instance.RowCount; j++)
                {
                    int nPos = SlotsGame.instance.RowCount * i + j;
                    int nSymbolID = deck[nPos];
                    if (SlotsGame.instance.GetSymbol(nSymbolID).type == SymbolType.WitchMagicBall)
                    {
                        nTotalMagicBallNum += 1;
                    }

                    if (SlotsGame.instance.GetSymbol(nSymbolID).type == SymbolType.Scatter)
                    {
                        scatterPos.Add(nPos);
                    }
                }
            }
            if (nTotalMagicBallNum < 6)
            {
                return;
            }

            for (int i = 0; i < scatterPos.Count; i++)
            {
                int nPos = scatterPos[i];
                int nValue = UnityEngine.Random.Range(0, 5);
                deck[nPos] = nValue;
            }
            scatterPos.Clear();

        }



        //  /----bFreeSpinFlag == true: FreeSpin
        //  \----bFreeSpinFlag == false && m_bFreeReSpinFlag == true: Respin
        public static List<int> GetDeck(bool bFreeSpinFlag)
        {
            SlotsGame slot = SlotsGame.instance;

            // The special layout is used for a free spin or a free respin, but never when the
            // total bet is below 10.
            bool bSpecialRuleFlag = false;
            if (bFreeSpinFlag || m_bFreeReSpinFlag)
            {
                bSpecialRuleFlag = true;
            }

            if (SceneSlotGame.instance.m_nTotalBet < 10)
            {
                bSpecialRuleFlag = false;
            }

            List<int> retVal = new List<int>();
            for (int i = 0; i < slot.Reels.Count; i++)
            {
                for (int j = 0; j < slot.RowCount; j++)
                {
                    int nTmpVal = -1;
                    int symbolID = -1;

                    // Under the special layout, reels 2 and 3 are filled entirely with the
                    // Big3_other filler. Reel 1 gets one big symbol in row 0 and filler in its
                    // other rows. All other reels draw normally.
                    if (bSpecialRuleFlag)
                    {
                        if (i == 2 || i == 3)
                        {
                            symbolID = slot.GetSymbolIdxByType(SymbolType.Big3_other);
                        }
                        else if (i == 1)
                        {
                            if (j == 0)
                            {
                                // A weighted draw: a random value in [0, ValueTotal) is passed to
                                // Choice, which maps it to a symbol id by the reel's weights.
                                nTmpVal = UnityEngine.Random.Range(0, slot.choice[i].ValueTotal);
                                int nTempID = slot.choice[i].Choice(nTmpVal);
                                string nKindTag = slot.GetSymbol(nTempID).m_strKindTag;
                                // The big symbol's kind follows a normal draw from reel 1's
                                // weights. It is the Big3_1_1 variant that shares that drawn
                                // symbol's kind tag.
                                symbolID = slot.GetSymbolIdByTypeAndKindTag(SymbolType.Big3_1_1, nKindTag);
                            }
                            else
                            {
                                symbolID = slot.GetSymbolIdxByType(SymbolType.Big3_other);
                            }
                        }
                        else
                        {
                            nTmpVal = UnityEngine.Random.Range(0, slot.choice[i].ValueTotal);
                            symbolID = slot.choice[i].Choice(nTmpVal);
                        }
                    }
                    else
                    {
                        nTmpVal = UnityEngine.Random.Range(0, slot.choice[i].ValueTotal);
                        symbolID = slot.choice[i].Choice(nTmpVal);
                    }

                    retVal.Add(symbolID);
                }
            }

            // This case is reached only by a free spin at a bet below 10. The symbol drawn at reel
            // 1 row 0 (index RowCount) is copied over reel 1's lower rows and all of reels 2 and
            // 3. Example with RowCount 4: indexes 5 to 15 all take the value at index 4.
            if (bFreeSpinFlag && !bSpecialRuleFlag)
            {
                int nBig3Pos = slot.RowCount;
                for (int i = 0; i < slot.Reels.Count; i++)
                {
                    for (int j = 0; j < slot.RowCount; j++)
                    {
                        int nPos = slot.RowCount * i + j;
                        if (i == 2 || i == 3 || (i == 1 && j != 0))
                        {
                            retVal[nPos] = retVal[nBig3Pos];
                        }
                    }
                }
            }


            // The order of these passes matters. Wilds are stacked first. Scatter removal then
            // counts the balls in the finished draw. Ball thinning runs only in a respin or free
            // respin. The one-scatter-per-reel rule is applied last, so it sees the final deck.
            CheckDeckChangeWitch23(ref retVal);

            CheckDeck6BallNoScatter(ref retVal);


            if (slot.gameResult.InReSpin() || m_bFreeReSpinFlag)
            {
                CheckDeckBallNum12(ref retVal);
            }

            bool isOneScatterInReel = LevelCommonFunctions.isOnlyOneScatterInReel(slot.m_enumLevelType);
            if (!isOneScatterInReel)
            {
                return retVal;
            }

            LevelCommonFunctions.CheckDeckOneScatterInReel(ref retVal);

            return retVal;
        }

        /// <summary>
        /// Forces magic balls into deck indexes 3, 4 and 5. It does nothing when RELEASE_VERSION is
        /// set or the bet is below 10. Which cells these are depends on RowCount: with 4 rows,
        /// index 3 is reel 0's last row and indexes 4 and 5 are reel 1's first two rows.
        /// </summary>
        private static void ModifyTestDeck(ref List<int> deck)
        {
            if (OldLevelCommonFunc.RELEASE_VERSION)
            {
                return;
            }

            if (SceneSlotGame.instance.m_nTotalBet < 10)
            {
                return;
            }


            SlotsGame slot = SlotsGame.instance;

            int nSymbolID = slot.GetSymbolIdxByType(SymbolType.WitchMagicBall);

            deck[3] = nSymbolID;
            deck[4] = nSymbolID;
            deck[5] = nSymbolID;
        }

        /// <summary>
        /// Stops every tracked sticky ball animation and empties the map. The map is keyed by deck
        /// position and filled with Dictionary.Add, which throws on a duplicate key. So it must be
        /// cleared before stickies are registered again at the same positions.
        /// </summary>
        public static void stopAllStickyMagicBallSpineEffect()
        {
            foreach (SpineEffect spineAnimation in m_mapStickyMagicBallSpineEffects.Values)
            {
                spineAnimation.StopActiveAnimation();
            }
            m_mapStickyMagicBallSpineEffects.Clear();
        }

        /// <summary>
        /// Prepares to release stickies. It stops their effects and empties the in-memory sticky
        /// map; nothing is saved here. Then, for each sticky that has a game object, it copies that
        /// object back into the reel cell at the sticky's row. The reels' m_listStickySymbol lists
        /// are not changed by this method.
        /// </summary>
        public static void preUnStickySymbols()
        {
            stopAllStickyMagicBallSpineEffect();
            m_WitchData.mapSticky.Clear();

            SlotsGame slot = SlotsGame.instance;
            for (int i = 0; i < slot.Reels.Count; i++)
            {
                int nNum = slot.Reels[i].m_listStickySymbol.Count;
                if (nNum == 0)
                {
                    continue;
                }
                for (int j = 0; j < nNum; j++)
                {
                    // Stickies added by the simulation path of CheckStickyMagicBallWitch have no
                    // game object, so they are skipped here.
                    if (slot.Reels[i].m_listStickySymbol[j].m_goSymbol == null)
                    {
                        continue;
                    }

                    GameObject goSymbol = slot.Reels[i].m_listStickySymbol[j].m_goSymbol;
                    int nReelPos = slot.Reels[i].m_listStickySymbol[j].m_nReelPos;
                    // A fresh copy is placed in the reel, and the sticky object under the sticky
                    // container is left where it is.
                    GameObject go = GameObject.Instantiate(goSymbol);

                    go.transform.SetParent(slot.Reels[i].tr);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = slot.Reels[i].SymbolPos[nReelPos];
                    // The empty filler currently in that cell goes back to the pool before the
                    // copy takes its place, so the reel's Symbols entry and the pool stay
                    // consistent.
                    SymbolObjectPool.Unspawn(slot.Reels[i].Symbols[nReelPos]);
                    slot.Reels[i].Symbols[nReelPos] = go;
                }
            }
        }

        /// <summary>
        /// Restarts each tracked sticky ball with the MagicBallWin animation. The loop flag is
        /// passed through; CheckStickyMagicBallWitch passes true when a respin round completes.
        /// </summary>
        public static void playAllStickyMagicBallSpineEffect(bool bLoop)
        {
            foreach (SpineEffect spineAnimation in m_mapStickyMagicBallSpineEffects.Values)
            {
                spineAnimation.StopActiveAnimation();
                spineAnimation.PlayActiveAnimation(enumSpinAnimationType.EnumSpinType_MagicBallWin, bLoop, 1.0f);
            }
        }


        /// <summary>
        /// Clears only the latch that CheckWitch3X3BigSymbol uses to allow one big symbol.
        /// </summary>
        public static void resetWitchParam()
        {
            m_bCanDropBigSymbolFlag = false;
        }

        /// <summary>
        /// Rebuilds sticky balls from the saved map after a restart. Keys are deck positions as
        /// strings. Values have the form "symbolId/coinValue". For each entry, it spawns the ball's
        /// prefab on the sticky container, restores its value display, and registers it on its
        /// reel. It then puts an empty filler in the reel cell underneath.
        /// </summary>
        public static void initStickyMagicBallInfoFromDBdata()
        {
            SlotsGame slot = SlotsGame.instance;
            int nEmptyID = slot.GetSymbolIdxByType(SymbolType.Big3_other);
            int nRowCount = slot.RowCount;
            int nCurBetLevelID = (int)slot.m_enumLevelType;

            bool bSuccess = ReadWitchData();
            if (!bSuccess)
            {
                Debug.Log("-------error!!---ReadWitchData-----");
                return;
            }

            Dictionary<string, string> mapStick = m_WitchData.mapSticky;
            if (mapStick == null)
            {
                return;
            }

            
            bool bRemoveFlag = false;

            bool bFreeSpin = slot.gameResult.InFreeSpin();
            int nMagicBallID = slot.GetSymbolIdByTypeAndKindTag(SymbolType.Big3_1_1, "MagicBall");
            int nNormalMagicBallID = slot.GetSymbolIdxByType(SymbolType.WitchMagicBall);
            // Outside a free spin, a big magic ball saved at reel 1 row 0 is split into normal
            // balls on every cell of reels 1 to 3. With RowCount 4 that is 12 entries, at
            // positions 4 to 15, each carrying the big ball's value string. Dictionary.Add throws
            // if any of those keys is already present.
            if (!bFreeSpin)
            {
                int nGrandKey = slot.RowCount;
                string sKey = nGrandKey.ToString();
                if (mapStick.ContainsKey(sKey))
                {
                    string sValue = mapStick[sKey];
                    int nWitchSymbolID = -1;
                    string[] arrayValue = sValue.Split('/');
                    // An empty id field leaves the id at -1.
                    if (arrayValue[0] != string.Empty)
                    {
                        nWitchSymbolID = int.Parse(arrayValue[0]);
                    }
                    // The saved value must contain a '/'; otherwise index 1 does not exist.
                    string strInfo = arrayValue[1];

                    if (nWitchSymbolID == nMagicBallID)
                    {
                        bRemoveFlag = true;
                        mapStick.Remove(sKey);

                        for (int i = 1; i <= 3; i++)
                        {
                            for (int j = 0; j < slot.RowCount; j++)
                            {
                                int nPos = slot.RowCount * i + j;
                                string sFirstStr = nPos.ToString();
                                string sSecondStr = nNormalMagicBallID.ToString() + "/" + strInfo;
                                mapStick.Add(sFirstStr, sSecondStr);
                            }
                        }
                    }

                }
            }
   

            // The position is decoded as reel = pos / RowCount and row = pos % RowCount. Example
            // with RowCount 4: key "9" is reel 2, row 1.
            foreach (string sKey in mapStick.Keys)
            {
                int nPos = int.Parse(sKey);
                int nXPos = nPos / nRowCount;
                int nYPos = nPos % nRowCount;

                string sValue = mapStick[sKey];
                string strInfo = string.Empty;
                int nCoinValue = 0;
                int nWitchSymbolID = -1;

                string[] arrayValue = sValue.Split('/');
                if (arrayValue[0] != string.Empty)
                {
                    nWitchSymbolID = int.Parse(arrayValue[0]);
                }
                if (arrayValue[1] != string.Empty)
                {
                    nCoinValue = int.Parse(arrayValue[1]);
                }

                SymbolType nSymbolType = SlotsGame.instance.GetSymbol(nWitchSymbolID).type;
                Symbol symbol = SlotsGame.instance.GetSymbol(nWitchSymbolID);
                GameObject goSticky = SymbolObjectPool.Spawn(symbol.prfab);
                // The indexer throws when the spawned object is not registered in
                // m_mapWitchMagicBallInfo, so the ball prefab must be one the pool registers.
                WitchMagicBallSymbolInfo infoObj = SymbolObjectPool.m_mapWitchMagicBallInfo[goSticky];

                // A positive number is a coin amount. Zero or a negative number is read as an
                // enumWitchBallBonusType value, and only MINI, MINOR and MAJOR get a display name.
                if (nCoinValue > 0)
                {
                    infoObj.m_MagicBallData.m_nCoinValue = nCoinValue;
                }
                else
                {
                    switch((enumWitchBallBonusType) nCoinValue)
                    {
                        case enumWitchBallBonusType.enumBonusType_MINI:
                            strInfo = "MINI";
                            break;
                        case enumWitchBallBonusType.enumBonusType_MINOR:
                            strInfo = "MINOR";
                            break;
                        case enumWitchBallBonusType.enumBonusType_MAJOR:
                            strInfo = "MAJOR";
                            break;
                        default:
                            break;

                    }

                    infoObj.m_MagicBallData.m_strBallBonusName = strInfo;
                }
    
                // This new data object replaces infoObj's data, so its fields are the ones that
                // last. The coin value is kept only when positive and is 0 otherwise. The bonus
                // type is the raw number cast to the enum, and the name comes from the switch
                // above.
                WitchMagicBallData tmpdata = new WitchMagicBallData();
                tmpdata.m_nCoinValue = nCoinValue > 0 ? nCoinValue : 0;
                tmpdata.m_enumBallBonusType = (enumWitchBallBonusType)nCoinValue;
                tmpdata.m_strBallBonusName = strInfo;
                infoObj.m_MagicBallData = tmpdata;

                infoObj.m_bHasInitParam = true;
                infoObj.ShowMagicBallInfo();

                goSticky.transform.SetParent(SlotsGame.instance.m_goStickySymbolsDir.transform);
                goSticky.transform.localScale = Vector3.one;
                // The ball takes the world position of the reel's current symbol in that cell
                // before that symbol is replaced below.
                goSticky.transform.position = SlotsGame.instance.Reels[nXPos].Symbols[nYPos].transform.position;
                StickySymbol tmpSt = new StickySymbol(goSticky, nSymbolType, nYPos);
                SlotsGame.instance.Reels[nXPos].m_listStickySymbol.Add(tmpSt);
                // Applies the sticky stencil and sorting settings. This also advances the shared
                // sorting counter, so balls restored later draw above earlier ones.
                changeStickyNormalMagicBallInfo(goSticky);

                SpineEffect spineAnimation = goSticky.GetComponent<SpineEffect>();
                if (spineAnimation != null)
                {
                    spineAnimation.PlayActiveAnimation(false);
                    // Keyed by deck position. Any earlier entries must have been cleared, or Add
                    // throws on a repeat position.
                    m_mapStickyMagicBallSpineEffects.Add(nPos, spineAnimation);
                }

                int nEmptySymbolID = nEmptyID;
                Symbol symbolEmpty = SlotsGame.instance.GetSymbol(nEmptySymbolID);

                GameObject goEmptySticky = SymbolObjectPool.Spawn(symbolEmpty.prfab);

                goEmptySticky.transform.SetParent(SlotsGame.instance.Reels[nXPos].tr);
                goEmptySticky.transform.localScale = Vector3.one;
                goEmptySticky.transform.localPosition = SlotsGame.instance.Reels[nXPos].SymbolPos[nYPos];
                // The reel's existing symbol object goes back to the pool because it is replaced
                // by the filler.
                SymbolObjectPool.Unspawn(SlotsGame.instance.Reels[nXPos].Symbols[nYPos]);
                SlotsGame.instance.Reels[nXPos].Symbols[nYPos] = goEmptySticky;
            }

        }


        //分配deck后，查看是否需要将ball变为空符号，成为sticky symbol.
        //1. 将stickySymbol存入数据库，游戏重新开始后，从数据库load信息生成stickySymbol。2. 收集stick奖励
        public static bool CheckStickyMagicBallWitch(ref List<int> deck, ref GameResult result, bool bSimulationFlag)
        {

            // These result fields are cleared on every call, so the outcome flags reflect only
            // this spin.
            result.m_bRespinCompletedFlag = false;
            result.m_bRespinResetFlag = false;
            result.m_enumJackpotType = enumJackpotTYPE.enumJackpotType_NULL;
            result.m_fNonLineBonusWin = 0;
            bool bHasMagicBallFlag = false;

            bool bFirstResetAudio = true;

            int nEmptyID = SlotsGame.instance.GetSymbolIdxByType(SymbolType.Big3_other);
            for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
            {
                for (int j = 0; j < SlotsGame.instance.RowCount; j++)
                {
                    int nPos = SlotsGame.instance.RowCount * i + j;

                    int nTempPos;
                    // Cells that are already sticky become the empty filler in the deck and are
                    // not counted as new balls.
                    bool bIsStickyPos = SlotsGame.instance.Reels[i].isStickyPos(j, out nTempPos);
                    if (bIsStickyPos)
                    {
                        deck[nPos] = nEmptyID;
                        continue;
                    }

                    int nSymbolID = deck[nPos];
                    SymbolType nSymbolType = SlotsGame.instance.GetSymbol(nSymbolID).type;
                    bool bIsMagicBall = nSymbolType == SymbolType.WitchMagicBall;
                    // At reel 1 row 0, a Big3_1_1 whose kind tag matches the normal magic ball's
                    // kind tag also counts as a ball.
                    if (i == 1 && j == 0 && !bIsMagicBall)
                    {
                        if (nSymbolType == SymbolType.Big3_1_1)
                        {
                            string nTempKindTag = SlotsGame.instance.GetSymbol(nSymbolID).m_strKindTag;
                            if (nTempKindTag == SlotsGame.instance.GetSymbolByType(SymbolType.WitchMagicBall).m_strKindTag)
                            {
                                bIsMagicBall = true;
                            }
                           
                        }
                    }

                    // Every branch of this loop writes nEmptyID, so after it every deck entry is
                    // the filler. New balls live on only as sticky entries.
                    if (!bIsMagicBall)
                    {
                        deck[nPos] = nEmptyID;
                        continue;
                    }
                    bHasMagicBallFlag = true;

                    if (bSimulationFlag == false)
                    {
                        // The reset effect and sound play once per call, on the first new ball.
                        // The effect is removed after 2.9 seconds.
                        if (bFirstResetAudio)
                        {
                            bFirstResetAudio = false;
                            Vector2 effPos = new Vector2(0f, 0f);
                            enumEffectType resetEffectType = enumEffectType.EnumEffectType_ResetRespinEffect;
                            if (m_bFreeReSpinFlag)
                            {
                                resetEffectType = enumEffectType.EnumEffectType_ResetRespinEffect_FreeSpin;
                            }
                            EffectObj effObj = EffectObj.CreateAndShow(effPos, resetEffectType);
                            effObj.delayRemoveEffect(2.9f);
                            OldLevelAudioManager.PlayRespinReset();
                        }
                        // The landed symbol object itself is moved under the sticky container. It
                        // is not copied, and it keeps its world position.
                        GameObject goSymbol = SlotsGame.instance.Reels[i].Symbols[j];
                        goSymbol.transform.SetParent(SlotsGame.instance.m_goStickySymbolsDir.transform);
                        goSymbol.transform.localScale = Vector3.one;
                        goSymbol.transform.position = SlotsGame.instance.Reels[i].Symbols[j].transform.position;
                        StickySymbol tmpSt = new StickySymbol(goSymbol, nSymbolType, j);
                        SlotsGame.instance.Reels[i].m_listStickySymbol.Add(tmpSt);
                        changeStickyNormalMagicBallInfo(goSymbol);

                        SpineEffect spineAnimation = goSymbol.GetComponent<SpineEffect>();
                        if (spineAnimation != null)
                        {
                            spineAnimation.PlayActiveAnimation(false);
                            m_mapStickyMagicBallSpineEffects.Add(nPos, spineAnimation);
                        }


                        int nEmptySymbolID = nEmptyID;
                        Symbol symbolEmpty = SlotsGame.instance.GetSymbol(nEmptySymbolID);

                        GameObject goEmptySticky = SymbolObjectPool.Spawn(symbolEmpty.prfab);

                        goEmptySticky.transform.SetParent(SlotsGame.instance.Reels[i].tr);
                        goEmptySticky.transform.localScale = Vector3.one;
                        goEmptySticky.transform.localPosition = SlotsGame.instance.Reels[i].SymbolPos[j];
                        // Unlike initStickyMagicBallInfoFromDBdata, the old object is not
                        // unspawned here, because it now serves as the sticky ball.
                        SlotsGame.instance.Reels[i].Symbols[j] = goEmptySticky;

                        deck[nPos] = nEmptyID;
                    }
                    else
                    {
                        //模拟状态下，需要加入假的MagicBall
                        StickySymbol tmpSt = new StickySymbol(null, nSymbolType, j);
                        // A sticky with no game object is enough for the cell counts in
                        // isStickyPos, the collect check below and later spins.
                        SlotsGame.instance.Reels[i].m_listStickySymbol.Add(tmpSt);
                        deck[nPos] = nEmptyID;
                    }

                    deck[nPos] = nEmptyID;

                }
            }

            // Outside simulation, this pass adds up the value of every sticky on the board, both
            // old and new. In simulation it is skipped, so nNonLineWin stays 0.
            double nNonLineWin = 0;
            List<int> arrayCoinValue = new List<int>();


            if (bSimulationFlag == false)
            {
                for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
                {
                    for (int j = 0; j < SlotsGame.instance.RowCount; j++)
                    {
                        int nStickPos;
                        bool bSticky = SlotsGame.instance.Reels[i].isStickyPos(j, out nStickPos);
                        if (bSticky)
                        {
                            int nPos = SlotsGame.instance.RowCount * i + j;

                            StickySymbol symbol = SlotsGame.instance.Reels[i].m_listStickySymbol[nStickPos];
                            int nSymbolID = SlotsGame.instance.GetSymbolIdxByType(symbol.m_symbolType);
                            GameObject goSticky = symbol.m_goSymbol;
                            WitchMagicBallSymbolInfo infoObj = SymbolObjectPool.m_mapWitchMagicBallInfo[goSticky];

                            string strFirstStr = nSymbolID.ToString() + "/";
                            int nCoinValue = infoObj.m_MagicBallData.m_nCoinValue;
                            // A zero coin value marks a bonus ball. Its bonus type, cast to int,
                            // is used as the value, and each distinct type is listed once for the
                            // jackpot reset below.
                            if (nCoinValue == 0)
                            {
                                nCoinValue = (int)infoObj.m_MagicBallData.m_enumBallBonusType;
                                bool bHasExitFlag = arrayCoinValue.Contains(nCoinValue);
                                if (!bHasExitFlag)
                                {
                                    arrayCoinValue.Add(nCoinValue);
                                }
                            }
                            
                            // getBallCoinsByValue returns a non-negative value as it is and maps
                            // MINI, MINOR or MAJOR values to the current jackpot amounts.
                            double fValue = getBallCoinsByValue(nCoinValue);
                            nNonLineWin += fValue;
                            // In a free respin, the big ball at reel 1 row 0 pays eight more times
                            // its value, so it counts as nine balls. Example: a value of 50 adds
                            // 50 + 400 = 450.
                            if (m_bFreeReSpinFlag && i == 1 && j == 0)
                            {
                                nNonLineWin = nNonLineWin + 8 * fValue;
                            }

                            strFirstStr = nSymbolID.ToString() + "/" + nCoinValue.ToString();
                            // Positions already saved keep their first stored string. The win
                            // above has already been added, so skipping here does not change the
                            // sum.
                            if (m_WitchData.mapSticky.ContainsKey(nPos.ToString()))
                            {
                                continue;
                            }

                            m_WitchData.mapSticky.Add(nPos.ToString(), strFirstStr);

                        }
                    }
                }

                int nCurBetLevelID = (int)SlotsGame.instance.m_enumLevelType;
                // Saves after every non-simulation call; SaveWitchData itself still skips bets
                // below 10.
                SaveWitchData();

            }

            // Checks whether the board is full: every cell must be sticky. In a free respin, reels
            // 2 and 3 are skipped and only row 0 of reel 1 is checked, so the big ball stands for
            // the whole 3x3 block.
            bool bCollectFlag = true;
            for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
            {
                if (m_bFreeReSpinFlag && (i == 2 || i == 3))
                {
                    continue;
                }

                for (int j = 0; j < SlotsGame.instance.RowCount; j++)
                {
                    if (m_bFreeReSpinFlag && (i == 1 && j > 0))
                    {
                        break;
                    }

                    int nPos;
                    bool bSticky = SlotsGame.instance.Reels[i].isStickyPos(j, out nPos);
                    if (!bSticky)
                    {
                        bCollectFlag = false;
                        break;
                    }
                }

                if (!bCollectFlag)
                {
                    break;
                }
            }

            // A full board completes the respin with the grand jackpot type and the summed value.
            // The return value becomes false even if balls landed this spin.
            if (bCollectFlag)
            {
                result.m_bRespinCompletedFlag = true;
                bHasMagicBallFlag = false;
                result.m_enumJackpotType = enumJackpotTYPE.enumJackpotType_WitchGrand;
                result.m_fNonLineBonusWin = (float)nNonLineWin;
            }
            else
            {
                bool bHasReSpin = result.HasReSpin();

                // Otherwise the round ends only when no respin is pending and no new ball landed.
                // The summed value is paid then.
                if (!bHasReSpin && !bHasMagicBallFlag)
                {
                    result.m_fNonLineBonusWin = (float)nNonLineWin;
                    result.m_bRespinCompletedFlag = true;
                }
            }

            // A reset is requested exactly when new balls landed and the board is not full.
            result.m_bRespinResetFlag = bHasMagicBallFlag;

            if (result.m_bRespinCompletedFlag)
            {
                playAllStickyMagicBallSpineEffect(true);

                // The bonus types collected above are passed on so their jackpot values can be
                // reset.
                SceneSlotGame.instance.m_uiWitchLevel.resetJackPotValues(ref arrayCoinValue);
                arrayCoinValue.Clear();
            }

            return bHasMagicBallFlag;
        }
        
        /// <summary>
        /// For a non-negative value it returns the value itself. For the MINI, MINOR and MAJOR enum
        /// values it returns the matching jackpot amount. It returns 0 for any other negative
        /// value; the grand value is read but not returned by any case.
        /// </summary>
        private static double getBallCoinsByValue(int nValue)
        {
            double nMiniValue = SceneSlotGame.instance.m_uiWitchLevel.getWitchMiniValue();
            double nMinorValue = SceneSlotGame.instance.m_uiWitchLevel.getWitchMinorValue();
            double nMajorValue = SceneSlotGame.instance.m_uiWitchLevel.getWitchMajorValue();
            double nGrandValue = SceneSlotGame.instance.m_uiWitchLevel.getWitchGrandValue();

            double retVal = 0;
            if (nValue >= 0)
            {
                retVal = (double)nValue;
                return retVal;
            }

            switch ((enumWitchBallBonusType)nValue)
            {
                case enumWitchBallBonusType.enumBonusType_MINI:
                    retVal = nMiniValue;
                    break;
                case enumWitchBallBonusType.enumBonusType_MINOR:
                    retVal = nMinorValue;
                    break;
                case enumWitchBallBonusType.enumBonusType_MAJOR:
                    retVal = nMajorValue;
                    break;
                default:
                    break;

            }
            return retVal;
        }

        /// <summary>
        /// Sets the stencil and sorting of a ball's parts. Sticky balls use reference
        /// m_nRefStickyMagicBall with compare Always and mask order -27. Non-sticky balls use
        /// reference 251 with compare Equal and mask order -28.
        /// </summary>
        public static void changeStickyNormalMagicBallInfo(GameObject go, bool bSticky = true)
        {
            int nRefValue = m_nRefStickyMagicBall;
            int nCompValue = (int)CompareFunction.Always;
            int nSortingValue = -27;
            if (!bSticky)
            {
                nRefValue = 251;
                nCompValue = (int)CompareFunction.Equal;
                nSortingValue = -28;
            }

            int nStencilID = Shader.PropertyToID("_Stencil");
            int nStencilCompID = Shader.PropertyToID("_StencilComp");

            

            // Find returns null when a child is missing, and the .gameObject access then throws.
            // So the ball prefab must have children named "MagicBallInfo" and "CommonMask".
            GameObject infoObj = go.transform.Find("MagicBallInfo").gameObject;
            MeshRenderer[] components = infoObj.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer component in components)
            {
                Material tmp = component.material;
                // A new Material built from the renderer's material is assigned back, so the
                // stencil change affects only this renderer.
                Material mat = new Material(tmp);

                mat.SetFloat(nStencilCompID, nCompValue);
                mat.SetInt(nStencilID, nRefValue);
                component.material = mat;
            }


            GameObject maskObj = go.transform.Find("CommonMask").gameObject;
            SpriteRenderer spriteRender = maskObj.GetComponent<SpriteRenderer>();
            if (spriteRender != null)
            {
                spriteRender.sortingOrder = nSortingValue;
            }

            SpriteRenderer sprRender2 = maskObj.GetComponent<SpriteRenderer>();
            Material maskMat = sprRender2.material;
            maskMat.SetInt(nStencilID, nRefValue);

            // The Spine skeleton's atlas materials need the same compare and reference values as
            // the meshes above, or the skeleton would mask differently from the rest of the ball.
            changeSpineMaterialStencilComp(go, nCompValue, nRefValue);

            // GetComponentInChildren searches the object itself and then its children depth-first,
            // and returns the first MeshRenderer found.
            MeshRenderer gemRenderer = go.GetComponentInChildren<MeshRenderer>();

            if (bSticky)
            {
                // Each sticky ball takes the next sorting order from the shared counter and then
                // advances it by one. Starting from -18, the first three get -18, -17 and -16.
                gemRenderer.sortingOrder = m_nStickyBallSortingOrder;
                m_nStickyBallSortingOrder = m_nStickyBallSortingOrder + 1;
            }
            else
            {
                gemRenderer.sortingOrder = -18;
            }
        }

        /// <summary>
        /// For every material in the skeleton data's atlas assets, it creates a copy with the given
        /// stencil values. The copy is registered in this renderer's CustomMaterialOverride, keyed
        /// by the original material. Only this renderer draws with the copies, and the shared atlas
        /// materials are not modified. Calling it again replaces the override for each original
        /// with a new copy.
        /// </summary>
        public static void changeSpineMaterialStencilComp(GameObject go, int nCompValue, int nSrcRefValue)
        {

            int nStencilCompId = Shader.PropertyToID("_StencilComp");
            int nStencilId = Shader.PropertyToID("_Stencil");

            Spine.Unity.SkeletonRenderer _renderer = go.GetComponentInChildren<Spine.Unity.SkeletonRenderer>();

            if (_renderer != null && _renderer.skeletonDataAsset != null)
            {
                Spine.Unity.AtlasAsset[] atlasAssets = _renderer.skeletonDataAsset.atlasAssets;
                foreach (Spine.Unity.AtlasAsset item in atlasAssets)
                {
                    foreach (Material mat in item.materials)
                    {
                        Material newMat = new Material(mat);
                        newMat.SetFloat(nStencilCompId, nCompValue);
                        newMat.SetFloat(nStencilId, nSrcRefValue);
                        _renderer.CustomMaterialOverride[mat] = newMat;                        
                    }
                }
            }
            
        }


        /// <summary>
        /// Allows at most one big symbol while the latch is set. The first Big3_1_1 at reel 1 row 0
        /// (index RowCount) sets the latch and fills every other cell of reels 1 to 3 with the
        /// empty filler. While latched, a later Big3_1_1 in that cell is replaced with a random id
        /// from 0 to 4.
        /// </summary>
        public static void CheckWitch3X3BigSymbol(ref List<int> deck)
        {
            int firstPos = SlotsGame.instance.RowCount;
            int symbolID = deck[firstPos];
            Symbol symbol = SlotsGame.instance.GetSymbol(symbolID);
            SymbolType type = symbol.type;
            if (type != SymbolType.Big3_1_1)
            {
                return;
            }

            if (m_bCanDropBigSymbolFlag)
            {
                deck[firstPos] = UnityEngine.Random.Range(0, 5);
                return;
            }
            m_bCanDropBigSymbolFlag = true;

            int nEmptyID = SlotsGame.instance.GetSymbolIdxByType(SymbolType.Big3_other);
            for (int i = 1; i <= 3; i++)
            {
                for (int j = 0; j < SlotsGame.instance.RowCount; j++)
                {
                    int pos = SlotsGame.instance.RowCount * i + j;
                    if (pos == firstPos)
                    {
                        continue;
                    }
                    deck[pos] = nEmptyID;
                }
            }
            

        }

        //统计最终MagicBall总和，Collect获得相应金额
        public static void CollectMagicBallCoins(ref List<int> iDeck, ref GameResult result, bool bSimulationFlag)
        {
            // The win is added to result.m_fNonLineBonusWin, not assigned, so any earlier non-line
            // win in the result is kept.
            int nTotalValue = 0;

            for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
            {
                for (int j = 0; j < SlotsGame.instance.RowCount; j++)
                {
                    // In a live spin, values come from the info of each reel symbol object, and
                    // objects not in the pool's info map are skipped. In simulation, each ball in
                    // the deck gets a random coin value from WitchMagicBallData.
                    if (bSimulationFlag == false)
                    {
                        GameObject goSymbol = SlotsGame.instance.Reels[i].Symbols[j];
                        WitchMagicBallSymbolInfo info = null;
                        bool bExist = SymbolObjectPool.m_mapWitchMagicBallInfo.ContainsKey(goSymbol);
                        if (bExist)
                        {
                            info = SymbolObjectPool.m_mapWitchMagicBallInfo[goSymbol];
                        }

                        if (info == null)
                        {
                            continue;
                        }

                        nTotalValue += info.m_MagicBallData.m_nCoinValue;
                    }
                    else
                    {
                        int nCurPos = SlotsGame.instance.RowCount * i + j;
                        int nSymbolID = iDeck[nCurPos];

                        if (SlotsGame.instance.GetSymbol(nSymbolID).type == SymbolType.WitchMagicBall)
                        {
                            WitchMagicBallData tmp = new WitchMagicBallData();
                            tmp.getMagicBallCoinValue_simulFunc();
                            nTotalValue += tmp.m_nCoinValue;
                        }
                    }


                }
            }

            result.m_fNonLineBonusWin = result.m_fNonLineBonusWin + nTotalValue;

            // In simulation, the test statistics count one hit per call with a positive total and
            // add the total to the gold won.
            if (nTotalValue > 0 && bSimulationFlag)
            {
                result.m_TestNonLineWinItem.Hit += 1;
                result.m_TestNonLineWinItem.WinGold += nTotalValue;
            }
        }

        /// <summary>
        /// Returns true for reels 2 and 3 during a free spin or free respin. Otherwise it returns
        /// true only when every checked row of the reel is sticky. In a free respin, reel 1 checks
        /// only row 0, where the big ball sits.
        /// </summary>
        public static bool isStopReel(int nReelIndex)
        {
            SlotsGame slot = SlotsGame.instance;
            bool bInFreeSpin = slot.gameResult.InFreeSpin();
            bool bSpecialRule = ((bInFreeSpin || m_bFreeReSpinFlag) && (nReelIndex == 2 || nReelIndex == 3));
            
            if (bSpecialRule)
            {
                return true;
            }


            
            //判断是否5x4不存在空格
            bool bWholeMagicBall = true;
            bool bRespin = slot.gameResult.InReSpin();
            for(int j = 0; j < slot.RowCount; j++)
            {
                if (m_bFreeReSpinFlag && (nReelIndex == 1 && j > 0))
                {
                    continue;
                }

                int nTempPos;
                bool bSticky = slot.Reels[nReelIndex].isStickyPos(j, out nTempPos);
                if (!bSticky)
                {
                    bWholeMagicBall = false;
                    break;
                }
            }
            if (bWholeMagicBall)
            {
                bSpecialRule = true;
            }


            return bSpecialRule;

        }

        /// <summary>
        /// Does nothing when the object is not registered in the pool's magic ball map.
        /// </summary>
        public static void resetWitchMagicBallSymbolInfo(GameObject goSymbol)
        {
            WitchMagicBallSymbolInfo info = null;
            bool bExist = SymbolObjectPool.m_mapWitchMagicBallInfo.ContainsKey(goSymbol);
            if (bExist)
            {
                info = SymbolObjectPool.m_mapWitchMagicBallInfo[goSymbol];
            }
            if (info != null)
            {
                info.resetMagicBallInfo();
            }
            
        }

        /// <summary>
        /// Passes bResultDeck to the ball's own init. Does nothing when the object is not
        /// registered in the pool's magic ball map.
        /// </summary>
        public static void initWitchMagicBallSymbolParam(GameObject goSymbol, bool bResultDeck)
        {
            WitchMagicBallSymbolInfo info = null;
            bool bExist = SymbolObjectPool.m_mapWitchMagicBallInfo.ContainsKey(goSymbol);
            if (bExist)
            {
                info = SymbolObjectPool.m_mapWitchMagicBallInfo[goSymbol];
            }

            if (info != null)
            {
                info.initMagicBallParam(bResultDeck);
            }
            
        }

        /// <summary>
        /// Returns true for every reel except reel 1 during a free spin. For that reel it looks at
        /// m_curSymbolIds at nCheckRow and the two rows below it. The answer is true, and the start
        /// flag is set, only when the top two are the empty filler and the third is not. Example:
        /// m_nReelRow 4 and m_nAddSymbolNums 3 check indexes 6, 5 and 4. nCheckRow must be at least
        /// 2.
        /// </summary>
        public static bool isReelCanStartDeck(int nReelID)
        {
            SlotsGame slot = SlotsGame.instance;
            SlotsReel reel = slot.Reels[nReelID];
            int nCheckRow = reel.m_nReelRow + reel.m_nAddSymbolNums - 1;
            bool bInFreeSpin = (SlotsGame.instance.gameResult.InFreeSpin() && nReelID == 1);
            if (!bInFreeSpin)
            {
                return true;
            }


            int nEmptyID = slot.GetSymbolIdxByType(SymbolType.Big3_other);
            int nResultID = reel.m_curSymbolIds[nCheckRow];
            int nNextResultID = reel.m_curSymbolIds[nCheckRow - 1];
            int nThirdID = reel.m_curSymbolIds[nCheckRow - 2];
            if (nResultID == nEmptyID && nNextResultID == nEmptyID && nThirdID != nEmptyID)
            {
                reel.m_bHasStartDectFlag = true;
                return true;                
            }

            return false;

        }


        public static float getSimulationRespinWin(ref List<int> deck, bool bInFreeSpinFlag)
        {
            // nRes counts the spins left. It starts at 3 and goes back to 3 whenever a spin lands
            // a new ball.
            int nRes = 3;

            SlotsGame slot = SlotsGame.instance;

            List<int> emptyPos = new List<int>();

            // Open cells are those without a ball. Once a Big3_1_1 is found at reel 1 row 0, every
            // later cell of reels 1 to 3 is left out, because the big symbol covers them. Reel 0
            // was already scanned by then.
            bool bHasFound = false;
            for (int i = 0; i < slot.Reels.Count; i++)
            {
                for (int j = 0; j < slot.RowCount; j++)
                {
                    int pos = slot.RowCount * i + j;
                    SymbolType nType = slot.GetSymbol(deck[pos]).type;
                    if (nType == SymbolType.WitchMagicBall)
                    {
                        continue;
                    }
                     
                    if (i == 1 && j == 0 && nType == SymbolType.Big3_1_1)
                    {
                        bHasFound = true;
                        continue;
                    }
                    if (bHasFound && (i == 1 || i == 2 || i == 3))
                    {
                        continue;
                    }

                    emptyPos.Add(pos);
                }
            }


            while (true)
            {
                // Each simulated spin draws a full deck through GetDeck, including its
                // post-processing passes, and only reads the cells that are still open.
                List<int> currentDeck = GetDeck(bInFreeSpinFlag);

                List<int> tempEmptyPos = new List<int>();

                bool bHasMagicBall = false;
                foreach (int nPos in emptyPos)
                {
                    SymbolType nType = slot.GetSymbol(currentDeck[nPos]).type;
                    if (nType == SymbolType.WitchMagicBall || nType == SymbolType.Big3_1_1)
                    {
                        bHasMagicBall = true;
                        nRes = 3;
                        deck[nPos] = currentDeck[nPos];
                        tempEmptyPos.Add(nPos);
                    }
                }

                foreach (int nPos in tempEmptyPos)
                {
                    emptyPos.Remove(nPos);
                    
                }
                tempEmptyPos.Clear();


                // Spins with no new ball use up one of the three. Example: hit, miss, miss, hit,
                // miss, miss, miss ends after the seventh spin. If no cells are open, the loop
                // ends after three spins.
                if (!bHasMagicBall)
                {
                    nRes -= 1;
                    if (nRes == 0)
                    {
                        break;
                    }
                }


            }


            //计算总价值
            float fWins = 0;
            int nSize = slot.RowCount;
            // Each ball adds one random coefficient. A Big3_1_1 adds nine coefficients drawn as
            // one value, in line with its nine-cell weight. A flat 10 is added at the end.
            foreach (int nSymbolID in deck)
            {
                SymbolType nType = slot.GetSymbol(nSymbolID).type;
                if (nType == SymbolType.WitchMagicBall)
                {
                    fWins = fWins + getMagicBallCoinValue_simulFunc();
                }
                else if (nType == SymbolType.Big3_1_1)
                {
                    Debug.Log("--------Witch Simulation error!!! ------------");
                    float tempValue = getMagicBallCoinValue_simulFunc();
                    fWins = fWins + 9 * tempValue;
                }
            }
            fWins = fWins + 10; // set default 

            Debug.Log("---getSimulationRespinWin--- fWins: " + fWins + "---m_bFreeReSpinFlag--: " + m_bFreeReSpinFlag);

            return fWins;         
        }

        /// <summary>
        /// Picks one entry of WitchMagicBallData.COINVALUECOEF with equal chance for each entry and
        /// returns it unchanged, since it is multiplied by 1. The list must not be empty:
        /// Random.Range(0, 0) returns 0, and index 0 would not exist.
        /// </summary>
        public static float getMagicBallCoinValue_simulFunc()
        {
            int nSize = WitchMagicBallData.COINVALUECOEF.Count;
            int nIndex = UnityEngine.Random.Range(0, nSize);
            float nCoinCoef = WitchMagicBallData.COINVALUECOEF[nIndex];

            float fValue = nCoinCoef * 1;
            return fValue;


        }





        public static int m_nBigValueMagicBalls = 0;


        /// <summary>
        /// When set, GetDeck, the thinning and collect checks and isStopReel switch to the
        /// big-symbol free respin layout. No method in this class assigns it.
        /// </summary>
        public static bool m_bFreeReSpinFlag = false;

        
        /// <summary>
        /// Stencil reference for sticky balls. Balls switched back to non-sticky use 251 instead.
        /// </summary>
        private static int m_nRefStickyMagicBall = 100;

        private static float m_fWitch2Prob = 0.2f;
        /// <summary>
        /// Scales the 60 trigger threshold in CheckDeckChangeWitch23 to 48, below which a row-2
        /// wild stacks three high.
        /// </summary>
        private static float m_fWitch3Prob = 0.8f;

        /// <summary>
        /// Starts at the same order, -18, that non-sticky gems use. Each ball made sticky takes the
        /// current value and increments it.
        /// </summary>
        public static int m_nStickyBallSortingOrder = -18;
        /// <summary>
        /// Deck position to sticky ball animation. Filled when balls stick or are restored, and
        /// emptied by stopAllStickyMagicBallSpineEffect.
        /// </summary>
        private static Dictionary<int, SpineEffect> m_mapStickyMagicBallSpineEffects = new Dictionary<int, SpineEffect>();


        /// <summary>
        /// The sticky map saved by SaveWitchData and replaced whenever ReadWitchData succeeds.
        /// </summary>
        public static WitchData m_WitchData = new WitchData();

        /// <summary>
        /// Set once a big symbol has been placed, and cleared only by resetWitchParam.
        /// </summary>
        public static bool m_bCanDropBigSymbolFlag = false;

    }
}
