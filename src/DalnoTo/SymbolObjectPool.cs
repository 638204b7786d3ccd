/*
 * Keeps hidden copies of symbol prefabs in static dictionaries, so they outlast any one scene. The
 * expected order is AddPoolItem for each prefab and size, then CreateStartupPools to make the
 * copies up front. After that, Spawn and Unspawn move objects between the free lists and use.
 * Spawn also works on a prefab that was never added: it makes new copies and a free list for it,
 * so a pool size only sets how many copies exist ahead of time. CreateObject is the one place
 * copies are made, and it records each copy's prefab and its components.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DalnoTo
{
    /// <summary>
    /// Reuses symbol objects per prefab. Spawn hands out an active object, Unspawn hides it for
    /// the next Spawn of its prefab; an object the pool did not make is destroyed instead. The
    /// info maps hold each pooled object's components, filled when the object is made.
    /// </summary>
    public static class SymbolObjectPool
    {
        /// <summary>
        /// Keyed by the copy and filled by CreateObject only for copies that carry the component,
        /// so callers can find the component without GetComponent. Unspawn leaves the entry in
        /// place, so a free copy still maps to its component.
        /// </summary>
        public static Dictionary<GameObject, ArabGemWildSymbolInfo> m_mapArabSymbolGemInfo = new Dictionary<GameObject, ArabGemWildSymbolInfo>();
        public static Dictionary<GameObject, HighLightEffect> m_mapHighLightEffect = new Dictionary<GameObject, HighLightEffect>();
        public static Dictionary<GameObject, RedHatCollectSymbolInfo> m_mapRedHatCollectSymbolInfo = new Dictionary<GameObject, RedHatCollectSymbolInfo>();
        public static Dictionary<GameObject, WitchMagicBallSymbolInfo> m_mapWitchMagicBallInfo = new Dictionary<GameObject, WitchMagicBallSymbolInfo>();

        /// <summary>
        /// Prefab to the number of copies wanted up front; read only by CreateStartupPools.
        /// </summary>
        static Dictionary<GameObject, int> m_mapPoolSizes = new Dictionary<GameObject, int>();
        /// <summary>
        /// Prefab to its hidden copies, used as a stack: Spawn takes from the end and Unspawn adds
        /// to it.
        /// </summary>
        static Dictionary<GameObject, List<GameObject>> m_mapFreeObjects = new Dictionary<GameObject, List<GameObject>>();
        // Every object the pool made, in use or free, to its prefab.
        static Dictionary<GameObject, GameObject> m_mapObjectPrefabs = new Dictionary<GameObject, GameObject>();

        public static void AddPoolItem(GameObject prefab, int nSize)
        {
            // Calling again for the same prefab replaces the size but keeps its list and any
            // copies already made.
            m_mapPoolSizes[prefab] = nSize;
            if (!m_mapFreeObjects.ContainsKey(prefab))
            {
                m_mapFreeObjects.Add(prefab, new List<GameObject>());
            }
        }

        /// <summary>
        /// Fills each pool up to its size with hidden objects.
        /// </summary>
        public static void CreateStartupPools()
        {
            foreach (KeyValuePair<GameObject, int> pair in m_mapPoolSizes)
            {
                if (pair.Key == null)
                {
                    continue;
                }
                List<GameObject> listFree = m_mapFreeObjects[pair.Key];
                // Copies destroyed with their parent compare equal to null in Unity, and they are
                // dropped here before the count is taken.
                listFree.RemoveAll(go => go == null);
                // This only adds copies. With size 3 and one live free copy, two are made; a list
                // already longer than the size keeps its extras.
                while (listFree.Count < pair.Value)
                {
                    GameObject go = CreateObject(pair.Key);
                    go.SetActive(false);
                    listFree.Add(go);
                }
            }
        }

        public static GameObject Spawn(GameObject prefab)
        {
            List<GameObject> listFree;
            if (!m_mapFreeObjects.TryGetValue(prefab, out listFree))
            {
                listFree = new List<GameObject>();
                m_mapFreeObjects.Add(prefab, listFree);
            }
            // Takes the most recently freed copy first and goes on until a live one turns up or
            // the list runs out, in which case a new copy is made below.
            while (listFree.Count > 0)
            {
                GameObject goFree = listFree[listFree.Count - 1];
                listFree.RemoveAt(listFree.Count - 1);
                // Objects destroyed with their parent (a reel, a scene) are dropped.
                if (goFree != null)
                {
                    goFree.SetActive(true);
                    return goFree;
                }
            }
            GameObject go = CreateObject(prefab);
            go.SetActive(true);
            return go;
        }

        public static void Unspawn(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            GameObject prefab;
            // A copy's prefab is known only if CreateObject made it, so anything made elsewhere
            // has no free list to return to.
            if (!m_mapObjectPrefabs.TryGetValue(go, out prefab))
            {
                Object.Destroy(go);
                return;
            }
            List<GameObject> listFree = m_mapFreeObjects[prefab];
            // A copy unspawned twice is added only once, so two Spawns cannot hand out the same
            // object. Contains walks the whole list.
            if (!listFree.Contains(go))
            {
                go.SetActive(false);
                listFree.Add(go);
            }
        }

        static GameObject CreateObject(GameObject prefab)
        {
            GameObject go = Object.Instantiate(prefab);
            // Registered before the component lookups, so Unspawn can send this copy back to its
            // prefab's list.
            m_mapObjectPrefabs.Add(go, prefab);

            ArabGemWildSymbolInfo gemInfo = go.GetComponent<ArabGemWildSymbolInfo>();
            if (gemInfo != null)
            {
                m_mapArabSymbolGemInfo.Add(go, gemInfo);
            }
            HighLightEffect highLight = go.GetComponent<HighLightEffect>();
            if (highLight != null)
            {
                m_mapHighLightEffect.Add(go, highLight);
            }
            RedHatCollectSymbolInfo collectInfo = go.GetComponent<RedHatCollectSymbolInfo>();
            if (collectInfo != null)
            {
                m_mapRedHatCollectSymbolInfo.Add(go, collectInfo);
            }
            WitchMagicBallSymbolInfo magicBallInfo = go.GetComponent<WitchMagicBallSymbolInfo>();
            if (magicBallInfo != null)
            {
                m_mapWitchMagicBallInfo.Add(go, magicBallInfo);
            }
            return go;
        }
    }
}
