using System.Collections.Generic;
using UnityEngine;

// This class stores effects inside a cache that can be initialized with a specified number of elements.
// Effects stored in the cache are objects that are usually instantiated multiple times throughout the game
// and are disabled when not in use. When a new instance is needed, instead of instantiating a new object, we create
// an instance based on the effect stored inside the cache to save CPU resources.
public class EffectCache : MonoBehaviour 
{
    public bool m_bInitedFlag = false;

    /// <summary>
    /// Resolved lazily by the instance getter on first access and then reused.
    /// </summary>
    private static EffectCache _instance = null;

    // The dictionary that constains each difference effect.
    // The value of this dictionary is a list of cached effects.
    public Dictionary<string, List<CACHEEFFECT>> m_dictCacheEffects = new Dictionary<string, List<CACHEEFFECT>>();

    public EffectCache()
    {

    }

    // Singleton pattern.
    public static EffectCache instance
    {
        get 
        {
            // Requires a GameObject named "LevelInfo" when the cache node is missing, or the
            // SetParent call throws. If the found node has no EffectCache, _instance stays null
            // and the search runs again on the next access.
            if (_instance == null)
            {
                // The current theme name.
                string strThemeKey = DalnoTo.OldLevelCommonFunc.m_strThemeKey;
                string strObjectName = string.Empty;

                // Every object that stores effect instances is called "effectCacheDir".
                strObjectName = "NewGameNode/LevelInfo/effectCacheDir";

                var obj = GameObject.Find(strObjectName);
                if (obj == null)
                {
                    GameObject LevelInfoObj = GameObject.Find("LevelInfo");
                    obj = new GameObject("effectCacheDir");
                    obj.transform.SetParent(LevelInfoObj.transform);
                    obj.AddComponent<EffectCache>();
                }
                // The node sits at the origin with unit scale under its parent, so effects
                // parented with worldPositionStays false use plain local coordinates.
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                _instance = obj.GetComponent<EffectCache>();
            }
            return _instance;
        }
    }

    public void Awake()
    {

    }

    void Start()
    {

    }

    // changes the reference value of custom effects to refresh
    static int m_nRefOpenTigerDragonDoorEffect = 249;
    static void refreshCustomEffectInfo(GameObject obj, string strName)
    {
        if (strName == "OpenTigerDragonDoorEffect")
        {
            changeTigerDragonDoorEffectRef(obj, m_nRefOpenTigerDragonDoorEffect);

            m_nRefOpenTigerDragonDoorEffect--;
        }
    }

    // Changes the reference value of all materials inside the Tiger and Dragon's effect
    static void changeTigerDragonDoorEffectRef(GameObject obj, int nRef)
    {
        // Requires the children "menAni/Mask", "menAni/left" and "menAni/right", each with a
        // SpriteRenderer, or Find/GetComponent fails.
        int nStecil = Shader.PropertyToID("_Stencil");
        SpriteRenderer[] arrySR = new SpriteRenderer[3];
        SpriteRenderer SRMask = obj.transform.Find("menAni/Mask").gameObject.GetComponent<SpriteRenderer>();
        SpriteRenderer SRLeft = obj.transform.Find("menAni/left").gameObject.GetComponent<SpriteRenderer>();
        SpriteRenderer SRRight = obj.transform.Find("menAni/right").gameObject.GetComponent<SpriteRenderer>();
        arrySR[0] = SRMask;
        arrySR[1] = SRLeft;
        arrySR[2] = SRRight;
        foreach (var SR in arrySR)
        {
            var sharedMat = SR.sharedMaterial;
            // Each renderer gets a new Material carrying its own stencil value, so one door
            // instance's reference does not affect the others.
            var newMat = new Material(sharedMat);
            newMat.SetInt(nStecil, nRef);
            SR.material = newMat;
        }
    }

    // Adds an effect inside the cache by its name.
    // A list can contain multiple cached effects, all with the same name.
    public static void addCacheEffect(string strEffectKey, EffectObj effectObj)
    {
        // The caller is already showing this effect, so it goes in as used and getCacheEffect will
        // not hand it out until reuseCacheEffect clears the flag.
        effectObj.m_bUsed = true;

        CACHEEFFECT cacheEffect = new CACHEEFFECT();
        cacheEffect.m_effectObj = effectObj;

        bool bInside = instance.m_dictCacheEffects.ContainsKey(strEffectKey);
        if (bInside)
        {
            (instance.m_dictCacheEffects[strEffectKey]).Add(cacheEffect);
        }
        else 
        {
            List<CACHEEFFECT> arrayEffect = new List<CACHEEFFECT>();
            arrayEffect.Add(cacheEffect);
            instance.m_dictCacheEffects.Add(strEffectKey, arrayEffect);
        }

        // Keys are full asset paths, so the door effect is found by substring.
        bool bDDEffect = strEffectKey.Contains("OpenTigerDragonDoorEffect");
        if (bDDEffect)
        {
            string strEffectName = "OpenTigerDragonDoorEffect";
            refreshCustomEffectInfo(effectObj.m_effectGo, strEffectName);
        }
    }

    // All the PS (particle systems) that are in "world space" don't really support being cached.
    // These effects use such particle systems.
    // https://docs.unity3d.com/ScriptReference/ParticleSystem.MainModule-simulationSpace.html
    public static bool isWorldTypePSEffect(string strEffectKey)
    {
        // Keys are full asset paths, so the effect is found by substring; any other key returns false.
        if (strEffectKey.Contains("target_collect_ice") ||
            strEffectKey.Contains("target_collect_blackcoc"))
        {
            return true;
        }

        return false;
    }

    // Gets a cached effect based on its name.
    public static EffectObj getCacheEffect(string strEffectKey)
    {
        bool bInside = instance.m_dictCacheEffects.ContainsKey(strEffectKey);
        if (!bInside)
        {
            return null;
        }

        List<CACHEEFFECT> arrayCacheEffect = instance.m_dictCacheEffects[strEffectKey];

        int length = arrayCacheEffect.Count;
        for (int i = 0; i < length; ++i)
        {
            var cacheEffect = arrayCacheEffect[i];
            // An effect destroyed by removeEffect compares equal to null under Unity's operator
            // and is skipped. Its entry stays in the list.
            if(cacheEffect.m_effectObj == null)
            {
                continue;
            }

            if (cacheEffect.m_effectObj.m_bUsed)
            {
                continue;
            }

            // World space particle systems are cleared and delayed before they are reused
            bool isWorldTypePS = isWorldTypePSEffect(strEffectKey);
            if (isWorldTypePS)
            {
                // Requires a child named "Particle System". Clearing drops particles left from the
                // last use before the effect is shown again.
                var currPS = cacheEffect.m_effectObj.m_effectGo.transform.Find("Particle System").gameObject.GetComponent<ParticleSystem>();
                currPS.Clear();
                currPS.startDelay = 0.05f;
            }

            cacheEffect.m_effectObj.m_effectGo.SetActive(true);

            // Set before returning, so a second call in the same frame picks a different entry.
            cacheEffect.m_effectObj.m_bUsed = true;
            return cacheEffect.m_effectObj;
        }

        return null;
    }

    // Initializes all cached effects based on the current levelID and its preset of effects.
    public static void createEffectCache(int nLevelID)
    {
        // Once initialized this function doesn't run again
        if (instance.m_bInitedFlag == true)
        {
            return;
        }
        else
        {
            // The flag is set before any loading, so a failed load is not retried on a later call.
            instance.m_bInitedFlag = true;
        }

        // The number of cached effects per effect starts at 6
        int nEffectCount = 6;

        // The current theme name.
        string strThemeKey = DalnoTo.OldLevelCommonFunc.m_strThemeKey;
        // The current theme path, cached effects come from here
        string strLevelPath = DalnoTo.OldLevelCommonFunc.GetLevelPathByName(strThemeKey);

        string[] arrayInitCacheEffectPath = new string[1]
        {
            // The pay line effect is populated for all symbols.
            strLevelPath + "SpecialEffectAnimation/lztukuai",
        };

        // Populate the number of selected cached effects
        int arrayLength = arrayInitCacheEffectPath.Length;
        for (int k = 0; k < arrayLength; ++k)
        {
            // The key format "Assets/<path>.prefab" must match the one built in
            // EffectObj.CreateAndShow, or prewarmed instances are never found.
            string strEffectPath = "Assets/" + arrayInitCacheEffectPath[k] + ".prefab";

            GameObject effectPrefab = DalnoTo.OldLevelCommonFunc.CallLuaLoadAssetFromAssetBundle(strEffectPath);
            if (effectPrefab == null)
            {
                continue;
            }

            int nInitCount = nEffectCount;

            // Used to dynamically create the number of pay line effects that are required
            bool bPayLineEffectFlag = strEffectPath.Contains("lztukuai");
            if (bPayLineEffectFlag)
            {
                nInitCount = 20;
            }

            // Used to dynamically create the number of dragon tiger gate effects that are required
            bool bTigerDragonDoorEffect = strEffectPath.Contains("OpenTigerDragonDoorEffect");
            if (bTigerDragonDoorEffect)
            {
                nInitCount = 10;
            }

            List<CACHEEFFECT> tempArrayCacheEffect = new List<CACHEEFFECT>();
            // Instantiate and store the selected number of cached effects
            for (int i = 0; i < nInitCount; ++i)
            {
                CACHEEFFECT cacheEffect = new CACHEEFFECT();

                EffectObj effectObj = null;

                Vector3 vPos = new Vector3(0, 0, 0);
                if (effectPrefab == null)
                {
                    break;
                }
                GameObject effectGo = GameObject.Instantiate(effectPrefab, vPos, Quaternion.identity);
                effectGo.transform.SetParent(instance.transform, false);

                // Every cached effect must have exactly one "EffectObj" object as a child.
                effectObj = effectGo.AddComponent<EffectObj>();
                effectObj.m_bNoNeedUpdateEffect = true;
                effectObj.m_effectGo = effectGo;

                // Left inactive with m_bUsed false, so each clone is available to getCacheEffect.
                effectGo.SetActive(false); /*完成clone后将其设置为隐藏*/

                cacheEffect.m_effectObj = effectObj;

                tempArrayCacheEffect.Add(cacheEffect);

                bool bDDEffect = strEffectPath.Contains("OpenTigerDragonDoorEffect");
                if (bDDEffect)
                {
                    string strEffectName = "OpenTigerDragonDoorEffect";
                    refreshCustomEffectInfo(effectGo, strEffectName);
                }
            }

            // All the cached effects are stored with this unique key, the effect's path
            instance.m_dictCacheEffects.Add(strEffectPath, tempArrayCacheEffect);
        }
    }
}
