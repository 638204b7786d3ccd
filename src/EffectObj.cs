/*
 * Hands out animated effect instances by enumEffectType and returns them to a shared pool in
 * EffectCache instead of destroying them. CreateAndShow turns the type into a prefab path under
 * the current theme and builds the key "Assets/<path>.prefab". It first asks
 * EffectCache.getCacheEffect for an idle instance with that key. Otherwise it loads the prefab,
 * instantiates it under the cache object and registers it with EffectCache.addCacheEffect. m_bUsed
 * is the flag shared with EffectCache: getCacheEffect only returns entries with it cleared,
 * reuseCacheEffect clears it and hides the object, and removeEffect sets it and destroys the
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EffectObj : MonoBehaviour
{
    /// <summary>
    /// Root object of the effect; both creation paths add this component to that same object, so
    /// destroying it also destroys this component.
    /// </summary>
    public GameObject m_effectGo;

    // For spesific effects that shouldn't be updated every frame
    public bool m_bNoNeedUpdateEffect;
    /// <summary>
    /// Type of the most recent showing; a pooled instance can serve several types that share a
    /// path, so CreateAndShow sets it on every handout and reuseCacheEffect reads it.
    /// </summary>
    private enumEffectType m_enumEffectType;
    
    // Checks if the effect is already used or not
    public bool m_bUsed = false;

    /// <summary>
    /// Both are filled lazily by playAni on first use and then kept for later showings of this
    /// instance.
    /// </summary>
    Animator m_animator;
    string m_strDefaultStateName = string.Empty;

    public EffectObj()
    {

    }

    void Start()
    {
    }

    void Update()
    {
        if (m_bNoNeedUpdateEffect == true)
            return;
    }

    public GameObject getEffectGO()
    {
        return m_effectGo;
    }

    // Shows the selected effect at a specified position and sets it as a child of the selected parent
    public static EffectObj CreateAndShow(Vector2 posEffect, enumEffectType effectType, Transform parent)
    {
        // SetParent without the false argument keeps the current world position, so only the
        // parent changes and the effect stays where the two-argument overload placed it.
        EffectObj effectObj = CreateAndShow(posEffect, effectType);
        if (effectObj != null)
            effectObj.m_effectGo.transform.SetParent(parent);

        return effectObj;
    }

    // Shows the selected effect at a specified position
    public static EffectObj CreateAndShow(Vector2 posEffect, enumEffectType effectType)
    {
        // The current LevelType
        int nLevelType = (int)DalnoTo.SlotsGame.instance.m_enumLevelType;

        string strEffectPath = string.Empty;
        GameObject effectPrefab = null;

        // The current theme name.
        string strThemeKey = DalnoTo.OldLevelCommonFunc.m_strThemeKey;
        // The current theme path.
        string strLevelPath = DalnoTo.OldLevelCommonFunc.GetLevelPathByName(strThemeKey);

        // Gets where the effect that is going to be shown is located.
        switch (effectType)
        {
            // Red Hat levels with six rows use lztukuai2, a different key and so a separate pool
            // filled on demand; lztukuai is the key createEffectCache pre-fills with 20 instances.
            case enumEffectType.EnumEffectType_PayLineSymbol:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/lztukuai";
                DalnoTo.SlotsGame slotsGame = DalnoTo.SlotsGame.instance;
                if (slotsGame.m_enumLevelType == DalnoTo.enumLEVELTYPE.enumLevelType_RedHat && 
                    slotsGame.RowCount == 6)
                {
                    strEffectPath = strLevelPath + "SpecialEffectAnimation/lztukuai2";
                }
                break;

            case enumEffectType.EnumEffectType_ScatterEffect:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/lzDDFreeSpin";
                break;
            case enumEffectType.EnumEffectType_ScatterEffectReel5:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/lzDDFreeSpinReel5";
                break;
            case enumEffectType.EnumEffectType_ArabBonusGameGemClick:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/BonusEffect/GemClickEffect";
                break;
            case enumEffectType.EnumEffectType_ArabGrandGem:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/GrandGemEffect";
                break;
            case enumEffectType.EnumEffectType_ArabMajorGem:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/MajorGemEffect";
                break;
            case enumEffectType.EnumEffectType_ArabMinorGem:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/MinorGemEffect";
                break;
            case enumEffectType.EnumEffectType_ArabGem1Collect:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/gem1CollectEffect";
                break;
            case enumEffectType.EnumEffectType_ArabGem2Collect:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/gem2CollectEffect";
                break;
            case enumEffectType.EnumEffectType_ArabGem3Collect:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/gem3CollectEffect";
                break;
            case enumEffectType.EnumEffectType_PixieWildFly:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/TXWildFly";
                break;
            case enumEffectType.EnumEffectType_ResetRespinEffect:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/RespinEffect";
                break;
            case enumEffectType.EnumEffectType_ResetRespinEffect_FreeSpin:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/RespinEffect_FreeSpin";
                break;
            case enumEffectType.EnumEffectType_OceanChangeWild:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/ChangeWild";
                break;
            case enumEffectType.EnumEffectType_GodWealthChangeWild:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/TXChangeElement";
                break;
            case enumEffectType.EnumEffectType_ChangeWildPre:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/ChangeWildPre";
                break;
            case enumEffectType.EnumEffectType_TigerDragonOpenDoor:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/OpenTigerDragonDoorEffect";
                break;
            case enumEffectType.EnumEffectType_RedHatFlyCollectSymbol:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/FlyCollectSymbolEffect";
                break;
            case enumEffectType.EnumEffectType_RedHatFlyExtraSpinAdd1:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/ExtraSpinEffect1";
                break;
            case enumEffectType.EnumEffectType_RedHatFlyExtraSpinAdd2:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/ExtraSpinEffect2";
                break;
            case enumEffectType.EnumEffectType_RedHatFlyExtraSpinAdd3:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/ExtraSpinEffect3";
                break;
            case enumEffectType.EnumEffectType_RedHatFlyCoinEffect:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/coinEffect";
                break;
            case enumEffectType.EnumEffectType_RedHatScatterToStickyEffect:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/ScatterChangeEffect";
                break;
            // Shares the pay-line path and therefore its pool, so one instance may alternate
            // between the two types.
            case enumEffectType.EnumEffectType_ThreePigsChangeWild:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/lztukuai"; /*与选中框的动效相同*/
                break;
            case enumEffectType.EnumEffectType_ThreePigsCollect:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/CollectPigEffect";
                break;
            case enumEffectType.EnumEffectType_ThreePigsPreCollect:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/preCollectEffect";
                break;
            case enumEffectType.EnumEffectType_AliceCatFeatureEffect:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/catFeatureEffect";
                break;
            case enumEffectType.EnumEffectType_ScatterClickDown:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/ScatterClickDown";
                break;
            case enumEffectType.EnumEffectType_ScatterClickUp:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/ScatterClickUp";
                break;
            case enumEffectType.EnumEffectType_TroyNvshenWild:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/nvshenWildtx";
                break;
            case enumEffectType.EnumEffectType_TroyNormalWild:
                strEffectPath = strLevelPath + "SpecialEffectAnimation/putongWildTX";
                break;

            // An unlisted type leaves the path empty, so the key becomes "Assets/.prefab"; if
            // nothing can be loaded with it, the error is logged and null is returned.
            default:
                break;
        }

        strEffectPath = "Assets/" + strEffectPath + ".prefab";
        // The key must be built exactly as createEffectCache and addCacheEffect build theirs, or
        // pooled instances are never found; getCacheEffect also activates the instance and marks
        // it used.
        EffectObj effectObj = EffectCache.getCacheEffect(strEffectPath);

        if (effectObj != null)
        {
            // A pooled instance is a child of the cache object, so the position is set locally;
            // for example posEffect (120, -40) gives localPosition (120, -40, 0).
            effectObj.m_effectGo.transform.localPosition = new Vector3(posEffect.x, posEffect.y,0);
            effectObj.m_effectGo.SetActive(true);

            effectObj.m_enumEffectType = effectType;

            // Restarts the animation from its start, since a reused instance may still be in the
            // state of its last run.
            effectObj.playAni();

            return effectObj;
        }
        if (strEffectPath != string.Empty)
        {
            effectPrefab = DalnoTo.OldLevelCommonFunc.CallLuaLoadAssetFromAssetBundle(strEffectPath);
        }
        
        // Reached only on a pool miss: no idle instance with this key, or no entry for the key
        // yet.
        if (effectPrefab != null)
        {
            // Instantiates the effect on the screen
            var effectGo = GameObject.Instantiate(effectPrefab, new Vector3(posEffect.x, posEffect.y, 0), Quaternion.identity);

            // With this flag set, Update returns at once.
            effectObj = effectGo.AddComponent<EffectObj>();
            effectObj.m_bNoNeedUpdateEffect = true;
            effectObj.m_effectGo = effectGo;

            // Passing false keeps the instantiated coordinates as local ones, so a new instance
            // ends at the same local (x, y, 0) as a reused one.
            effectGo.transform.SetParent(EffectCache.instance.transform, false);

            // Set before caching. Except for the scatter-to-sticky type, the instance is then
            // registered with addCacheEffect, which marks it used, so the pool cannot return it
            // until reuseCacheEffect frees it. A scatter-to-sticky instance is never registered,
            // so returning it with reuseCacheEffect only hides it. For the
            // OpenTigerDragonDoorEffect key, addCacheEffect also gives the instance its own
            // stencil value.
            effectObj.m_enumEffectType = effectType;

            // Case Red and Hot Hot6 and Sticky flyEffect don't cache
            if (effectType != enumEffectType.EnumEffectType_RedHatScatterToStickyEffect)
            {
                // If we don't find the effect in the cache we then create an entry to store its path in the list as well
                EffectCache.addCacheEffect(strEffectPath, effectObj);
            }
        }
        else
        {
            // Something went wrong or the effect doesn't exist in the game, we print an error.
            Debug.Log("---load effect prefab error!!---strEffectPath : " + strEffectPath);
        }

        // It's showtime!
        if (effectObj != null)
            effectObj.playAni();

        // Null when the pool had no idle instance and the prefab could not be loaded, so callers
        // must check it.
        return effectObj;
    }

    /// <summary>
    /// Finds the first Animator on this object or its children, and keeps retrying on later calls
    /// until one exists. The first clip name in its controller becomes the state name, and Play
    /// with layer -1 and normalized time 0 starts that state from the beginning. Without an
    /// Animator, nothing plays.
    /// </summary>
    void playAni()
    {
        if (null == m_animator)
            m_animator = GetComponentInChildren<Animator>();
        
        if (null != m_animator && m_strDefaultStateName == string.Empty)
            m_strDefaultStateName = m_animator.runtimeAnimatorController.animationClips[0].name;
        
        if (null != m_animator)
            m_animator.Play(m_strDefaultStateName, -1, 0);
    }

    // Instead of destroying the effect we cache it and hide it from the player until it's shown at a another specified position.
    public void reuseCacheEffect()
    {
        // Only these collect and fly types get their scale reset to one before going back to the
        // pool; every other type keeps the scale it was left with.
        if (m_enumEffectType == enumEffectType.EnumEffectType_ArabGem1Collect ||
            m_enumEffectType == enumEffectType.EnumEffectType_ArabGem2Collect ||
            m_enumEffectType == enumEffectType.EnumEffectType_ArabGem3Collect ||
            m_enumEffectType == enumEffectType.EnumEffectType_RedHatFlyCollectSymbol ||
            m_enumEffectType == enumEffectType.EnumEffectType_RedHatFlyCoinEffect ||
            m_enumEffectType == enumEffectType.EnumEffectType_ThreePigsCollect)
        {
            m_effectGo.transform.localScale = new Vector3(1, 1, 1);
        }

        // The object is hidden before the flag is cleared, so getCacheEffect, which reactivates
        // it, never hands out a still-visible instance.
        m_effectGo.SetActive(false);
        m_bUsed = false;
    }

    // We destroy the effect.
    void removeEffect()
    {
        // Setting the flag keeps the pool from selecting this entry while the destroy is pending;
        // after that the destroyed component compares equal to null and getCacheEffect skips it.
        m_bUsed = true;
        Destroy(m_effectGo);
        m_effectGo = null;
    }

    /// <summary>
    /// Returns the effect to the pool after the delay; the coroutine runs on this component, so
    /// deactivating the object before the wait ends stops it and the instance is never freed.
    /// </summary>
    public void delayRemoveEffect(float ftime)
    {
        m_bNoNeedUpdateEffect = true;
        StartCoroutine(delayDelEffect(ftime));
    }

    /// <summary>
    /// Destroys the effect after the delay instead of pooling it; this suits instances that were
    /// never registered with EffectCache.
    /// </summary>
    public void delayDestroyEffect(float ftime)
    {
        m_bNoNeedUpdateEffect = true;
        StartCoroutine(delayDestroyEffectFun(ftime));
    }

    IEnumerator delayDestroyEffectFun(float ftime)
    {
        yield return DalnoTo.YieldCache.Wait(ftime);

        removeEffect();

        yield break;
    }

    IEnumerator delayDelEffect(float ftime)
    {
        yield return DalnoTo.YieldCache.Wait(ftime);
        reuseCacheEffect();

        yield break;
    }

}
