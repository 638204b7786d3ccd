/*
 * Plain data holders for the sticky bonus. RedHatData is serializable and starts with nine free
 * spins and no level set. StickyBonusTypeParam fields default to -1, and SimuParam counts
 * simulation runs and free spins.
 */
using System;
using System.Collections.Generic;

namespace DalnoTo
{
	[Serializable]
	public class RedHatData
	{
		public int nStickyType = 0;
		public int nCollectedNum = 0;
		public int nAllSpinNum = 0;
		public double fAllSpinTotalBets = 0f;
		public bool bFullCollectSymbolFlag = false;
        public int nVersion = 1;
        public int nLevelID = -1;
        public List<int> listStickyWildKey = new List<int>();
        public int nCurFreeSpin = 9;
    }

    public class StickyBonusTypeParam
    {
        public int nStickyType = -1;
        public int nWolfFullNum = -1;
        public int nInitFreeSpinNum = -1;
        public int nMaxFreeSpinNum = -1;
        public List<int> listStickyKeys = new List<int>();
    }

	public class SimuParam
	{
		public int nTotalTimes = 0;
		public int nTotalFreeSpins = 0;
	}
}
