/*
 * Describes one slot symbol: its prefab, which is loaded from Resources and registered with
 * SymbolObjectPool, its type, and per-reel weight and payout arrays of length 10. The two
 * constructors differ only in how the frequencies are given: one value per reel in a
 * comma-separated string, or one value copied to every reel. IsNormalSymbol and IsWild classify a
 * symbol from the numeric value of its type, and IsWild also reads the live deck through
 * SlotsGame.instance for one type.
 */
using UnityEngine;
using DalnoTo;
using System;

namespace DalnoTo {
    // show information for symbol
    [Serializable]
    public class Symbol{
        public bool m_bHasSymbolInfoFlag = false;

        public GameObject prfab;
        public SymbolType type;
        public int m_nSymbolType;
        public SymbolSizeType m_enumSizeType;
        public int m_nSizeType = 0;
        public bool m_bSetLastSiblingFlag = false;
        public string m_strKindTag = string.Empty;
        public string m_strColorkind = string.Empty;
        public bool m_bFrequencyPerReel = false;
        /// <summary>
        /// Weight arrays with one slot per reel, up to 10 reels; the constructors fill the 95, 50,
        /// 140, 70 and 300 sets with the same values.
        /// </summary>
        public int[] m_frequency95 = new int[10];
        public int[] m_frequency50 = new int[10];
        public int[] m_frequency140 = new int[10];
        public int[] m_frequency20 = new int[10];
        public int[] m_frequency70 = new int[10];
        public int[] m_frequency300 = new int[10];
        public float[] m_fRewards = new float[10];
        public float[] m_freeSpinRewards = new float[10];

        public int m_nPoorSize = 15;
        public string m_strPrefabName = string.Empty;

        public Symbol(string _path, SymbolType _type, string _frequency, string _reward) {
            BaseSet(_path, _type, _reward);
            m_bFrequencyPerReel = true;
            // The string needs at least 10 comma-separated integers: fewer throws an index
            // exception, a non-integer throws FormatException, and entries past the tenth are
            // ignored.
            string[] freqStrs = _frequency.Split(',');
            for (int i=0;i<10;++i) {
                m_frequency95[i] = int.Parse(freqStrs[i]);
                m_frequency50[i] = m_frequency95[i];
                m_frequency140[i] = m_frequency95[i];
                m_frequency70[i] = m_frequency95[i];
                m_frequency300[i] = m_frequency95[i];
            }
        }
        public Symbol(string _path, SymbolType _type, int _frequency, string _reward) {
            BaseSet(_path, _type, _reward);
            m_bFrequencyPerReel = false;
            for (int i = 0; i < 10; ++i) {
                m_frequency95[i] = _frequency;
                m_frequency50[i] = _frequency;
                m_frequency140[i] = _frequency;
                m_frequency70[i] = _frequency;
                m_frequency300[i] = _frequency;
            }
        }
        /// <summary>
        /// Rewards are parsed as integers into float arrays, one per symbol count index. For
        /// example, "0,0,5,20" gives a reward of 5 at index 2, and indexes 4 to 9 stay 0. More than
        /// 10 entries throws. Free-spin rewards start as a copy of the base rewards.
        /// </summary>
        private void BaseSet(string _path, SymbolType _type, string _reward) {
            type = _type;
            SetPrefab((GameObject)Resources.Load(_path, typeof(GameObject)));
            string[] rewardStrs = _reward.Split(',');
            for (int i = 0; i < rewardStrs.Length; ++i) {
                m_fRewards[i] = int.Parse(rewardStrs[i]);
                m_freeSpinRewards[i] = m_fRewards[i];
            }  
        }

        public bool IsNormalSymbol() {
            if (type == SymbolType.Normal || type == SymbolType.NormalDouble)
                return true;
            int nType = (int)type;
            // Besides the two named types, any type whose value is between 1001 and 4004,
            // inclusive, counts as normal.
            if (nType >= 1001 && nType <= 4004)
                return true;

            return false;
        }
        public bool IsWild() {
            int nType = (int)type;
            // Any type value above 10000 is a wild, whatever its name.
            if (nType > 10000)
                return true;
            if (type == SymbolType.Wild)
                return true;
            if (type == SymbolType.WildDouble)
                return true;
            if (type == SymbolType.Wild2X)
                return true;
            if (type == SymbolType.Wild3X)
                return true;
            if (type == SymbolType.Big3_1_1&& m_strKindTag == "Witch")
                return true;
            // For this type the answer depends on the global deck and not on this symbol: it
            // checks the kind tag of the symbol at Deck[RowCount]. With RowCount 3, that is
            // Deck[3], which in the reel-by-reel layout of GetDeck_TestVideo is the first cell of
            // the second reel.
            if (type == SymbolType.Big3_other) {
                int nRowCount = SlotsGame.instance.RowCount;
                int nIndex = SlotsGame.instance.Deck[nRowCount];
                Symbol symbol = SlotsGame.instance.GetSymbol(nIndex);
                string strKindTag = symbol.m_strKindTag;
                if (strKindTag == "Witch")
                    return true;
            }
            return false;
        }
        public void SetPrefab(GameObject go) {
            prfab = go;
            if (go != null) {
                // Every prefab set through here is added to the pool with a size of 15; a null
                // prefab is stored but not pooled.
                SymbolObjectPool.AddPoolItem(go, 15);
            }
        }
    }
}
