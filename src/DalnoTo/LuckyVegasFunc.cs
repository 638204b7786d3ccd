/*
 * Keeps the ten jackpot pool amounts in a static record that is written to and read from a binary
 * file under Application.persistentDataPath, and builds the random symbol deck for each spin.
 * ReadLuckyVegasData first writes the current in-memory record if no file exists, then replaces
 * the static record only when ReadData accepts the contents. SaveLuckyVegasData stamps the version
 * and the current level type before WriteData. The deck is reel-major, so the symbol at reel r,
 * row c sits at index r * RowCount + c.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace DalnoTo
{
//	静态变量数据结构 用来保存jackpot数值 避免重载场景静态数据重置后 数据错误
    [System.Serializable]
    public class LuckyVegasData
    {
        /// <summary>
        /// Must be 1 on disk, since ReadData rejects any other value.
        /// </summary>
        public int  nVersion = 1;
        public int  nLevelID = -1;
        /// <summary>
        /// The length of 10 is part of the file format, because ReadData only accepts a stored
        /// count equal to it.
        /// </summary>
        public double[] fJackPotValues = new double[10];
    }

    public class LuckyVegasFunc
    {
        public static int[] m_AnyBarRewards = { 0, 0, 12, 25, 75, 0, 0, 0, 0, 0 };
        public static int[] m_Any7Rewards = { 0, 0, 30, 75, 200, 0, 0, 0, 0, 0 };

        /// <summary>
        /// Shared by every caller: the level UI copies pools out of it and back into it, and a
        /// successful ReadLuckyVegasData replaces the whole instance.
        /// </summary>
        public static LuckyVegasData m_luckyVegasData = new LuckyVegasData();
       
        public static bool ReadLuckyVegasData()
        {
            string dataFileName = "LuckyVegasJackPotData";
            string filePath = Application.persistentDataPath
                  + "/" + dataFileName + ".txt";
            bool fileExistFlag = File.Exists(filePath);
            // When no file exists, the current record is written first, so the open below finds a
            // file in the expected format.
            if (!fileExistFlag)
            {
                SaveLuckyVegasData();
            }
            FileStream file = File.Open(filePath, FileMode.Open);
            LuckyVegasData data = ReadData(file);
            file.Close();
            // On a rejected or truncated file the previous in-memory record stays in place and
            // false is returned.
            if (null == data)
            {
                Debug.Log("--------error!!------");
                return false;
            }
            m_luckyVegasData = data;
            return true;
        }
        public static void SaveLuckyVegasData()
        {
            SlotsGame slotsGame = SlotsGame.instance;
            int enumLevelType = (int)slotsGame.m_enumLevelType;
            string dataFileName = "LuckyVegasJackPotData";
            string filePath = Application.persistentDataPath
                            + "/" + dataFileName + ".txt";
            FileStream file = File.Open(filePath,FileMode.Create);
            // Version is forced to 1 because ReadData refuses anything else.
            m_luckyVegasData.nVersion = 1;
            m_luckyVegasData.nLevelID = (int)enumLevelType;
            WriteData(file, m_luckyVegasData);
            file.Close();
        }
//        按固定格式写入数据
        private static void WriteData(Stream stream, LuckyVegasData data)
        {
            // Layout is Int32 version, Int32 level, Int32 count, then count doubles, little-endian
            // as BinaryWriter writes them, so ten pools take 12 + 10 * 8 = 92 bytes.
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(data.nVersion);
            writer.Write(data.nLevelID);
            writer.Write(data.fJackPotValues.Length);
            for (int i = 0; i < data.fJackPotValues.Length; i++)
            {
                writer.Write(data.fJackPotValues[i]);
            }
            writer.Flush();
        }
//        按固定格式读取数据 格式不符时返回null
        private static LuckyVegasData ReadData(Stream stream)
        {
            try
            {
                BinaryReader reader = new BinaryReader(stream);
                LuckyVegasData data = new LuckyVegasData();
                data.nVersion = reader.ReadInt32();
                data.nLevelID = reader.ReadInt32();
                int nCount = reader.ReadInt32();
                // The stored count must equal 10 or the file is rejected instead of partly loaded;
                // nLevelID is read but not compared.
                if (data.nVersion != 1 || nCount != data.fJackPotValues.Length)
                {
                    return null;
                }
                for (int i = 0; i < nCount; i++)
                {
                    data.fJackPotValues[i] = reader.ReadDouble();
                }
                return data;
            }
            catch (EndOfStreamException)
            {
                // A file shorter than the header or the declared doubles gives null here instead
                // of throwing.
                return null;
            }
        }
//        生成牌堆
        public static List<int> GetDeck(bool bFreeSpinFlag)
        {
            List<int> deck = new List<int>();
            SlotsGame slotsGame = SlotsGame.instance;

            for (int reelIdx = 0; reelIdx < slotsGame.Reels.Count; reelIdx++)
            {
                for (int rowIdx = 0; rowIdx < slotsGame.RowCount; rowIdx++)
                {                    
                    // Integer Random.Range excludes its upper bound, so Rand falls in
                    // 0..ValueTotal-1 before Choice turns it into the symbol index that is stored.
                    int Rand = UnityEngine.Random.Range(0, slotsGame.choice[reelIdx].ValueTotal);
                    int res = slotsGame.choice[reelIdx].Choice(Rand);
                    //免费游戏第五轴全为Wild
                    if (bFreeSpinFlag && reelIdx == slotsGame.Reels.Count-1)
                    {
                        int nTargetSymbolID = slotsGame.GetSymbolIdxByType(SymbolType.Wild);
                        res = nTargetSymbolID;
                    }
                    deck.Add(res);
                }
            }
            // For level types flagged here, the finished deck is passed by ref and may be changed
            // in place before it is returned.
            bool bOneScatterInReel = LevelCommonFunctions.isOnlyOneScatterInReel(slotsGame.m_enumLevelType);
            if (bOneScatterInReel)
            {
                LevelCommonFunctions.CheckDeckOneScatterInReel(ref deck);
            }
            return deck;
        }
//        测试用， 修改牌面
        private static void ModifyTestDeck(ref List<int> deck)
        {
            // Returns early in release builds, at a total bet below 10, and during free spins.
            if (OldLevelCommonFunc.RELEASE_VERSION)
            {
                return;
            }
            if (SceneSlotGame.instance.m_nTotalBet < 10)
            {
                return;
            }
		    SlotsGame slotsGame = SlotsGame.instance; 	
		    int nScatterID = slotsGame.GetSymbolIdxByType(SymbolType.Scatter);
		    bool bInFreeSpin = slotsGame.gameResult.InFreeSpin();
            if (bInFreeSpin)
            {
            	
                return;
            }
            int nRand = UnityEngine.Random.Range(0, 100);
            // With nRand in 0..99 this fires 60 times in 100, setting row 0 of reels 0 to 4
            // (indices 0, RowCount, 2 * RowCount and so on) to symbol 1, which needs at least five
            // reels.
            if (nRand < 60)
            {
                for (int i = 0; i < 5; i++)
                {
                    int nIndex=slotsGame.RowCount*i;
                    deck[nIndex] = 1;
                }
            }
        }
    }
}
