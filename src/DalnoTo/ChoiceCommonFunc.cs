/*
 * Builds, for each reel, a weighted random source of symbol indices from per-return-rate symbol
 * frequencies. On stacked levels it also picks one group of symbols per reel on each roll, so most
 * cells on a reel repeat one chosen symbol. CreateChoice fills one SlotsStackedChoice or
 * SlotsRandomChoice per reel through Add, then for stacked levels calls initSymbolGroups, which
 * turns the ten configured group lists plus a random group into weighted GroupInfo objects.
 * RefreshReelSymbolID gives every reel a group index, lets a level helper copy one reel's group
 * onto the reels after it, and has each reel draw its current symbol. During a roll,
 * SlotsStackedChoice.Choice returns either that stored symbol or a fresh weighted draw from the
 * random group, so Add must precede initSymbolGroups, which must precede any refresh or Choice.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DalnoTo
{
	/// <summary>
	/// Weighted bag of symbol IDs: IDs and weights are parallel lists, and m_nTotalValue is their
	/// sum once initSymbolGroups has filled them.
	/// </summary>
	public class GroupInfo
	{
        public string m_strGroupName = string.Empty;
        public List<int> m_listSymbolIDs = new List<int>();
        public List<int> m_listSymbolValues = new List<int>();
        public int m_nTotalValue = 0;

        /// <summary>
        /// Maps a point in [0, m_nTotalValue) to an ID by walking the weights and subtracting each
        /// one the point passes. With weights 3, 5, 2 and input 6, the first weight is passed
        /// leaving 3, and 3 &lt; 5 picks the second ID.
        /// </summary>
        public int Choice(int nFreqValue)
        {
            // Out-of-range input gives -1, and a group whose total is 0 rejects every input, so it
            // yields -1 for any point.
            if(nFreqValue < 0 || nFreqValue >= m_nTotalValue)
            {
                return -1;
            }
            for(int k=0; k<m_listSymbolValues.Count; k++)
            {
                if(nFreqValue < m_listSymbolValues[k])
                {
                    return m_listSymbolIDs[k];
                }
                nFreqValue -= m_listSymbolValues[k];
            }
            return -1;
        }
	}

    /// <summary>
    /// Per-reel symbol source for stacked levels: holds each symbol's weight on this reel, the
    /// groups built from those weights, and the symbol currently chosen for the whole reel.
    /// </summary>
    public class SlotsStackedChoice
    {
        /// <summary>
        /// id 列表，和 值 按顺序一一对应
        /// </summary>
        List<int> IDs = new List<int>();
        /// <summary>
        /// Sum of every weight passed to Add; only Clear resets it.
        /// </summary>
        public int ValueTotal = 0;
        /// <summary>
        /// 值 列表，和 ID 按顺序一一对应
        /// </summary>
        List<int> Values = new List<int>();
        /// <summary>
        /// Weight by symbol ID, used by initSymbolGroups to drop group members that have no weight
        /// on this reel; because Add uses Dictionary.Add, an ID can be added only once between
        /// Clears.
        /// </summary>
        Dictionary<int, int> m_mapSymbolIDvalues = new Dictionary<int, int>();
        public string m_strReelName = string.Empty;
        private string m_strLevelName = string.Empty;
        /// <summary>
        /// Group key to GroupInfo; after initSymbolGroups its Count minus one equals the number of
        /// named groups, which refreshCurSelSymbolID compares against.
        /// </summary>
        private Dictionary<string, GroupInfo> m_mapSymbolGroupInfos = new Dictionary<string, GroupInfo>();
        /// <summary>
        /// Index 10 holds the same text as RANDOM_GROUP_KEY, so group index 10 resolves to the
        /// random group even when the count check does not match.
        /// </summary>
        string[] GROUP_KEY = new string[]{"group0","group1","group2","group3","group4","group5","group6","group7","group8","group9","random"};
        string RANDOM_GROUP_KEY = "random";

        /// <summary>
        /// Key of the group picked by the last refreshCurSelSymbolID; Choice compares it with the
        /// random key.
        /// </summary>
        private string m_strCurSelGroupKey = string.Empty;
        /// <summary>
        /// Symbol ID drawn for this reel by the last refresh, which Choice returns for most cells;
        /// it holds 0 until a refresh assigns it.
        /// </summary>
        public int m_nCurSelSymbolID = 0;

        /// <summary>
        /// Picks a group for this roll and draws one weighted symbol from it. Example: with group0
        /// to group2 present the map holds 4 entries, so index 3 selects random, index 1 selects
        /// group1, and index 10 selects GROUP_KEY[10], which is random.
        /// </summary>
        public void refreshCurSelSymbolID(int nGroupIndex)
        {
            // 按 关卡+滚轴 将Symbols分组, 这次rollReels 选择一个组
            if(nGroupIndex > 10)
            {
                // Indices above 10 leave the previous key and symbol in place.
                return;
            }
            if(nGroupIndex == m_mapSymbolGroupInfos.Count-1)
            {
                m_strCurSelGroupKey = this.RANDOM_GROUP_KEY;
            }
            else
            {
                // With fewer named groups than indices, a value such as 5 can name a group key
                // that was never added; such a reel then uses the random group.
                m_strCurSelGroupKey = this.GROUP_KEY[nGroupIndex];    
            }
            // A missing key falls back to the random group, which initSymbolGroups always creates,
            // so the lookup below finds an entry once groups are built.
            if(!m_mapSymbolGroupInfos.ContainsKey(m_strCurSelGroupKey))
            {
                Debug.Log("----error!!!----");
                m_strCurSelGroupKey = this.RANDOM_GROUP_KEY;
            }
            GroupInfo gi = m_mapSymbolGroupInfos[m_strCurSelGroupKey];
            // Unity's integer Range excludes the upper bound, so the point lands in [0, total), as
            // GroupInfo.Choice expects.
            int nGroupFreqValue = Random.Range(0, gi.m_nTotalValue);
            // 从分组当中产生一个随机点
            int nSelSymbolID = gi.Choice(nGroupFreqValue);
            m_nCurSelSymbolID = nSelSymbolID;
        }
        /// <summary>
        /// 根据关卡名创建Symbol的分组
        /// </summary>
        /// <param name="strLevelName">关卡名</param>
        public void initSymbolGroups(string strLevelName)
        {
            // Must run after every Add for this reel, because groups are filtered and weighted
            // from m_mapSymbolIDvalues at the end. Running it again without Clear would call
            // Dictionary.Add on keys that already exist.
            m_strLevelName = strLevelName;
            // Each of the ten configured lists on SlotsGame becomes a group only if it is
            // non-empty, and each group copies that list's IDs unfiltered for now.
            bool isExistGroup0 = SlotsGame.instance.m_listGroup0.Count > 0;
            if(isExistGroup0)
            {
                GroupInfo gi = new GroupInfo();
                gi.m_strGroupName = GROUP_KEY[0];
                SlotsGame.instance.m_listGroup0.ForEach(i=>{
                    gi.m_listSymbolIDs.Add(i);
                });
                m_mapSymbolGroupInfos.Add(GROUP_KEY[0], gi);
            }
            isExistGroup0 = SlotsGame.instance.m_listGroup1.Count > 0;
            if(isExistGroup0)
            {
                GroupInfo gi = new GroupInfo();
                gi.m_strGroupName = GROUP_KEY[1];
                SlotsGame.instance.m_listGroup1.ForEach(i=>{
                    gi.m_listSymbolIDs.Add(i);
                });
                m_mapSymbolGroupInfos.Add(GROUP_KEY[1], gi);
            }
            isExistGroup0 = SlotsGame.instance.m_listGroup2.Count > 0;
            if(isExistGroup0)
            {
                GroupInfo gi = new GroupInfo();
                gi.m_strGroupName = GROUP_KEY[2];
                SlotsGame.instance.m_listGroup2.ForEach(i=>{
                    gi.m_listSymbolIDs.Add(i);
                });
                m_mapSymbolGroupInfos.Add(GROUP_KEY[2], gi);
            }
            isExistGroup0 = SlotsGame.instance.m_listGroup3.Count > 0;
            if(isExistGroup0)
            {
                GroupInfo gi = new GroupInfo();
                gi.m_strGroupName = GROUP_KEY[3];
                SlotsGame.instance.m_listGroup3.ForEach(i=>{
                    gi.m_listSymbolIDs.Add(i);
                });
                m_mapSymbolGroupInfos.Add(GROUP_KEY[3], gi);
            }
            isExistGroup0 = SlotsGame.instance.m_listGroup4.Count > 0;
            if(isExistGroup0)
            {
                GroupInfo gi = new GroupInfo();
                gi.m_strGroupName = GROUP_KEY[4];
                SlotsGame.instance.m_listGroup4.ForEach(i=>{
                    gi.m_listSymbolIDs.Add(i);
                });
                m_mapSymbolGroupInfos.Add(GROUP_KEY[4], gi);
            }
            isExistGroup0 = SlotsGame.instance.m_listGroup5.Count > 0;
            if(isExistGroup0)
            {
                GroupInfo gi = new GroupInfo();
                gi.m_strGroupName = GROUP_KEY[5];
                SlotsGame.instance.m_listGroup5.ForEach(i=>{
                    gi.m_listSymbolIDs.Add(i);
                });
                m_mapSymbolGroupInfos.Add(GROUP_KEY[5], gi);
            }
            isExistGroup0 = SlotsGame.instance.m_listGroup6.Count > 0;
            if(isExistGroup0)
            {
                GroupInfo gi = new GroupInfo();
                gi.m_strGroupName = GROUP_KEY[6];
                SlotsGame.instance.m_listGroup6.ForEach(i=>{
                    gi.m_listSymbolIDs.Add(i);
                });
                m_mapSymbolGroupInfos.Add(GROUP_KEY[6], gi);
            }
            isExistGroup0 = SlotsGame.instance.m_listGroup7.Count > 0;
            if(isExistGroup0)
            {
                GroupInfo gi = new GroupInfo();
                gi.m_strGroupName = GROUP_KEY[7];
                SlotsGame.instance.m_listGroup7.ForEach(i=>{
                    gi.m_listSymbolIDs.Add(i);
                });
                m_mapSymbolGroupInfos.Add(GROUP_KEY[7], gi);
            }
            isExistGroup0 = SlotsGame.instance.m_listGroup8.Count > 0;
            if(isExistGroup0)
            {
                GroupInfo gi = new GroupInfo();
                gi.m_strGroupName = GROUP_KEY[8];
                SlotsGame.instance.m_listGroup8.ForEach(i=>{
                    gi.m_listSymbolIDs.Add(i);
                });
                m_mapSymbolGroupInfos.Add(GROUP_KEY[8], gi);
            }
            isExistGroup0 = SlotsGame.instance.m_listGroup9.Count > 0;
            if(isExistGroup0)
            {
                GroupInfo gi = new GroupInfo();
                gi.m_strGroupName = GROUP_KEY[9];
                SlotsGame.instance.m_listGroup9.ForEach(i=>{
                    gi.m_listSymbolIDs.Add(i);
                });
                m_mapSymbolGroupInfos.Add(GROUP_KEY[9], gi);
            }
            // The random group starts with every symbol ID added to this reel, in Add order, so it
            // covers the reel's whole weighted set.
            GroupInfo groupInfoRandom = new GroupInfo();
            groupInfoRandom.m_strGroupName = this.RANDOM_GROUP_KEY;
            bool isArab = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_Arab;
            bool isAfrica = SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_WildAfrica;
            if(isAfrica)
            {
                this.IDs.ForEach(i=>{
                    groupInfoRandom.m_listSymbolIDs.Add(i);
                });
            }
            else
            {
                this.IDs.ForEach(i=>{
                    groupInfoRandom.m_listSymbolIDs.Add(i);
                });
            }
            m_mapSymbolGroupInfos.Add(this.RANDOM_GROUP_KEY, groupInfoRandom);
            // Second pass over all groups, random included: keeps only IDs that have a weight on
            // this reel, then rebuilds the ID and weight lists in the same order and sums the
            // total. Example: group {2, 7, 9} where symbol 7 had zero frequency on this reel keeps
            // {2, 9}, with weights w2 and w9 and total w2+w9.
            foreach(GroupInfo gi in m_mapSymbolGroupInfos.Values)
            {
                List<int> listTemp = new List<int>();
                int nSymbolCount = gi.m_listSymbolIDs.Count;
                for(int k=0; k<nSymbolCount; k++)
                {
                    int nSymbolID = gi.m_listSymbolIDs[k];
                    bool isExistID = this.m_mapSymbolIDvalues.ContainsKey(nSymbolID);
                    if(isExistID)
                    {
                        listTemp.Add(nSymbolID);
                    }
                }

                // Clearing and re-adding keeps IDs and weights index-aligned, which
                // GroupInfo.Choice relies on.
                gi.m_listSymbolIDs.Clear();
                nSymbolCount = listTemp.Count;
                for(int k=0; k<nSymbolCount; k++)
                {
                    int nSymbolID = listTemp[k];
                    gi.m_listSymbolIDs.Add(nSymbolID);
                    // Totals accumulate with +=, so each GroupInfo must start at 0; every one here
                    // was created fresh above.
                    gi.m_nTotalValue += this.m_mapSymbolIDvalues[nSymbolID];
                    gi.m_listSymbolValues.Add(this.m_mapSymbolIDvalues[nSymbolID]);
                }
            }
        }

        /// <summary>
        /// 清除id 和 值
        /// </summary>
        public void Clear()
        {
            IDs.Clear();
            Values.Clear();
            m_mapSymbolIDvalues.Clear();
            ValueTotal = 0;
            // Empties each group's lists before dropping the groups; after this, randomChoice and
            // refreshCurSelSymbolID fail their lookups until initSymbolGroups runs again.
            foreach(GroupInfo gi in this.m_mapSymbolGroupInfos.Values)
            {
                gi.m_listSymbolIDs.Clear();
                gi.m_listSymbolValues.Clear();
            }
            m_mapSymbolGroupInfos.Clear();
        }
        /// <summary>
        /// 向id，值列表 添加一个数
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="value">值</param>
        public void Add(int id, int value)
        {
            // List position, map entry and running total change together. A repeated id makes the
            // map's Add throw after both lists have already grown.
            IDs.Add(id);
            Values.Add(value);
            m_mapSymbolIDvalues.Add(id, value);
            ValueTotal += value;
        }
        /// <summary>
        /// 随机选择一个id
        /// </summary>
        /// <returns>id</returns>
        public int Choice()
        {
            int nSymbolID = -1;
            // A uniform draw in [0, 1] compared against a level-dependent threshold decides
            // whether this cell ignores the reel's stacked symbol.
            float nProbalitity = UnityEngine.Random.Range(0.0f, 1.0f);
            // Default 15% chance of a fresh draw. RedHat uses, half the time, a threshold drawn
            // between 0.1 and 0.6, and WildAfrica uses 0.5, so about half its cells are fresh
            // draws.
            float m_nProbalitity = 0.15f;
            if(SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_RedHat)
            {
                int n = UnityEngine.Random.Range(0, 100);
                if(n < 50)
                {
                    m_nProbalitity = UnityEngine.Random.Range(0.1f, 0.6f);
                }
            }
            if(SlotsGame.instance.m_enumLevelType == enumLEVELTYPE.enumLevelType_WildAfrica)
            {
                m_nProbalitity = 0.5f;
            }
            // Example: with threshold 0.15, a draw of 0.4 falls through to the else branch, which
            // returns the reel's stored symbol unless the reel was assigned the random group.
            if(nProbalitity < m_nProbalitity)
            {
                nSymbolID = randomChoice();
            }
            else
            {
                // A reel on the random group gets an independent weighted draw per cell, so it
                // shows no stack.
                if(m_strCurSelGroupKey == this.RANDOM_GROUP_KEY)
                {
                    nSymbolID = randomChoice();
                }
                else
                {
                    nSymbolID = this.m_nCurSelSymbolID;   
                }
            }
            return nSymbolID;
        }

        /// <summary>
        /// Weighted draw across every symbol with weight on this reel; it needs initSymbolGroups to
        /// have created the random group, or the dictionary lookup throws.
        /// </summary>
        private int randomChoice()
        {
            GroupInfo gi = m_mapSymbolGroupInfos[this.RANDOM_GROUP_KEY];
            int nGroupFreqValue = Random.Range(0, gi.m_nTotalValue);
            // 从分组当中产生一个随机点
            int nSelSymbolID = gi.Choice(nGroupFreqValue);

            return nSelSymbolID;
        }
    };

	/// <summary>
	/// Static entry points that rebuild every reel's symbol source when the return rate changes and
	/// reassign stacked groups on each roll.
	/// </summary>
	public class ChoiceCommonFunc
	{
        public static void selectChoice()
        {
            // The integer code is cast straight to enumReturnRateTYPE, so it must match that
            // enum's values.
            int rate = OldLevelCommonFunc.getReturnRateType();
            enumReturnRateTYPE nRateType = (enumReturnRateTYPE)rate;
            SceneSlotGame.instance.m_slotsGame.m_enumReturnRateType = nRateType;
            CreateChoice();
        }

        /// <summary>
        /// 关卡创建出来的时候，或者reel 变化时，调用此函数，
        /// 计算出选择 率
        /// </summary>
        public static void CreateChoice()
		{
            SlotsGame sg = SlotsGame.instance;
            // Rebuilds only when the rate differs from the last one built; a call with the same
            // rate keeps the existing per-reel objects and groups.
            if(sg.m_enumReturnRateType == sg.m_enumPreReturnRateType)
            {
                return;
            }
            if(!OldLevelCommonFunc.RELEASE_VERSION)
            {      
                Debug.Log("-----curReturnRate: " + sg.m_enumReturnRateType + "-----preReturnRate: " + sg.m_enumPreReturnRateType);
            }
            // Recorded before building, so the next call with this rate returns early.
            sg.m_enumPreReturnRateType = sg.m_enumReturnRateType;
            enumReturnRateTYPE returnRateType = sg.m_enumReturnRateType;
            bool isStacked = LevelCommonFunctions.isStackedLevel();
            if (isStacked)
            {
                // One new object per reel replaces the whole array; symbol IDs are each symbol's
                // index j in Symbols.
                SlotsGame.instance.m_stackedChoice = new SlotsStackedChoice[SlotsGame.instance.Reels.Count];
                for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
                {
                    SlotsGame.instance.m_stackedChoice[i] = new SlotsStackedChoice();
                    SlotsGame.instance.m_stackedChoice[i].Clear();
                    // 统计每个滚轴，Symbol的总的概率，
                    for (int j = 0; j < SlotsGame.instance.Symbols.Count; j++)
                    {
                        Symbol s = SlotsGame.instance.GetSymbol(j);
                        // Each rate reads its own frequency table at reel i. Zero weights are
                        // skipped, so that symbol can never be drawn on that reel, and a rate type
                        // outside these five adds nothing.
                        if (returnRateType == enumReturnRateTYPE.enumReturnType_Rate95)
                        {
                            if (s.m_frequency95[i] != 0)
                            {
                                SlotsGame.instance.m_stackedChoice[i].Add(j, s.m_frequency95[i]);
                            }
                        }
                        else if(returnRateType == enumReturnRateTYPE.enumReturnType_Rate50)
                        {
                            if (s.m_frequency50[i] != 0)
                            {
                                SlotsGame.instance.m_stackedChoice[i].Add(j, s.m_frequency50[i]);
                            }
                        }
                        else if(returnRateType == enumReturnRateTYPE.enumReturnType_Rate140)
                        {
                            if (s.m_frequency140[i] != 0)
                            {
                                SlotsGame.instance.m_stackedChoice[i].Add(j, s.m_frequency140[i]);
                            }
                        }
                        else if(returnRateType == enumReturnRateTYPE.enumReturnType_Rate70)
                        {
                            if (s.m_frequency70[i] != 0)
                            {
                                SlotsGame.instance.m_stackedChoice[i].Add(j, s.m_frequency70[i]);
                            }
                        }
                        else if(returnRateType == enumReturnRateTYPE.enumReturnType_Rate300)
                        {
                            if (s.m_frequency300[i] != 0)
                            {
                                SlotsGame.instance.m_stackedChoice[i].Add(j, s.m_frequency300[i]);
                            }
                        }
                        else
                        {

                        }
                    }
                    SlotsGame.instance.m_stackedChoice[i].m_strReelName = "Reel"+i.ToString();
                    string strLevelName = OldLevelCommonFunc.m_strThemeKey;
                    // Grouping runs after all Add calls for this reel, as initSymbolGroups
                    // requires.
                    SlotsGame.instance.m_stackedChoice[i].initSymbolGroups(strLevelName);
                }

                // Gives each reel a selected group and symbol as soon as the rebuild ends.
                RefreshReelSymbolID();
            }
            else
            {
                // Non-stacked levels get plain weighted sources per reel, with the same weights
                // and no grouping or refresh step.
                SlotsGame.instance.choice = new SlotsRandomChoice[SlotsGame.instance.Reels.Count];
                for (int i = 0; i < SlotsGame.instance.Reels.Count; i++)
                {
                    SlotsGame.instance.choice[i] = new SlotsRandomChoice();
                    SlotsGame.instance.choice[i].Clear();
                    // 统计每个滚轴，Symbol的总的概率，
                    for (int j = 0; j < SlotsGame.instance.Symbols.Count; j++)
                    {
                        Symbol s = SlotsGame.instance.GetSymbol(j);
                        if (returnRateType == enumReturnRateTYPE.enumReturnType_Rate95)
                        {
                            if (s.m_frequency95[i] != 0)
                            {
                                SlotsGame.instance.choice[i].Add(j, s.m_frequency95[i]);
                            }
                        }
                        else if(returnRateType == enumReturnRateTYPE.enumReturnType_Rate50)
                        {
                            if (s.m_frequency50[i] != 0)
                            {
                                SlotsGame.instance.choice[i].Add(j, s.m_frequency50[i]);
                            }
                        }
                        else if(returnRateType == enumReturnRateTYPE.enumReturnType_Rate140)
                        {
                            if (s.m_frequency140[i] != 0)
                            {
                                SlotsGame.instance.choice[i].Add(j, s.m_frequency140[i]);
                            }
                        }
                        else if(returnRateType == enumReturnRateTYPE.enumReturnType_Rate70)
                        {
                            if (s.m_frequency70[i] != 0)
                            {
                                SlotsGame.instance.choice[i].Add(j, s.m_frequency70[i]);
                            }
                        }
                        else if(returnRateType == enumReturnRateTYPE.enumReturnType_Rate300)
                        {
                            if (s.m_frequency300[i] != 0)
                            {
                                SlotsGame.instance.choice[i].Add(j, s.m_frequency300[i]);
                            }
                        }
                        else
                        {

                        }
                    }
                }
            }
		}
        /// <summary>
        /// 每次rollReel后，调用此函数，更新symbol ID
        /// </summary>
        public static void RefreshReelSymbolID()
        {
            // Works in stages. It draws a short list of candidate group indices, then gives each
            // reel one of them, or the last index by a level-specific percentage. A level helper
            // then copies one reel's group onto the reels after it, and finally each reel's
            // SlotsStackedChoice draws its symbol. It indexes m_stackedChoice for every reel, so
            // it needs the stacked objects CreateChoice builds.
            SlotsGame sg = SlotsGame.instance;
            bool isArab = sg.m_enumLevelType == enumLEVELTYPE.enumLevelType_Arab;
            bool isAfrica = sg.m_enumLevelType == enumLEVELTYPE.enumLevelType_WildAfrica;
            bool isRedHat = sg.m_enumLevelType == enumLEVELTYPE.enumLevelType_RedHat;

            int nRatePercent = 0;
            int nReelKindCount = 0;
            // Number of candidate groups shared by all reels this roll: 5 for rates 95, 50 and 70,
            // 4 for 140, 3 for 300, otherwise 0. Fewer candidates make reels more likely to share
            // a group.
            if(sg.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate95)
            {
                nReelKindCount = 5;
            } 
            if(sg.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate140)
            {
                nReelKindCount = 4;
            }
            if(sg.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate300)
            {
                nReelKindCount = 3;
            }
            if(sg.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate50
                || sg.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate70)
            {
                nReelKindCount = 5;
            }
            List<int> listTemp = new List<int>();
            // 11 indices cover group0 to group9 plus random. WildAfrica uses 8, so its last index
            // 7 means random only when refreshCurSelSymbolID finds exactly seven named groups or
            // no group7 in the map.
            int nGroupCount = 11;
            if(isAfrica)
            {
                nGroupCount = 8; // africa 是8组
            }
            if(isAfrica)
            {
                nReelKindCount = nReelKindCount>8 ? 8 : nReelKindCount;
            }
            // Candidates are drawn with repeats allowed, and Range's exclusive upper bound keeps
            // them in [0, nGroupCount). Example at rate 300: three draws such as 4, 4, 9 give two
            // distinct groups for the whole machine.
            for(int k=0; k<nReelKindCount; k++)
            {
                int nRand = Random.Range(0, nGroupCount);
                listTemp.Add(nRand);
            }
            // The comparer returns a coin flip, which reorders the candidates at random.
            listTemp.Sort((int x, int y)=>Random.value<0.5?-1:1);
            int nReelKindCount2 = listTemp.Count;
            if(isRedHat)
            {
                nRatePercent = 5;
            }
            if(isAfrica)
            {
                nRatePercent = 60;
            } 
            else if(isArab)
            {
                nRatePercent = 30;
            }
            else
            {

            }
            List<int> listReelGroupIndex = new List<int>();
            int nReelCount = sg.Reels.Count;
            for(int i=0; i<nReelCount; i++)
            {
                int nRand = 0;
                // Each reel picks a candidate uniformly; with candidates 4, 4, 9 a reel lands on
                // group 4 two times in three.
                nRand = Random.Range(0, nReelKindCount2);
                int nReelGroupIndex = listTemp[nRand];
                // Override to the last index: 5% for RedHat, 60% for WildAfrica, 30% for Arab,
                // none otherwise. With 11 groups, index 10 resolves to random.
                if(nRatePercent > 0)
                {
                    int n = Random.Range(0, 100);
                    if(n < nRatePercent)
                    {
                        nReelGroupIndex = nGroupCount - 1;
                    }
                }
                listReelGroupIndex.Add(nReelGroupIndex);
            }

            // Level helpers run after the per-reel picks and may overwrite them, including reels
            // that took the override above.
            if(isRedHat)
            {
                ModifyRedHatReelGroupIndex(ref listReelGroupIndex);
            }
            if(isArab)
            {
                ModifyArabReelGroupIndex(ref listReelGroupIndex);
            }
            if(isAfrica)
            {
                ModifyAfricaReelGroupIndex(ref listReelGroupIndex);
            }
            // Each reel draws its own symbol from its group, so two reels sharing a group index
            // can still show different symbols.
            for(int i=0; i<nReelCount; i++)
            {
                int nReelGroupIndex = listReelGroupIndex[i];

                sg.m_stackedChoice[i].refreshCurSelSymbolID(nReelGroupIndex);
            }
        }

        /// <summary>
        /// 90%的概率，按返还率让第一个reel之后的若干reel和第一个reel同组
        /// </summary>
        /// <param name="listReelGroupIndex">各reel的组ID</param>
        private static void ModifyRedHatReelGroupIndex(ref List<int> listReelGroupIndex)
        {
            // Returns for n from 0 to 9, leaving the candidate picks unchanged.
            int n = Random.Range(0, 100);
            if(n < 10)
            {
                return;
            }
            SlotsGame sg =  SlotsGame.instance;
            int randomCount = 0;
            int nReelIndex = 0;
            // A higher return rate links more reels: 5 at rate 300, 4 at 140, 3 at 95 and 70, 2 at
            // 50, 0 otherwise.
            if(sg.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate300)
            {
                randomCount = 5;
            }
            else if(sg.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate140)
            {
                randomCount = 4;
            }
            else if(sg.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate95)
            {
                randomCount = 3;
            }
            else if(sg.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate50)
            {
                randomCount = 2;
            }
            else if(sg.m_enumReturnRateType == enumReturnRateTYPE.enumReturnType_Rate70)
            {
                randomCount = 3;
            }
            else
            {

            }
            int nGroupID = listReelGroupIndex[nReelIndex]; // 取得 第一个 reel 的组ID ，其它的reel 都要和第一个reel，同组
            // Copies reel 0's group onto reels 1 to randomCount-1 with no bounds check, so the
            // list needs at least randomCount reels. For example, rate 140 makes reels 0 to 3
            // share one group, while randomCount 0 or 1 changes nothing.
            for(int k=nReelIndex+1; k<(nReelIndex+randomCount); k++)
            {
                listReelGroupIndex[k] = nGroupID;
            }
        }
        /// <summary>
        /// 90%的概率，从第0,1,2个reel中随机选一个，让它之后的若干reel和它同组
        /// </summary>
        /// <param name="listReelGroupIndex">各reel的组ID</param>
        private static void ModifyArabReelGroupIndex(ref List<int> listReelGroupIndex)
        {
            int n = Random.Range(0, 100);
            if(n < 10)
            {
                return;
            }
            SlotsGame sg = SlotsGame.instance;
            int randomCount = 0;
            int nReelIndex = 0;
            randomCount = 3;
            // Span length: 4 with 40%, 5 with 10%, 3 with 20%, 2 with 30%.
            n = Random.Range(0, 100);
            if(n<40)
            {
                randomCount = 4;
            }
            else if(n<50)
            {
                randomCount = 5;
            }
            else if(n<70)
            {
                randomCount = 3;
            }
            else
            {
                randomCount = 2;
            }
            // 随机命中第0,1,2中的一个Reels 组
            n = Random.Range(0, 100);
            // Start reel: 0 with 70%, 1 with 10%, 2 with 20%; reading index 2 needs at least three
            // reels.
            if(n<70)
            {
                nReelIndex = 0;
            }
            else if(n<80)
            {
                nReelIndex = 1;
            }
            else
            {
                nReelIndex = 2;
            }
            int nGroupID = listReelGroupIndex[nReelIndex];
            int nReelCount = listReelGroupIndex.Count;
            // Copies the start reel's group onto the next randomCount-1 reels, stopping at the
            // last reel. Example: start 2, span 4 and five reels sets reels 3 and 4, then k = 5
            // breaks.
            for(int k=nReelIndex+1; k<(nReelIndex+randomCount); k++)
            {
                if(k > nReelCount-1)
                {
                    break;
                }
                listReelGroupIndex[k] = nGroupID;
            }
        }
        /// <summary>
        /// 40%的概率，从第0,1,2个reel中随机选一个，让它之后的若干reel和它同组
        /// </summary>
        /// <param name="listReelGroupIndex">各reel的组ID</param>
        private static void ModifyAfricaReelGroupIndex(ref List<int> listReelGroupIndex)
        {
            // Returns for n from 0 to 59, leaving the picks unchanged.
            int n = Random.Range(0, 100);
            if(n < 60)
            {
                return;
            }
            SlotsGame sg = SlotsGame.instance;
            int randomCount = 0;
            int nReelIndex = 0;
            randomCount = 2;
            // Span: 3 with 10%, 1 with 60%, 2 with 30%. A span of 1 leaves the loop empty, so most
            // active calls change no reel.
            n = Random.Range(0, 100);
            if(n<10)
            {
                randomCount = 3;
            }
            else if(n<70)
            {
                randomCount = 1;
            }
            else
            {
                randomCount = 2;
            }
            // 随机命中第0,1,2中的一个Reels 组
            n = Random.Range(0, 100);
            // Start reel: 0 with 10%, 1 with 40%, 2 with 50%.
            if(n<10)
            {
                nReelIndex = 0;
            }
            else if(n<50)
            {
                nReelIndex = 1;
            }
            else
            {
                nReelIndex = 2;
            }
            int nGroupID = listReelGroupIndex[nReelIndex];
            int nReelCount = listReelGroupIndex.Count;
            // Same bounded copy as the Arab helper; for example, start 1 with span 3 sets reels 2
            // and 3 to reel 1's group.
            for(int k=nReelIndex+1; k<(nReelIndex+randomCount); k++)
            {
                if(k > nReelCount-1)
                {
                    break;
                }
                listReelGroupIndex[k] = nGroupID;
            }
        }
	}

}
