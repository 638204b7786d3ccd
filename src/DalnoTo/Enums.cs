namespace DalnoTo
{
    /// <summary>
    /// Normal is 0 (redraw loops run until type 0). 1001-4004 are the parts of the big normal
    /// symbols, above 10000 is wild, and every big-symbol chain is consecutive (type + 1).
    /// BAR, GreenBar, WineGloss and Seven equal their places in the Mardigras symbol list
    /// (MardigrasFunc.ModifyDeck0 writes them as symbol indices).
    /// </summary>
    public enum SymbolType
    {
        Normal = 0,
        BAR = 1,
        GreenBar = 2,
        WineGloss = 3,
        Seven = 4,

        NormalDouble = 10,
        Wild = 11,
        WildDouble = 12,
        Wild2X = 13,
        Wild3X = 14,
        WildHighLight = 15,
        Scatter = 16,
        Bonus = 17,
        JackpotSymbols = 18,
        Irish4Leaf = 19,
        WitchMagicBall = 20,
        TigerDragonDoor = 21,
        NullSymbol = 22,
        NullType = 23,

        Big3_1_1 = 201,
        Big3_other = 202,

        Big4A_1 = 1001,
        Big4A_2 = 1002,
        Big4A_3 = 1003,
        Big4B_1 = 2001,
        Big4B_2 = 2002,
        Big4B_3 = 2003,
        Big4C_1 = 3001,
        Big4C_2 = 3002,
        Big4C_3 = 3003,
        Big4D_1 = 4001,
        Big4D_2 = 4002,
        Big4D_3 = 4003,

        BigA4A_1 = 11001,
        BigA4A_2 = 11002,
        BigA4A_3 = 11003,

        BigA3A_1 = 23001,
        BigA3A_2 = 23002,
        BigA3A_3 = 23003,
        BigA3B_1 = 23004,
        BigA3B_2 = 23005,
        BigA3B_3 = 23006,
    }

    public enum SymbolSizeType
    {
        Small = 0,
        Big,
    }

    /// <summary>
    /// The value is the level id, the key of OldLevelCommonFunc.LEVELID_FREESPINCOUNTS and
    /// LEVELID_JACKPOTUNLOCKBET.
    /// </summary>
    public enum enumLEVELTYPE
    {
        enumLevelType_GodOfWealth = 0,
        enumLevelType_Farm = 1,
        enumLevelType_Pharaoh = 2,
        enumLevelType_Zeus = 3,
        enumLevelType_LittleAnimals = 4,
        enumLevelType_Arab = 5,
        enumLevelType_WildAfrica = 6,
        enumLevelType_Pixie = 7,
        enumLevelType_India = 8,
        enumLevelType_Ocean = 9,
        enumLevelType_3X3_Irish = 10,
        enumLevelType_3X3_Mardigras = 11,
        enumLevelType_Witch = 12,
        enumLevelType_TigerDragon = 13,
        enumLevelType_LuckyVegas = 14,
        enumLevelType_RedHat = 15,
        enumLevelType_ThreePigs = 16,
        enumLevelType_Alice = 17,
        enumLevelType_Troy = 18,
        enumLevelType_Scandi = 19,
        enumLevelType_FarmTestVideo = 100000,
        enumLevelType_TigerDragonTestVideo = 100001,
    }

    public enum enumLEVELID
    {
        eLevelID_Alice = 17,
    }

    /// <summary>
    /// The int Lua's getReturnRateType returns. Normal is the 95% tier.
    /// </summary>
    public enum enumReturnRateTYPE
    {
        enumReturnType_Null = 0,
        enumReturnType_Rate95 = 1,
        enumReturnType_Normal = enumReturnType_Rate95,
        enumReturnType_Rate50 = 2,
        enumReturnType_Rate70 = 3,
        enumReturnType_Rate140 = 4,
        enumReturnType_Rate300 = 5,
    }

    /// <summary>
    /// Indexes the 21 jackpot test slots; LuckyVegas uses 11 and up (11 + symbol), and NULL is
    /// negative because callers test &gt;= 0.
    /// </summary>
    public enum enumJackpotTYPE
    {
        enumJackpotType_NULL = -1,
        enumJackpotType_MINI = 0,
        enumJackpotType_MINOR = 1,
        enumJackpotType_MAJOR = 2,
        enumJackpotType_MEGA = 3,
        enumJackpotType_IrishGem4 = 4,
        enumJackpotType_IrishGem5 = 5,
        enumJackpotType_IrishGem6 = 6,
        enumJackpotType_IrishGem7 = 7,
        enumJackpotType_IrishGem8 = 8,
        enumJackpotType_IrishGem9 = 9,
        enumJackpotType_WitchGrand = 10,
    }

    /// <summary>
    /// The splash steps, one SplashCount slot each; slot 0 (five or six of a kind) has no name.
    /// </summary>
    public enum SplashType
    {
        BigWin = 1,
        MegaWin = 2,
        EpicWin = 3,
        Normal = 4,
        ReSpin = 5,
        ReSpinEnd = 6,
        Bonus = 7,
        BonusGameEnd = 8,
        JackPot = BonusGameEnd,
        FreeSpin = 9,
        FreeSpinEnd = 10,
    }

    public enum enumSPLASHTYPE
    {
        enumSplashType_Bonus = 8,
    }

    public enum enumSpinAnimationType
    {
        EnumSpinType_Normal = 0,
        EnumSpinType_MagicBallWin,
        EnumSpinType_GodOfWealthClap,
    }

    public enum enumMultiClipEffectType
    {
        EnumClipEffectDefaultClip = 0,
        EnumClipEffectAniClip,
        EnumChangeEffectClip,
        EnumMardigrasLampEffect_Ani,
        EnumMardigrasLampEffect_Stop,
        EnumPixieScatter_Ani,
        EnumPixieScatter_Stop,
    }

    /// <summary>
    /// The Animator's nPlayMode parameter.
    /// </summary>
    public enum EnumMultiClipPlayMode
    {
        EnumPlayModeDefault = 0,
        EnumPlayModeAni = 1,
        EnumPlayModeChange = 2,
    }

    public enum enumSpinButtonStatus
    {
        SpinButtonStatus_SpinEnable = 0,
        SpinButtonStatus_AutoSpin,
        SpinButtonStatus_NFreeSpin,
        SpinButtonStatus_StopEnable,
        SpinButtonStatus_InStop,
        SpinButtonStatus_NFreeStop,
    }

    public enum enumButtonType
    {
        ButtonType_Spin = 0,
        ButtonType_Stop,
        ButtonType_Auto,
        ButtonType_FreeSpin,
    }

    public enum enumCollectBtnType
    {
        BtnType_Skip = 0,
        BtnType_Collect,
    }

    /// <summary>
    /// The reel index is cast to this type, so the colours are 0-2.
    /// </summary>
    public enum enumMardigrasWheelType
    {
        enumWheelType_NULL = -1,
        enumWheelType_RED = 0,
        enumWheelType_GREEN = 1,
        enumWheelType_YELLOW = 2,
    }

    public enum enumMardigrasLevelWheelType
    {
        enumLevelWheelType_CoinBonus = 0,
        enumLevelWheelType_FreeSpin,
        enumLevelWheelType_WinMultiple,
        enumLevelWheelType_NULL,
    }

    public enum enumArabTotalBetType
    {
        enumTotalBetType_Low = 0,
        enumTotalBetType_Mid,
        enumTotalBetType_High,
    }

    /// <summary>
    /// A magic ball keeps its bonus type in its coin field, where values &gt;= 0 are coins.
    /// </summary>
    public enum enumWitchBallBonusType
    {
        enumBonusType_NULL = 0,
        enumBonusType_MINI = -1,
        enumBonusType_MINOR = -2,
        enumBonusType_MAJOR = -3,
        enumBonusType_GRAND = -4,
    }

    public enum OceanBonusType
    {
        enumOceanBonusType_Mini = 0,
        enumOceanBonusType_Minor = 1,
        enumOceanBonusType_Major = 2,
        enumOceanBonusType_Grand = 3,
    }

    /// <summary>
    /// Cast straight to enumJackpotTYPE in the simulation: Minor, Major and Grand are the MINOR,
    /// MAJOR and MEGA jackpots.
    /// </summary>
    public enum ArabBonusType
    {
        enumArabBonusType_Minor = 1,
        enumArabBonusType_Major = 2,
        enumArabBonusType_Grand = 3,
    }

    /// <summary>
    /// The saved Alice free-spin type: 0 X3, 1 Alice, 2 Cat, or None.
    /// </summary>
    public enum AliceFreeSpinType
    {
        None = -1,
    }

    public enum enumFreeSpinType
    {
    }
}
