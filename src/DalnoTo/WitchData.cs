/*
 * Serializable Witch level state: a version, a level id that starts at -1, and a string-to-string
 * sticky map.
 */
using System.Collections.Generic;
using UnityEngine;


namespace DalnoTo
{
    [System.Serializable]
    public class WitchData
    {

        public int nVersion = 1;
        public int nLevelID = -1;
        public Dictionary<string, string> mapSticky = new Dictionary<string, string>();
    }

}
