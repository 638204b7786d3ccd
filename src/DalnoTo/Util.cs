/*
 * Small shared helpers: an int UnityEvent type, short coin text, a quadratic ease-out, a name
 * search down a transform tree, and a cache of WaitForSeconds objects by duration. Only YieldCache
 * keeps state, and its map grows by one entry per distinct duration.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;

namespace DalnoTo
{
    /// <summary>
    /// A non-generic subclass marked Serializable, so Unity can show it and its listeners in the
    /// inspector.
    /// </summary>
    [Serializable]
    public class IntEvent : UnityEvent<int>
    {
    }

    public static class Util
    {
        /// <summary>
        /// Short coin text: 950, 1.5K, 12M, 3.25B.
        /// </summary>
        public static string CoinsToString(double dCoins)
        {
            // Checked from the largest unit down, with up to two decimals and trailing zeros
            // dropped: 1234567 gives 1.23M, and 2000 gives 2K.
            if (dCoins >= 1e9)
            {
                return (dCoins / 1e9).ToString("0.##", CultureInfo.InvariantCulture) + "B";
            }
            if (dCoins >= 1e6)
            {
                return (dCoins / 1e6).ToString("0.##", CultureInfo.InvariantCulture) + "M";
            }
            if (dCoins >= 1e3)
            {
                return (dCoins / 1e3).ToString("0.##", CultureInfo.InvariantCulture) + "K";
            }
            return dCoins.ToString("0", CultureInfo.InvariantCulture);
        }

        public static float easeOutQuad(float fStart, float fEnd, float fTime)
        {
            fTime = Mathf.Clamp01(fTime);
            // At time 0.5, 1 - 0.5 * 0.5 = 0.75, so going from 0 to 100 gives 75. Times outside
            // 0..1 are clamped first.
            return fStart + (fEnd - fStart) * (1 - (1 - fTime) * (1 - fTime));
        }

        /// <summary>
        /// Depth-first search of the whole hierarchy below the transform, inactive children too.
        /// </summary>
        public static Transform FindDeepChild(this Transform trParent, string strName)
        {
            // Only the transform's descendants are compared, not the transform itself. At each
            // level the first match in child order wins, and null comes back when nothing matches.
            for (int i = 0; i < trParent.childCount; i++)
            {
                Transform trChild = trParent.GetChild(i);
                if (trChild.name == strName)
                {
                    return trChild;
                }
                Transform trFound = trChild.FindDeepChild(strName);
                if (trFound != null)
                {
                    return trFound;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// One WaitForSeconds per duration, shared by every coroutine that waits that long.
    /// </summary>
    public static class YieldCache
    {
        static Dictionary<float, WaitForSeconds> m_mapWaits = new Dictionary<float, WaitForSeconds>();

        public static WaitForSeconds Wait(float fSeconds)
        {
            WaitForSeconds wait;
            // Keys are exact floats, so 0.5f and 0.5000001f get separate entries.
            if (!m_mapWaits.TryGetValue(fSeconds, out wait))
            {
                wait = new WaitForSeconds(fSeconds);
                m_mapWaits.Add(fSeconds, wait);
            }
            return wait;
        }
    }
}
