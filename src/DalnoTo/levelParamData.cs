/*
 * Serializable containers for level settings: a level holds a version, an ID and a list of
 * per-symbol entries. Each entry holds integer frequency and reward arrays of length 10, one slot
 * per index, the same layout as Symbol's arrays.
 */
using UnityEngine;
using System.Collections.Generic;


namespace DalnoTo
{
	[System.Serializable]
	public class levelParamData
	{
        public int nVersion = 1;
        public int nLevelID = -1;
        public List<symbolParam> m_listSymbolParam = new List<symbolParam>();
	}

    [System.Serializable]
    public class symbolParam
    {
        public int m_nSymbolID = -1;
        public int[] m_arryFrequency20 = new int[10];
        public int[] m_arryFrequency50 = new int[10];
        public int[] m_arryFrequency = new int[10];
        public int[] m_arryFrequency140 = new int[10];
        public int[] m_arryFrequency300 = new int[10];
        public int[] m_arryReward = new int[10];
        public int[] m_arryFreeSpinReward = new int[10];
    }
}
