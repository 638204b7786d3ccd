/*
 * Declares serializable save data for the Alice level, which starts at version 1 with no free-spin
 * type and an empty sticky-key list. It also declares a plain holder of free-spin counts and type
 * for simulation.
 */
using UnityEngine;
using System.Collections.Generic;
using DalnoTo;

namespace DalnoTo
{
    [System.Serializable]
    public class AliceData
    {
        public int nVersion = 1;

        public int nLevelID = (int)DalnoTo.enumLEVELID.eLevelID_Alice;

        public int nFreeSpinType = (int)AliceFreeSpinType.None;

        public List<int> listStickyAliceKey = new List<int>();
    }

    public class AliceSimuParam     //用在模拟htm函数中
    {
        public int nBeginFreeSpinNum = 0;

        public int nRetrigerFreeSpinNum = 0;

        public int nFreeSpinType = (int)AliceFreeSpinType.None;
    }
}
