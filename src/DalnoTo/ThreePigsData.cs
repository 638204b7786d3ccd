/*
 * Serializable state record whose defaults include nLevelID 16, nFullNum 20 and nFreeSpinType -1.
 */
using UnityEngine;
using DalnoTo;
using System;

namespace DalnoTo {
    [Serializable]
    public class ThreePigsData {
        public int nCollectedNum = 0;
        public double fJackpotValue = 0;
        public int nVersion = 1;
        public int nLevelID = 16;
        public int nFullNum = 20;
        public int nFreeSpinType = -1;
    }
}
