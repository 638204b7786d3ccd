/// <summary>
/// The effects EffectObj.CreateAndShow can show; NULL means none.
/// </summary>
public enum enumEffectType
{
    /// <summary>
    /// Only NULL has a set value. Each later member counts up by one in order, so PayLineSymbol is
    /// 1, and inserting a member changes the number of every member after it.
    /// </summary>
    EnumEffectType_NULL = 0,
    EnumEffectType_PayLineSymbol,
    EnumEffectType_ScatterEffect,
    EnumEffectType_ScatterEffectReel5,
    EnumEffectType_ArabBonusGameGemClick,
    EnumEffectType_ArabGrandGem,
    EnumEffectType_ArabMajorGem,
    EnumEffectType_ArabMinorGem,
    EnumEffectType_ArabGem1Collect,
    EnumEffectType_ArabGem2Collect,
    EnumEffectType_ArabGem3Collect,
    EnumEffectType_PixieWildFly,
    EnumEffectType_ResetRespinEffect,
    EnumEffectType_ResetRespinEffect_FreeSpin,
    EnumEffectType_OceanChangeWild,
    EnumEffectType_GodWealthChangeWild,
    EnumEffectType_ChangeWildPre,
    EnumEffectType_TigerDragonOpenDoor,
    EnumEffectType_RedHatFlyCollectSymbol,
    EnumEffectType_RedHatFlyExtraSpinAdd1,
    EnumEffectType_RedHatFlyExtraSpinAdd2,
    EnumEffectType_RedHatFlyExtraSpinAdd3,
    EnumEffectType_RedHatFlyCoinEffect,
    EnumEffectType_RedHatScatterToStickyEffect,
    EnumEffectType_ThreePigsChangeWild,
    EnumEffectType_ThreePigsCollect,
    EnumEffectType_ThreePigsPreCollect,
    EnumEffectType_AliceCatFeatureEffect,
    EnumEffectType_ScatterClickDown,
    EnumEffectType_ScatterClickUp,
    EnumEffectType_TroyNvshenWild,
    EnumEffectType_TroyNormalWild,
}

/// <summary>
/// One cached effect in EffectCache's lists.
/// </summary>
public class CACHEEFFECT
{
    /// <summary>
    /// A class reference, so entries share the EffectObj rather than copy it; a new CACHEEFFECT
    /// starts with it null.
    /// </summary>
    public EffectObj m_effectObj;
}
