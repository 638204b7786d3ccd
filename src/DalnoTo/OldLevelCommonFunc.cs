/*
 * Connects slot-level C# code to Lua-side game services through xLua. InitLuaDBHandlerFuncs and
 * InitLuaParamInfo look up global Lua tables by name, pull named functions out of them as typed
 * delegates, and cache both tables and delegates in static fields. The static wrappers then call a
 * cached delegate, passing its table first so the Lua function receives it as self. Most per-level
 * data wrappers also pass m_strThemeKey, which keys the stored values by theme. Both init methods
 * must run after the Lua environment has defined these globals and before any wrapper is used,
 * because only the daily-challenge and asset-loading wrappers check for a null delegate. Two
 * lookup tables hold per-level free-spin counts and jackpot unlock thresholds, and
 * GetLevelReturnRate turns stored coin and spin counts into display text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DalnoTo
{
    /// <summary>
    /// Every member is static, so all state is process-wide. Reinitialising replaces the cached
    /// tables and delegates for every caller. The theme key read most recently decides which
    /// level's stored data every keyed wrapper reads and writes.
    /// </summary>
    public class OldLevelCommonFunc
    {
        /// <summary>
        /// Per-level lists of free-spin counts, keyed by level id. The list lengths differ between
        /// levels (three entries for level 7, ten for level 4), so an index that is valid for one
        /// level can be out of range for another. readonly fixes only the dictionary reference; the
        /// dictionary and its lists can still be changed at runtime by any caller.
        /// </summary>
        public static readonly Dictionary<int, List<int>> LEVELID_FREESPINCOUNTS = new Dictionary<int, List<int>>()
        {
            {100001, new List<int>{0, 0, 0, 0, 0}},
            {0, new List<int>{0, 3, 10, 15, 25, 50}},
            {1, new List<int>{0, 3, 10, 15, 25}},
            {2, new List<int>{0, 0, 15, 20, 25}},
            {3, new List<int>{0, 10, 30, 60, 100, 150}},
            {4, new List<int>{0, 0, 0, 0, 5, 10, 15, 20, 25, 30}},
            {5, new List<int>{0, 0, 0, 0, 0}},
            {6, new List<int>{0, 0, 0, 0, 0}},
            {7, new List<int>{0, 0, 6}},
            {8, new List<int>{0, 0, 15, 25, 40}},
            {9, new List<int>{0, 0, 15, 20, 25}},
            {12, new List<int>{0, 0, 6, 10, 18}},
            {13, new List<int>{0, 0, 8, 0, 0}},
            {14, new List<int>{0, 5, 7, 11, 21}},
            {15, new List<int>{0, 0, 0, 0, 0}},
            {16, new List<int>{0, 0, 0, 0, 0}},
            {17, new List<int>{0, 0, 0, 0, 0}},
            {18, new List<int>{0, 0, 7, 15, 25}},
        };

        //系数是相应关卡总下注的倍数，任意总下注大于倍数即可解锁jackpot
        public static readonly Dictionary<int, List<int>> LEVELID_JACKPOTUNLOCKBET = new Dictionary<int, List<int>>()
        {
            {2, new List<int>{600, 3000, 18000}},
            {10, new List<int>{10, 10, 10, 1000, 5000, 10000}},
            {12, new List<int>{10000}},
        };

        /// <summary>
        /// Set by InitLuaParamInfo from the global Config table, which also supplies the two flags
        /// below.
        /// </summary>
        public static XLua.LuaTable m_LuaTableConfig = null;
        /// <summary>
        /// Stays true until InitLuaParamInfo overwrites it from Config. GetLevelReturnRate uses it
        /// to choose between a gated one-decimal rate and an ungated two-decimal rate.
        /// </summary>
        public static bool RELEASE_VERSION = true;
        public static bool IS_IPHONE_X = false;

        /// <summary>
        /// Assigned only in InitLuaParamInfo, from the Lua Scene table's themeKey. Every
        /// theme-keyed LevelDataHandler wrapper, and hasRatedTheme, pass this value. It must be set
        /// before any of them is called, and changing it switches which level's stored values they
        /// reach.
        /// </summary>
        public static String m_strThemeKey = string.Empty;
        /// <summary>
        /// ThemeAssetBundleHandler table, passed as the first argument to both theme-bundle load
        /// delegates.
        /// </summary>
        public static XLua.LuaTable m_LuaTableAssetBundleHandler = null;
        /// <summary>
        /// This delegate and the Sprite delegate below are bound to the same Lua function. They
        /// differ only in the C# return type xLua converts to and in the Type argument the wrapper
        /// passes in.
        /// </summary>
        public static Func<XLua.LuaTable, string, Type, GameObject> m_LuaLoadAssetFromLoadedThemeBundleFunc = null;
        public static Func<XLua.LuaTable, string, Type, Sprite> m_LuaLoadSpriteFromLoadedThemeBundleFunc = null;

        /// <summary>
        /// DBHandler table, passed as self to the account-wide coin, experience, level and rating
        /// delegates that follow.
        /// </summary>
        public static XLua.LuaTable m_LuaTableDBHandler = null;
        public static Func<XLua.LuaTable, int> m_LuaGetVipPointFunc = null;
        public static Action<XLua.LuaTable> m_LuaDBHandlerEndSpinFunc = null;
        public static Func<XLua.LuaTable, double> m_LuaGetCoinFunc = null;
        public static Action<XLua.LuaTable, double> m_LuaAddCoinFunc = null;
        public static Action<XLua.LuaTable, double> m_LuaAddSpinCoinFunc = null;
        public static Func<XLua.LuaTable, double> m_LuaGetExpFunc = null;
        public static Action<XLua.LuaTable, double> m_LuaAddExpFunc = null;
        public static Action<XLua.LuaTable, int, float> m_LuaSaveUserLevelInfoFunc = null;
        public static Func<XLua.LuaTable, int> m_LuaGetUserLevelFunc = null;
        public static Func<XLua.LuaTable, bool> m_LuaHasRatedFunc = null;
        public static Func<XLua.LuaTable, string, bool> m_LuaHasRatedThemeFunc = null;

        /// <summary>
        /// Util functions are called without a table argument, unlike every other group here, so
        /// the Util table itself is never passed to them.
        /// </summary>
        public static XLua.LuaTable m_LuaTableUtil = null;
        public static Func<bool> m_LuaIsRatePopTimeFunc = null;
        public static Func<string, GameObject> m_LuaLoadAssetFromBaseBundleFunc = null;

        /// <summary>
        /// UITop table, passed as self to the coin-display, level-refresh and lobby-button
        /// delegates.
        /// </summary>
        public static XLua.LuaTable m_LuaTableUITop = null;
        public static Action<XLua.LuaTable, float> m_LuaUpdateCoinCountInUiFunc = null;
        public static Action<XLua.LuaTable> m_LuaRefreshUserLevelFunc = null;
        public static Action<XLua.LuaTable, bool> m_LuaSetBtnLobbyStatusFunc = null;

        /// <summary>
        /// GameLevelUtil table, passed as self to the bet-list, popup, rate-spin reset, new-player
        /// and probability delegates.
        /// </summary>
        public static XLua.LuaTable m_LuaTableGameLevelUtil = null;

        public static Func<XLua.LuaTable, List<int>> m_LuagetTotalBetListFunc = null;
        public static Func<XLua.LuaTable, bool> m_LuahasPopFunc = null;
        public static Action<XLua.LuaTable> m_LuaResetRateSpinNumsFunc = null;
        public static Func<XLua.LuaTable, bool> m_LuaisNewPlayerHighRateFunc = null;
        public static Func<XLua.LuaTable, float> m_LuagetReturnRate300ProbFunc = null;

        /// <summary>
        /// ReturnRateUtil table, passed as self only to getReturnRateType.
        /// </summary>
        public static XLua.LuaTable m_LuaTableReturnRateUtil = null;
        public static Func<XLua.LuaTable, int> m_LuagetReturnRateTypeFunc = null;

        /// <summary>
        /// ShopPop table, passed as self to isActive and createAndShow. RateUsPop further down
        /// binds a Lua function with the same createAndShow name, so the two are kept apart only by
        /// their table.
        /// </summary>
        public static XLua.LuaTable m_LuaTableShopPop = null;
        public static Func<XLua.LuaTable, bool> m_LuaisActiveFunc = null;
        public static Action<XLua.LuaTable, Transform> m_LuaShopCreateAndShowFunc = null;

        /// <summary>
        /// IabHandler table, passed as self only to shopDiscountRatio.
        /// </summary>
        public static XLua.LuaTable m_LuaTableIabHandler = null;
        public static Func<XLua.LuaTable, float> m_LuashopDiscountRatioFunc = null;

        public static XLua.LuaTable m_LuaTableRateUsPop = null;
        public static Action<XLua.LuaTable, Transform> m_LuaRateCreateAndShowFunc = null;

        /// <summary>
        /// LevelDataHandler table, passed as self to every per-level data delegate below. Delegates
        /// with a string parameter get m_strThemeKey from their wrappers. Those without one (total
        /// spin count, free-spin flag, max coins, the 150w bonus and the IAP high-rate coins)
        /// receive no theme key at all.
        /// </summary>
        public static XLua.LuaTable m_LuaTableLevelDataHandler = null;

        public static Action<XLua.LuaTable> m_LuaLevelDataHandlerEndSpinFunc = null;
        public static Func<XLua.LuaTable, string, int> m_LuaGetReSpinCountFunc = null;
        public static Action<XLua.LuaTable, string, int> m_LuaSetReSpinCountFunc = null;
        public static Func<XLua.LuaTable, string, int> m_LuaGetFreeSpinCountFunc = null;
        public static Action<XLua.LuaTable, string, int> m_LuaSetFreeSpinCountFunc = null;
        public static Action<XLua.LuaTable, string, int> m_LuaAddNewFreeSpinCountFunc = null;
        public static Action<XLua.LuaTable, string, int> m_LuaSetTotalFreeSpinCountFunc = null;
        public static Func<XLua.LuaTable, string, int> m_LuaGetTotalFreeSpinCountFunc = null;
        public static Action<XLua.LuaTable, string, int> m_LuaAddTotalFreeSpinCountFunc = null;
        /// <summary>
        /// The free-spin total win is typed int in both directions at the Lua boundary, even though
        /// the C# getter later returns double.
        /// </summary>
        public static Action<XLua.LuaTable, string, int> m_LuaSetFreeSpinTotalWinFunc = null;
        public static Func<XLua.LuaTable, string, int> m_LuaGetFreeSpinTotalWinFunc = null;
        public static Action<XLua.LuaTable, string, int> m_LuaAddFreeSpinTotalWinFunc = null;
        public static Func<XLua.LuaTable, string, bool> m_LuaGetBonusGameFlagFunc = null;
        public static Action<XLua.LuaTable, string, bool> m_LuaSetBonusGameFlagFunc = null;
        public static Func<XLua.LuaTable, string, int> m_LuaGetCurTotalBetFunc = null;
        public static Action<XLua.LuaTable, string, int> m_LuaSetCurTotalBetFunc = null;
        public static Action<XLua.LuaTable, int> m_LuaSetTotalSpinNumFunc = null;
        public static Func<XLua.LuaTable, int> m_LuaGetTotalSpinNumFunc = null;
        public static Action<XLua.LuaTable, bool> m_LuaSetFreeSpinFlagFunc = null;
        public static Func<XLua.LuaTable, bool> m_LuaGetFreeSpinFlagFunc = null;
        public static Action<XLua.LuaTable, string, double> m_LuaSetPlayerWinCoinsFunc = null;
        public static Func<XLua.LuaTable, string, double> m_LuaGetPlayerWinCoinsFunc = null;
        public static Action<XLua.LuaTable, string, int> m_LuaSetLevelTotalSpinNumFunc = null;
        public static Func<XLua.LuaTable, string, int> m_LuaGetLevelTotalSpinNumFunc = null;
        public static Action<XLua.LuaTable, double> m_LuaSetPlayerMaxCoinsFunc = null;
        public static Func<XLua.LuaTable, double> m_LuaGetPlayerMaxCoinsFunc = null;
        public static Action<XLua.LuaTable, string, double> m_LuaSetPlayerUseCoinsFunc = null;
        public static Func<XLua.LuaTable, string, double> m_LuaGetPlayerUseCoinsFunc = null;
        public static Action<XLua.LuaTable, int> m_LuaSetCoinLess150wBonusFunc = null;
        public static Func<XLua.LuaTable, int> m_LuaGetCoinLess150wBonusFunc = null;
        public static Action<XLua.LuaTable, int> m_LuaAddCoinLess150wBonusFunc = null;
        public static Action<XLua.LuaTable, int> m_LuaSetIapHighRate140CoinsFunc = null;
        public static Func<XLua.LuaTable, int> m_LuaGetIapHighRate140CoinsFunc = null;
        public static Action<XLua.LuaTable, int> m_LuaSetIapHighRate300CoinsFunc = null;
        public static Func<XLua.LuaTable, int> m_LuaGetIapHighRate300CoinsFunc = null;
        public static Action<XLua.LuaTable, string, int> m_LuaSet70RateSpinFunc = null;
        public static Func<XLua.LuaTable, string, int> m_LuaGet70RateSpinFunc = null;
        public static Action<XLua.LuaTable, string, int> m_LuaSet50RateSpinFunc = null;
        public static Func<XLua.LuaTable, string, int> m_LuaGet50RateSpinFunc = null;
        public static Action<XLua.LuaTable, string, int> m_LuaSet95RateSpinFunc = null;
        public static Func<XLua.LuaTable, string, int> m_LuaGet95RateSpinFunc = null;
        public static Action<XLua.LuaTable, string, int> m_LuaSet140RateSpinFunc = null;
        public static Func<XLua.LuaTable, string, int> m_LuaGet140RateSpinFunc = null;
        public static Action<XLua.LuaTable, string, int> m_LuaSet300RateSpinFunc = null;
        public static Func<XLua.LuaTable, string, int> m_LuaGet300RateSpinFunc = null;
        /// <summary>
        /// Mini, Minor, Major and Grand values, and the Gem4 to Gem9 values further down, cross the
        /// boundary as double and are keyed by theme.
        /// </summary>
        public static Func<XLua.LuaTable, string, double> m_LuaGetMiniValueFunc = null;
        public static Action<XLua.LuaTable, string, double> m_LuaSetMiniValueFunc = null;
        public static Func<XLua.LuaTable, string, double> m_LuaGetMinorValueFunc = null;
        public static Action<XLua.LuaTable, string, double> m_LuaSetMinorValueFunc = null;
        public static Func<XLua.LuaTable, string, double> m_LuaGetMajorValueFunc = null;
        public static Action<XLua.LuaTable, string, double> m_LuaSetMajorValueFunc = null;
        public static Func<XLua.LuaTable, string, double> m_LuaGetGrandValueFunc = null;
        public static Action<XLua.LuaTable, string, double> m_LuaSetGrandValueFunc = null;
        public static Func<XLua.LuaTable, string, int> m_LuaGetCollectNumFunc = null;
        public static Action<XLua.LuaTable, string, int> m_LuaSetCollectNumFunc = null;
        public static Func<XLua.LuaTable, string, int> m_LuaGetCustomNumFunc = null;
        public static Action<XLua.LuaTable, string, int> m_LuaSetCustomNumFunc = null;
        public static Func<XLua.LuaTable, string, double> m_LuaGetGem4ValueFunc = null;
        public static Action<XLua.LuaTable, string, double> m_LuaSetGem4ValueFunc = null;
        public static Func<XLua.LuaTable, string, double> m_LuaGetGem5ValueFunc = null;
        public static Action<XLua.LuaTable, string, double> m_LuaSetGem5ValueFunc = null;
        public static Func<XLua.LuaTable, string, double> m_LuaGetGem6ValueFunc = null;
        public static Action<XLua.LuaTable, string, double> m_LuaSetGem6ValueFunc = null;
        public static Func<XLua.LuaTable, string, double> m_LuaGetGem7ValueFunc = null;
        public static Action<XLua.LuaTable, string, double> m_LuaSetGem7ValueFunc = null;
        public static Func<XLua.LuaTable, string, double> m_LuaGetGem8ValueFunc = null;
        public static Action<XLua.LuaTable, string, double> m_LuaSetGem8ValueFunc = null;
        public static Func<XLua.LuaTable, string, double> m_LuaGetGem9ValueFunc = null;
        public static Action<XLua.LuaTable, string, double> m_LuaSetGem9ValueFunc = null;

        /// <summary>
        /// Optional table. InitLuaDBHandlerFuncs binds the four win and spin callbacks only when
        /// the table exists, and their wrappers skip the call while a delegate is null.
        /// </summary>
        public static XLua.LuaTable m_LuaTableDailyChallangeHandler = null;

        public static Action<XLua.LuaTable> m_LuaonBigWinFunc = null;
        public static Action<XLua.LuaTable> m_LuaonMegaWinFunc = null;
        public static Action<XLua.LuaTable> m_LuaonEpicWinFunc = null;
        public static Action<XLua.LuaTable> m_LuaonSpinSlotsFunc = null;


        /// <summary>
        /// Counts how many leading thresholds in the level's LEVELID_JACKPOTUNLOCKBET list the bet
        /// reaches, stopping at the first one it misses. For level 2 ({600, 3000, 18000}), a bet of
        /// 500 fails at index 0 and returns 0. A bet of 3000 passes 600 and 3000, fails at 18000
        /// and returns 2. A bet of 20000 passes the last entry and returns 3.
        /// </summary>
        public static int getJackpotUnlockNumByTotalBet(int nLevelID, int nCurTotalBet)
        {
            // Levels with no entry unlock nothing, and the result is 0.
            if (!LEVELID_JACKPOTUNLOCKBET.ContainsKey(nLevelID))
            {
                return 0;
            }

            // Duplicate thresholds each count as a tier. For level 10 ({10, 10, 10, 1000, 5000,
            // 10000}), a bet of 10 or 999 returns 3 and a bet of 1000 returns 4.
            List<int> jackpotBetRateList = LEVELID_JACKPOTUNLOCKBET[nLevelID];
            int count = jackpotBetRateList.Count;
            // The loop leaves only by returning: either at the first threshold above the bet, or
            // at the last index once every threshold has been met.
            for (int i = 0; i < count; i++)
            {
                if (nCurTotalBet >= jackpotBetRateList[i])
                {
                    // Only the last threshold returns here. Matches at earlier indices fall
                    // through and keep scanning.
                    if (i == count - 1)
                    {
                        return count;
                    }
                }
                else
                {
                    return i;
                }
            }
            // Reached only for an empty list, because a non-empty list always returns from inside
            // the loop.
            return 0;
        }

        /// <summary>
        /// Returns this theme's stored win coins divided by its coins used, as text. In release
        /// builds the rate stays hidden (empty string) until at least 10000 coins have been used
        /// and the level has at least 150 spins, and is then shown with one decimal. Other builds
        /// always compute it and show two decimals. For example, 12340 won over 10000 used gives
        /// 1.234, shown as "1.2" in release and "1.23" otherwise.
        /// </summary>
        public static String GetLevelReturnRate()
        {
            String strReturnRate = string.Empty;
            // Both values come from LevelDataHandler under m_strThemeKey, so InitLuaParamInfo must
            // already have run.
            double playerWinCoins = getPlayerWinCoins();
            double playerUseCoins = getPlayerUseCoins();

            if(RELEASE_VERSION)
            {
                // This check comes first, so a level with fewer than 10000 coins used returns
                // before the spin count is fetched from Lua.
                if (playerUseCoins < 10000)
                {
                    return string.Empty;
                }
                // Read only in release builds. It is held as double although the Lua getter
                // returns int.
                double totalSpinNum = getLevelTotalSpinNum();
                if (totalSpinNum < 150)
                {
                    return string.Empty;
                }
            }

            // Outside release builds nothing guards the divisor. Zero coins used then gives a
            // double Infinity or NaN instead of an exception, and that value is formatted as text.
            double fReturnRateValue = playerWinCoins / playerUseCoins;

            if (!RELEASE_VERSION)
            {
                strReturnRate = fReturnRateValue.ToString("0.00");
            }
            else
            {
                strReturnRate = fReturnRateValue.ToString("0.0");
            }
            return strReturnRate;
        }

        /// <summary>
        /// Builds a folder-style path under Themes with a trailing slash, so "Forest" gives
        /// "Themes/Forest/". A null name concatenates as empty text, giving "Themes//".
        /// </summary>
        public static String GetLevelPathByName(String strLevelName)
        {
            String strPath = "Themes/" + strLevelName + "/";
            return strPath;
        }

        /// <summary>
        /// Binds the account, UI, bet, return-rate, shop, purchase, rating and daily-challenge
        /// delegates. Each group first fetches a global table by name and then resolves functions
        /// inside it, so the globals must already exist in BootBehaviour.luaEnv. Apart from
        /// DailyChallangeHandler nothing is null-checked: a table lookup that yields null makes the
        /// next GetInPath call throw, and the groups after it stay unbound.
        /// </summary>
        public static void InitLuaDBHandlerFuncs()
        {
            m_LuaTableDBHandler = BootBehaviour.luaEnv.Global.GetInPath<XLua.LuaTable>("DBHandler");
            // Each delegate's parameter list mirrors how the Lua function is called. The leading
            // LuaTable parameter receives the table itself, which the wrapper passes back as self.
            m_LuaGetVipPointFunc = m_LuaTableDBHandler.GetInPath<Func<XLua.LuaTable, int>>("getVipPoint");
            m_LuaGetCoinFunc = m_LuaTableDBHandler.GetInPath<Func<XLua.LuaTable, double>>("getCoin");
            m_LuaAddCoinFunc = m_LuaTableDBHandler.GetInPath<Action<XLua.LuaTable, double>>("addCoin");
            m_LuaAddSpinCoinFunc = m_LuaTableDBHandler.GetInPath<Action<XLua.LuaTable, double>>("addSpinCoin");
            m_LuaDBHandlerEndSpinFunc = m_LuaTableDBHandler.GetInPath<Action<XLua.LuaTable>>("endSpin");
            m_LuaGetExpFunc = m_LuaTableDBHandler.GetInPath<Func<XLua.LuaTable, double>>("getExp");
            m_LuaAddExpFunc = m_LuaTableDBHandler.GetInPath<Action<XLua.LuaTable, double>>("addExp");
            m_LuaSaveUserLevelInfoFunc = m_LuaTableDBHandler.GetInPath<Action<XLua.LuaTable, int, float>>("saveUserLevelInfo");
            m_LuaGetUserLevelFunc = m_LuaTableDBHandler.GetInPath<Func<XLua.LuaTable, int>>("GetUserLevel");
            m_LuaHasRatedFunc = m_LuaTableDBHandler.GetInPath<Func<XLua.LuaTable, bool>>("hasRated");
            m_LuaHasRatedThemeFunc = m_LuaTableDBHandler.GetInPath<Func<XLua.LuaTable, string, bool>>("hasRatedTheme");

            // Util supplies the rate-popup timing check and the base-bundle prefab loader.
            m_LuaTableUtil = BootBehaviour.luaEnv.Global.GetInPath<XLua.LuaTable>("Util");
            m_LuaIsRatePopTimeFunc = m_LuaTableUtil.GetInPath<Func<bool>>("IsRatePopTime");

            // getBasePrefab takes only a path, so CallLuaLoadAssetFromBaseBundle passes no table.
            m_LuaLoadAssetFromBaseBundleFunc = m_LuaTableUtil.GetInPath<Func<string, GameObject>>("getBasePrefab");

            // UITop functions update on-screen coin and level displays and the lobby button state.
            m_LuaTableUITop = BootBehaviour.luaEnv.Global.GetInPath<XLua.LuaTable>("UITop");
            m_LuaUpdateCoinCountInUiFunc = m_LuaTableUITop.GetInPath<Action<XLua.LuaTable, float>>("updateCoinCountInUi");
            m_LuaRefreshUserLevelFunc = m_LuaTableUITop.GetInPath<Action<XLua.LuaTable>>("refreshUserLevel");
            m_LuaSetBtnLobbyStatusFunc = m_LuaTableUITop.GetInPath<Action<XLua.LuaTable, bool>>("SetBtnLobbyStatus");

            m_LuaTableGameLevelUtil = BootBehaviour.luaEnv.Global.GetInPath<XLua.LuaTable>("GameLevelUtil");

            // The bet list comes back as a C# List<int>. isMaxBet treats its last element as the
            // top bet.
            m_LuagetTotalBetListFunc = m_LuaTableGameLevelUtil.GetInPath<Func<XLua.LuaTable, List<int>>>("getTotalBetList");
            m_LuahasPopFunc = m_LuaTableGameLevelUtil.GetInPath<Func<XLua.LuaTable, bool>>("hasPopUI");
            m_LuaResetRateSpinNumsFunc = m_LuaTableGameLevelUtil.GetInPath<Action<XLua.LuaTable>>("resetRateSpinNums");
            m_LuaisNewPlayerHighRateFunc = m_LuaTableGameLevelUtil.GetInPath<Func<XLua.LuaTable, bool>>("isNewPlayerHighRate");
            m_LuagetReturnRate300ProbFunc = m_LuaTableGameLevelUtil.GetInPath<Func<XLua.LuaTable, float>>("getReturnRate300Prob");

            // ReturnRateUtil is fetched separately from GameLevelUtil, although both serve
            // rate-related queries.
            m_LuaTableReturnRateUtil = BootBehaviour.luaEnv.Global.GetInPath<XLua.LuaTable>("ReturnRateUtil");
            m_LuagetReturnRateTypeFunc = m_LuaTableReturnRateUtil.GetInPath<Func<XLua.LuaTable, int>>("getReturnRateType");

            m_LuaTableShopPop = BootBehaviour.luaEnv.Global.GetInPath<XLua.LuaTable>("ShopPop");
            m_LuaisActiveFunc = m_LuaTableShopPop.GetInPath<Func<XLua.LuaTable, bool>>("isActive");
            m_LuaShopCreateAndShowFunc = m_LuaTableShopPop.GetInPath<Action<XLua.LuaTable, Transform>>("createAndShow");

            // IabHandler supplies only the shop discount ratio.
            m_LuaTableIabHandler = BootBehaviour.luaEnv.Global.GetInPath<XLua.LuaTable>("IabHandler");
            m_LuashopDiscountRatioFunc = m_LuaTableIabHandler.GetInPath<Func<XLua.LuaTable, float>>("shopDiscountRatio");

            m_LuaTableRateUsPop = BootBehaviour.luaEnv.Global.GetInPath<XLua.LuaTable>("RateUsPop");
            m_LuaRateCreateAndShowFunc = m_LuaTableRateUsPop.GetInPath<Action<XLua.LuaTable, Transform>>("createAndShow");

            // This is the only optional table. When it is absent, the four callbacks keep their
            // previous values, which are null on a first run. onSpinSlots and the three win
            // wrappers then do nothing.
            m_LuaTableDailyChallangeHandler = BootBehaviour.luaEnv.Global.GetInPath<XLua.LuaTable>("DailyChallangeHandler");
            if (m_LuaTableDailyChallangeHandler != null)
            {
                m_LuaonBigWinFunc = m_LuaTableDailyChallangeHandler.GetInPath<Action<XLua.LuaTable>>("onBigWin");
                m_LuaonMegaWinFunc = m_LuaTableDailyChallangeHandler.GetInPath<Action<XLua.LuaTable>>("onMegaWin");
                m_LuaonEpicWinFunc = m_LuaTableDailyChallangeHandler.GetInPath<Action<XLua.LuaTable>>("onEpicWin");
                m_LuaonSpinSlotsFunc = m_LuaTableDailyChallangeHandler.GetInPath<Action<XLua.LuaTable>>("onSpinSlots");
            }
        }

        /// <summary>
        /// Forwards a spin event to the daily-challenge handler. The null check turns it into a
        /// no-op when the handler table or function was missing at init.
        /// </summary>
        public static void onSpinSlots()
        {
            if (m_LuaonSpinSlotsFunc != null)
            {
                m_LuaonSpinSlotsFunc(m_LuaTableDailyChallangeHandler);
            }
        }

        /// <summary>
        /// Same guarded forwarding as onSpinSlots, for the big-win event.
        /// </summary>
        public static void onBigWin()
        {
            if (m_LuaonBigWinFunc != null)
            {
                m_LuaonBigWinFunc(m_LuaTableDailyChallangeHandler);
            }
        }

        /// <summary>
        /// Same guarded forwarding, for the mega-win event.
        /// </summary>
        public static void onMegaWin()
        {
            if (m_LuaonMegaWinFunc != null)
            {
                m_LuaonMegaWinFunc(m_LuaTableDailyChallangeHandler);
            }
        }

        /// <summary>
        /// Same guarded forwarding, for the epic-win event.
        /// </summary>
        public static void onEpicWin()
        {
            if (m_LuaonEpicWinFunc != null)
            {
                m_LuaonEpicWinFunc(m_LuaTableDailyChallangeHandler);
            }
        }

        /// <summary>
        /// Unlike the daily-challenge wrappers, this wrapper and the UI, shop, rating and bet
        /// wrappers below call their delegate without a null check. They throw
        /// NullReferenceException if InitLuaDBHandlerFuncs has not run.
        /// </summary>
        public static void SetBtnLobbyStatus(bool bEnable)
        {
            m_LuaSetBtnLobbyStatusFunc(m_LuaTableUITop, bEnable); 
        }

        /// <summary>
        /// Passes the parent Transform through to RateUsPop's createAndShow, along with the
        /// RateUsPop table as self.
        /// </summary>
        public static void RateCreateAndShow(Transform tr)
        {
            m_LuaRateCreateAndShowFunc(m_LuaTableRateUsPop, tr);
        }

        /// <summary>
        /// Returns whatever float IabHandler.shopDiscountRatio yields; no range is enforced on this
        /// side.
        /// </summary>
        public static float shopDiscountRatio()
        {
            float shopDiscountRatio = m_LuashopDiscountRatioFunc(m_LuaTableIabHandler);
            return shopDiscountRatio;
        }

        /// <summary>
        /// Passes the parent Transform to ShopPop's createAndShow. This is a different Lua function
        /// from the rating popup's, despite the shared name.
        /// </summary>
        public static void ShopCreateAndShow(Transform tr)
        {
            m_LuaShopCreateAndShowFunc(m_LuaTableShopPop, tr);
        }

        /// <summary>
        /// Asks ShopPop whether it is active, using the ShopPop table as self.
        /// </summary>
        public static bool isShopActive()
        {
            bool isActive = m_LuaisActiveFunc(m_LuaTableShopPop);
            return isActive;
        }

        /// <summary>
        /// Asks GameLevelUtil.hasPopUI whether a popup is showing. The C# name differs from the Lua
        /// name it binds.
        /// </summary>
        public static bool HasPopInUI()
        {
            bool hasPop = m_LuahasPopFunc(m_LuaTableGameLevelUtil);
            return hasPop;
        }

        /// <summary>
        /// Returns the Lua isNewPlayerHighRate result unchanged.
        /// </summary>
        public static bool isNewPlayerHighRate()
        {
            bool isHighRate = m_LuaisNewPlayerHighRateFunc(m_LuaTableGameLevelUtil);
            return isHighRate;
        }

        /// <summary>
        /// Returns the Lua getReturnRate300Prob result unchanged, as float.
        /// </summary>
        public static float getReturnRate300Prob()
        {
            float prob = m_LuagetReturnRate300ProbFunc(m_LuaTableGameLevelUtil);
            return prob;
        }

        /// <summary>
        /// Calls GameLevelUtil.resetRateSpinNums. This is separate from the per-theme rate-spin
        /// setters further down, which go through LevelDataHandler.
        /// </summary>
        public static void resetRateSpinNums()
        {
            m_LuaResetRateSpinNumsFunc(m_LuaTableGameLevelUtil);
        }

        /// <summary>
        /// Returns the integer rate type from ReturnRateUtil unchanged.
        /// </summary>
        public static int getReturnRateType()
        {
            int type = m_LuagetReturnRateTypeFunc(m_LuaTableReturnRateUtil);
            return type;
        }

        /// <summary>
        /// True when the scene's current total bet is at or above the last entry of the Lua bet
        /// list, so the list order decides which value counts as max. With {100, 500, 1000}, a bet
        /// of 1000 gives true and 500 gives false.
        /// </summary>
        public static bool isMaxBet()
        {
            List<int> list = getTotalBetList();
            int count = list.Count;
            // An empty list makes count - 1 equal -1, and the indexer throws
            // ArgumentOutOfRangeException.
            int maxBet = list[count - 1];

            // A bet above the last entry also counts as max, since only strictly lower bets return
            // false.
            if (SceneSlotGame.instance.m_nTotalBet < maxBet)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Calls Lua each time it is used; isMaxBet fetches the list fresh on every call.
        /// </summary>
        public static List<int> getTotalBetList()
        {
            List<int> totalBetList = m_LuagetTotalBetListFunc(m_LuaTableGameLevelUtil);
            return totalBetList;
        }

        public static void refreshUserLevel()
        {
            m_LuaRefreshUserLevelFunc(m_LuaTableUITop);
        }

        /// <summary>
        /// Passes the float argument straight to UITop.updateCoinCountInUi.
        /// </summary>
        public static void updateCoinCountInUi(float ftime)
        {
            m_LuaUpdateCoinCountInUiFunc(m_LuaTableUITop, ftime);
        }

        /// <summary>
        /// Calls Util.IsRatePopTime with no self argument.
        /// </summary>
        public static bool IsRatePopTime()
        {
            bool isratepoptime = m_LuaIsRatePopTimeFunc();
            return isratepoptime;
        }

        /// <summary>
        /// Loads a prefab from the base bundle through Util.getBasePrefab. If InitLuaDBHandlerFuncs
        /// never bound the loader, it logs and returns null, so callers must handle a null
        /// GameObject.
        /// </summary>
        public static GameObject CallLuaLoadAssetFromBaseBundle(string strPath)
        {
            if (m_LuaLoadAssetFromBaseBundleFunc == null)
            {
                Debug.Log("-----error!!----m_LuaLoadAssetFromBaseBundleFunc == null ---");
                return null;
            }
            GameObject prefab = m_LuaLoadAssetFromBaseBundleFunc(strPath);
            return prefab;
        }

        /// <summary>
        /// The DBHandler wrappers from here to hasRatedTheme read and change account-level values.
        /// Only hasRatedTheme passes the theme key.
        /// </summary>
        public static int getVipPoint()
        {
            int vipPoint = m_LuaGetVipPointFunc(m_LuaTableDBHandler);
            return vipPoint;
        }

        public static double getCoin()
        {
            double coin = m_LuaGetCoinFunc(m_LuaTableDBHandler);
            return coin;
        }

        /// <summary>
        /// Passes the amount to DBHandler.addCoin. addSpinCoin below binds a separate Lua function
        /// with the same signature.
        /// </summary>
        public static void addCoin(double num)
        {
            m_LuaAddCoinFunc(m_LuaTableDBHandler, num);
        }

        public static void addSpinCoin(double num)
        {
            m_LuaAddSpinCoinFunc(m_LuaTableDBHandler, num);
        }

        /// <summary>
        /// Calls DBHandler's endSpin. LevelDataHandlerEndSpin calls a different Lua function of the
        /// same name on LevelDataHandler.
        /// </summary>
        public static void DBHandlerEndSpin()
        {
            m_LuaDBHandlerEndSpinFunc(m_LuaTableDBHandler);
        }

        public static double getExp()
        {
            double exp = m_LuaGetExpFunc(m_LuaTableDBHandler);
            return exp;
        }

        public static void addExp(double num)
        {
            m_LuaAddExpFunc(m_LuaTableDBHandler, num);
        }

        /// <summary>
        /// Forwards a level number and a float percentage to DBHandler.saveUserLevelInfo without
        /// checking either.
        /// </summary>
        public static void saveUserLevelInfo(int nLevel, float fPercent)
        {
            m_LuaSaveUserLevelInfoFunc(m_LuaTableDBHandler, nLevel, fPercent);
        }

        public static int GetUserLevel()
        {
            int nLevel = m_LuaGetUserLevelFunc(m_LuaTableDBHandler);
            return nLevel;
        }

        public static bool hasRated()
        {
            bool hasRated = m_LuaHasRatedFunc(m_LuaTableDBHandler);
            return hasRated;
        }

        /// <summary>
        /// Needs both init methods: the delegate comes from InitLuaDBHandlerFuncs and m_strThemeKey
        /// from InitLuaParamInfo.
        /// </summary>
        public static bool hasRatedTheme()
        {
            bool hasRated = m_LuaHasRatedThemeFunc(m_LuaTableDBHandler, m_strThemeKey);
            return hasRated;
        }

        /// <summary>
        /// Reads the Config flags and the scene's theme key, then binds the theme-bundle loaders
        /// and every LevelDataHandler delegate. m_strThemeKey is assigned only here, so a later
        /// change to Scene.themeKey in Lua is not seen by the keyed wrappers until this runs again.
        /// </summary>
        public static void InitLuaParamInfo()
        {
            m_LuaTableConfig = BootBehaviour.luaEnv.Global.GetInPath<XLua.LuaTable>("Config");
            // Both flags are read once, so later edits to Config in Lua do not reach these fields.
            RELEASE_VERSION = m_LuaTableConfig.Get<bool>("RELEASE_VERSION");
            IS_IPHONE_X = m_LuaTableConfig.Get<bool>("IS_IPHONE_X");

            // The Scene table is read only for themeKey and is not kept in a field.
            XLua.LuaTable luaTableScene = BootBehaviour.luaEnv.Global.GetInPath<XLua.LuaTable>("Scene");
            m_strThemeKey = luaTableScene.Get<string>("themeKey");

            m_LuaTableAssetBundleHandler = BootBehaviour.luaEnv.Global.GetInPath<XLua.LuaTable>("ThemeAssetBundleHandler");
            m_LuaLoadAssetFromLoadedThemeBundleFunc = m_LuaTableAssetBundleHandler.GetInPath<Func<XLua.LuaTable, string, Type, GameObject>>("loadAssetFromLoadedThemeBundle");
            // Binds the same Lua function as the line above; the Type argument each wrapper passes
            // tells it which asset type to return.
            m_LuaLoadSpriteFromLoadedThemeBundleFunc = m_LuaTableAssetBundleHandler.GetInPath<Func<XLua.LuaTable, string, Type, Sprite>>("loadAssetFromLoadedThemeBundle");

            m_LuaTableLevelDataHandler = BootBehaviour.luaEnv.Global.GetInPath<XLua.LuaTable>("LevelDataHandler");
            // Bound from LevelDataHandler, so LevelDataHandlerEndSpin and DBHandlerEndSpin reach
            // different Lua functions.
            m_LuaLevelDataHandlerEndSpinFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable>>("endSpin");
            
            // Every binding from here on follows one pattern. The string slot, where present,
            // receives m_strThemeKey from the wrapper, and the delegate type must match the Lua
            // function's arguments and return.
            m_LuaGetReSpinCountFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, int>>("getReSpinCount");
            m_LuaSetReSpinCountFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, int>>("setReSpinCount");
            m_LuaGetFreeSpinCountFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, int>>("getFreeSpinCount");
            m_LuaSetFreeSpinCountFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, int>>("setFreeSpinCount");
            m_LuaAddNewFreeSpinCountFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, int>>("addNewFreeSpinCount");
            m_LuaSetTotalFreeSpinCountFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, int>>("setTotalFreeSpinCount");
            m_LuaGetTotalFreeSpinCountFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, int>>("getTotalFreeSpinCount");
            m_LuaAddTotalFreeSpinCountFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, int>>("addTotalFreeSpinCount");
            m_LuaSetFreeSpinTotalWinFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, int>>("setFreeSpinTotalWin");
            m_LuaGetFreeSpinTotalWinFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, int>>("getFreeSpinTotalWin");
            m_LuaAddFreeSpinTotalWinFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, int>>("addFreeSpinTotalWin");
            m_LuaGetBonusGameFlagFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, bool>>("getBonusGameFlag");
            m_LuaSetBonusGameFlagFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, bool>>("setBonusGameFlag");
            m_LuaGetCurTotalBetFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, int>>("GetCurTotalBet");
            m_LuaSetCurTotalBetFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, int>>("SetCurTotalBet");
            // Total spin number and free-spin flag take no theme key, unlike the level spin number
            // bound further down.
            m_LuaSetTotalSpinNumFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, int>>("setTotalSpinNum");
            m_LuaGetTotalSpinNumFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, int>>("getTotalSpinNum");
            m_LuaSetFreeSpinFlagFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, bool>>("setFreeSpinFlag");
            m_LuaGetFreeSpinFlagFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, bool>>("getFreeSpinFlag");
            m_LuaSetPlayerWinCoinsFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, double>>("setPlayerWinCoins");
            m_LuaGetPlayerWinCoinsFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, double>>("getPlayerWinCoins");
            m_LuaSetLevelTotalSpinNumFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, int>>("setLevelTotalSpinNum");
            m_LuaGetLevelTotalSpinNumFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, int>>("getLevelTotalSpinNum");
            m_LuaSetPlayerMaxCoinsFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, double>>("setPlayerMaxCoins");
            m_LuaGetPlayerMaxCoinsFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, double>>("getPlayerMaxCoins");
            m_LuaSetPlayerUseCoinsFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, double>>("setPlayerUseCoins");
            m_LuaGetPlayerUseCoinsFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, double>>("getPlayerUseCoins");
            // The 150w bonus and both IAP high-rate values take no theme key.
            m_LuaSetCoinLess150wBonusFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, int>>("setCoinLess150wBonus");
            m_LuaGetCoinLess150wBonusFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, int>>("getCoinLess150wBonus");
            m_LuaAddCoinLess150wBonusFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, int>>("addCoinLess150wBonus");
            m_LuaSetIapHighRate140CoinsFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, int>>("setIapHighRate140Coins");
            m_LuaGetIapHighRate140CoinsFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, int>>("getIapHighRate140Coins");
            m_LuaSetIapHighRate300CoinsFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, int>>("setIapHighRate300Coins");
            m_LuaGetIapHighRate300CoinsFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, int>>("getIapHighRate300Coins");
            // Five rate-spin counters (70, 50, 95, 140, 300), each with a theme-keyed set and get.
            m_LuaSet70RateSpinFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, int>>("set70RateSpin");
            m_LuaGet70RateSpinFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, int>>("get70RateSpin");
            m_LuaSet50RateSpinFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, int>>("set50RateSpin");
            m_LuaGet50RateSpinFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, int>>("get50RateSpin");
            m_LuaSet95RateSpinFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, int>>("set95RateSpin");
            m_LuaGet95RateSpinFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, int>>("get95RateSpin");
            m_LuaSet140RateSpinFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, int>>("set140RateSpin");
            m_LuaGet140RateSpinFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, int>>("get140RateSpin");
            m_LuaSet300RateSpinFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, int>>("set300RateSpin");
            m_LuaGet300RateSpinFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, int>>("get300RateSpin");

            m_LuaGetMiniValueFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, double>>("GetMiniValue");
            m_LuaSetMiniValueFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, double>>("SetMiniValue");
            m_LuaGetMinorValueFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, double>>("GetMinorValue");
            m_LuaSetMinorValueFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, double>>("SetMinorValue");
            m_LuaGetMajorValueFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, double>>("GetMajorValue");
            m_LuaSetMajorValueFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, double>>("SetMajorValue");
            m_LuaGetGrandValueFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, double>>("GetGrandValue");
            m_LuaSetGrandValueFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, double>>("SetGrandValue");
            m_LuaGetCollectNumFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, int>>("GetCollectNum");
            m_LuaSetCollectNumFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, int>>("SetCollectNum");
            m_LuaGetCustomNumFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, int>>("GetCustomNum");
            m_LuaSetCustomNumFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, int>>("SetCustomNum");
            m_LuaGetGem4ValueFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, double>>("GetGem4Value");
            m_LuaSetGem4ValueFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, double>>("SetGem4Value");
            m_LuaGetGem5ValueFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, double>>("GetGem5Value");
            m_LuaSetGem5ValueFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, double>>("SetGem5Value");
            m_LuaGetGem6ValueFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, double>>("GetGem6Value");
            m_LuaSetGem6ValueFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, double>>("SetGem6Value");
            m_LuaGetGem7ValueFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, double>>("GetGem7Value");
            m_LuaSetGem7ValueFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, double>>("SetGem7Value");
            m_LuaGetGem8ValueFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, double>>("GetGem8Value");
            m_LuaSetGem8ValueFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, double>>("SetGem8Value");
            m_LuaGetGem9ValueFunc = m_LuaTableLevelDataHandler.GetInPath<Func<XLua.LuaTable, string, double>>("GetGem9Value");
            m_LuaSetGem9ValueFunc = m_LuaTableLevelDataHandler.GetInPath<Action<XLua.LuaTable, string, double>>("SetGem9Value");
        }

        /// <summary>
        /// Loads a GameObject from the currently loaded theme bundle, passing typeof(GameObject) to
        /// the shared Lua loader. Returns null with a log line when InitLuaParamInfo has not bound
        /// the loader.
        /// </summary>
        public static GameObject CallLuaLoadAssetFromAssetBundle(string assetPath)
        {
            if (m_LuaLoadAssetFromLoadedThemeBundleFunc == null)
            {
                Debug.Log("----------error! no lua loadFunc---------");
                return null;
            }
            GameObject prefab = m_LuaLoadAssetFromLoadedThemeBundleFunc(m_LuaTableAssetBundleHandler, assetPath, typeof(GameObject));
            return prefab;
        }
        /// <summary>
        /// Sprite counterpart of the loader above, passing typeof(Sprite) to the same Lua function
        /// and returning null with a log line when unbound.
        /// </summary>
        public static Sprite CallLuaLoadSpriteFromAssetBundle(string assetPath)
        {
            if (m_LuaLoadSpriteFromLoadedThemeBundleFunc == null)
            {
                Debug.Log("----------error! no lua loadFunc---------");
                return null;
            }
            Sprite sprite = m_LuaLoadSpriteFromLoadedThemeBundleFunc(m_LuaTableAssetBundleHandler, assetPath, typeof(Sprite));
            return sprite;
        }

        /// <summary>
        /// Throws NullReferenceException if InitLuaParamInfo has not bound the LevelDataHandler
        /// delegates; no null check is made here or in the data wrappers below.
        /// </summary>
        public static void LevelDataHandlerEndSpin()
        {
            m_LuaLevelDataHandlerEndSpinFunc(m_LuaTableLevelDataHandler);
        }
        /// <summary>
        /// Win coins, level spin count and use coins are theme-keyed, and they are the inputs
        /// GetLevelReturnRate reads. Writing them here changes when the rate becomes visible in
        /// release builds.
        /// </summary>
        public static void setPlayerWinCoins(double num)
        {
            m_LuaSetPlayerWinCoinsFunc(m_LuaTableLevelDataHandler, m_strThemeKey, num);
        }

        public static double getPlayerWinCoins()
        {
            double playerWinCoins = m_LuaGetPlayerWinCoinsFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return playerWinCoins;
        }

        /// <summary>
        /// Stores the per-theme spin count that GetLevelReturnRate compares with 150. It is
        /// distinct from setTotalSpinNum, which passes no theme key.
        /// </summary>
        public static void setLevelTotalSpinNum(int num)
        {
            m_LuaSetLevelTotalSpinNumFunc(m_LuaTableLevelDataHandler, m_strThemeKey, num);
        }

        public static int getLevelTotalSpinNum()
        {
            int levelTotalSpinNum = m_LuaGetLevelTotalSpinNumFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return levelTotalSpinNum;
        }

        /// <summary>
        /// Max coins is stored without a theme key, so one value is shared whatever level is
        /// loaded.
        /// </summary>
        public static void setPlayerMaxCoins(double num)
        {
            m_LuaSetPlayerMaxCoinsFunc(m_LuaTableLevelDataHandler, num);
        }

        public static double getPlayerMaxCoins()
        {
            double playerMaxCoins = m_LuaGetPlayerMaxCoinsFunc(m_LuaTableLevelDataHandler);
            return playerMaxCoins;
        }

        /// <summary>
        /// The per-theme coins used act as both the divisor in GetLevelReturnRate and its 10000
        /// release-build threshold.
        /// </summary>
        public static void setPlayerUseCoins(double num)
        {
            m_LuaSetPlayerUseCoinsFunc(m_LuaTableLevelDataHandler, m_strThemeKey, num);
        }

        public static double getPlayerUseCoins()
        {
            double playerUseCoins = m_LuaGetPlayerUseCoinsFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return playerUseCoins;
        }

        /// <summary>
        /// Get, set and add for the 150w bonus value. None of them passes a theme key.
        /// </summary>
        public static int getCoinLess150wBonus()
        {
            int coinLess150wBonus = m_LuaGetCoinLess150wBonusFunc(m_LuaTableLevelDataHandler);
            return coinLess150wBonus;
        }

        public static void setCoinLess150wBonus(int num)
        {
            m_LuaSetCoinLess150wBonusFunc(m_LuaTableLevelDataHandler, num);
        }

        /// <summary>
        /// Passes the amount to the Lua add function and leaves the arithmetic to Lua.
        /// </summary>
        public static void addCoinLess150wBonus(int num)
        {
            m_LuaAddCoinLess150wBonusFunc(m_LuaTableLevelDataHandler, num);
        }

        /// <summary>
        /// The IAP high-rate 140 and 300 values are set and read without a theme key.
        /// </summary>
        public static void setIapHighRate140Coins(int num)
        {
            m_LuaSetIapHighRate140CoinsFunc(m_LuaTableLevelDataHandler, num);
        }

        /// <summary>
        /// Returns the value from getIapHighRate140Coins unchanged.
        /// </summary>
        public static int getIapHighRate140Coins()
        {
            int coinLess150wBonus = m_LuaGetIapHighRate140CoinsFunc(m_LuaTableLevelDataHandler);
            return coinLess150wBonus;
        }

        public static void setIapHighRate300Coins(int num)
        {
            m_LuaSetIapHighRate300CoinsFunc(m_LuaTableLevelDataHandler, num);
        }

        /// <summary>
        /// Returns the value from getIapHighRate300Coins unchanged.
        /// </summary>
        public static int getIapHighRate300Coins()
        {
            int coinLess150wBonus = m_LuaGetIapHighRate300CoinsFunc(m_LuaTableLevelDataHandler);
            return coinLess150wBonus;
        }

        /// <summary>
        /// Each of the five rate-spin set/get pairs from here down passes m_strThemeKey, so the
        /// counters are stored separately per theme.
        /// </summary>
        public static void set70RateSpin(int num)
        {
            m_LuaSet70RateSpinFunc(m_LuaTableLevelDataHandler, m_strThemeKey, num);
        }

        public static int get70RateSpin()
        {
            int spinCount = m_LuaGet70RateSpinFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return spinCount;
        }

        public static void set50RateSpin(int num)
        {
            m_LuaSet50RateSpinFunc(m_LuaTableLevelDataHandler, m_strThemeKey, num);
        }

        public static int get50RateSpin()
        {
            int spinCount = m_LuaGet50RateSpinFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return spinCount;
        }

        public static void set95RateSpin(int num)
        {
            m_LuaSet95RateSpinFunc(m_LuaTableLevelDataHandler, m_strThemeKey, num);
        }

        public static int get95RateSpin()
        {
            int spinCount = m_LuaGet95RateSpinFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return spinCount;
        }

        public static void set140RateSpin(int num)
        {
            m_LuaSet140RateSpinFunc(m_LuaTableLevelDataHandler, m_strThemeKey, num);
        }

        public static int get140RateSpin()
        {
            int spinCount = m_LuaGet140RateSpinFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return spinCount;
        }

        public static void set300RateSpin(int num)
        {
            m_LuaSet300RateSpinFunc(m_LuaTableLevelDataHandler, m_strThemeKey, num);
        }

        public static int get300RateSpin()
        {
            int spinCount = m_LuaGet300RateSpinFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return spinCount;
        }

        /// <summary>
        /// The free-spin flag takes no theme key, unlike the free-spin counts below.
        /// </summary>
        public static void setFreeSpinFlag(bool bflag)
        {
            m_LuaSetFreeSpinFlagFunc(m_LuaTableLevelDataHandler, bflag);
        }

        public static bool getFreeSpinFlag()
        {
            bool flag = m_LuaGetFreeSpinFlagFunc(m_LuaTableLevelDataHandler);
            return flag;
        }

        /// <summary>
        /// Current total bet is stored per theme as int.
        /// </summary>
        public static int GetCurTotalBet()
        {
            int curTotalBet = m_LuaGetCurTotalBetFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return curTotalBet;
        }

        public static void SetCurTotalBet(int count)
        {
            m_LuaSetCurTotalBetFunc(m_LuaTableLevelDataHandler, m_strThemeKey, count);
        }

        /// <summary>
        /// The overall spin count takes no theme key; getLevelTotalSpinNum holds the per-theme one.
        /// </summary>
        public static void setTotalSpinNum(int count)
        {
            m_LuaSetTotalSpinNumFunc(m_LuaTableLevelDataHandler, count);
        }

        public static int getTotalSpinNum()
        {
            int totalSpinNum = m_LuaGetTotalSpinNumFunc(m_LuaTableLevelDataHandler);
            return totalSpinNum;
        }

        /// <summary>
        /// Respin count for the current theme.
        /// </summary>
        public static int getReSpinCount()
        {
            int value = m_LuaGetReSpinCountFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return value;
        }

        public static void setReSpinCount(int count)
        {
            m_LuaSetReSpinCountFunc(m_LuaTableLevelDataHandler, m_strThemeKey, count);
        }

        /// <summary>
        /// Reads the current theme's free-spin count. setFreeSpinCount writes it outright, while
        /// addNewFreeSpinCount passes an amount for Lua to apply.
        /// </summary>
        public static int getFreeSpinCount()
        {
            int value = m_LuaGetFreeSpinCountFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return value;
        }

        public static void setFreeSpinCount(int count)
        {
            m_LuaSetFreeSpinCountFunc(m_LuaTableLevelDataHandler, m_strThemeKey, count);
        }

        /// <summary>
        /// Passes the count as an amount to the Lua addNewFreeSpinCount, leaving the combining step
        /// to Lua.
        /// </summary>
        public static void addNewFreeSpinCount(int count)
        {
            m_LuaAddNewFreeSpinCountFunc(m_LuaTableLevelDataHandler, m_strThemeKey, count);
        }

        /// <summary>
        /// The total free-spin count has its own set, get and add, all keyed by theme.
        /// </summary>
        public static void setTotalFreeSpinCount(int count)
        {
            m_LuaSetTotalFreeSpinCountFunc(m_LuaTableLevelDataHandler, m_strThemeKey, count);
        }

        public static int getTotalFreeSpinCount()
        {
            int value = m_LuaGetTotalFreeSpinCountFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return value;
        }

        public static void addTotalFreeSpinCount(int count)
        {
            m_LuaAddTotalFreeSpinCountFunc(m_LuaTableLevelDataHandler, m_strThemeKey, count);
        }

        /// <summary>
        /// The free-spin total win is written as an int, so fractional amounts cannot be stored
        /// through this setter.
        /// </summary>
        public static void setFreeSpinTotalWin(int count)
        {
            m_LuaSetFreeSpinTotalWinFunc(m_LuaTableLevelDataHandler, m_strThemeKey, count);
        }
        /// <summary>
        /// The Lua delegate returns int, and the return statement widens it to double, so callers
        /// only ever see whole numbers.
        /// </summary>
        public static double getFreeSpinTotalWin()
        {
            int value = m_LuaGetFreeSpinTotalWinFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return value;
        }

        /// <summary>
        /// Passes an int amount to the Lua addFreeSpinTotalWin for the current theme.
        /// </summary>
        public static void addFreeSpinTotalWin(int count)
        {
            m_LuaAddFreeSpinTotalWinFunc(m_LuaTableLevelDataHandler, m_strThemeKey, count);
        }

        /// <summary>
        /// Bonus-game flag for the current theme.
        /// </summary>
        public static bool getBonusGameFlag()
        {
            bool bFlag = m_LuaGetBonusGameFlagFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return bFlag;
        }

        public static void setBonusGameFlag(bool bFlag)
        {
            m_LuaSetBonusGameFlagFunc(m_LuaTableLevelDataHandler, m_strThemeKey, bFlag);
        }

        /// <summary>
        /// The Mini, Minor, Major and Grand getters and setters all pass m_strThemeKey and move
        /// doubles.
        /// </summary>
        public static double GetMiniValue()
        {
            double fValue = m_LuaGetMiniValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return fValue;
        }

        public static void SetMiniValue(double fValue)
        {
            m_LuaSetMiniValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey, fValue);
        }

        public static double GetMinorValue()
        {
            double fValue = m_LuaGetMinorValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return fValue;
        }

        public static void SetMinorValue(double fValue)
        {
            m_LuaSetMinorValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey, fValue);
        }

        public static double GetMajorValue()
        {
            double fValue = m_LuaGetMajorValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return fValue;
        }

        public static void SetMajorValue(double fValue)
        {
            m_LuaSetMajorValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey, fValue);
        }

        public static double GetGrandValue()
        {
            double fValue = m_LuaGetGrandValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return fValue;
        }

        public static void SetGrandValue(double fValue)
        {
            m_LuaSetGrandValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey, fValue);
        }

        /// <summary>
        /// Collect count for the current theme, as int.
        /// </summary>
        public static int GetCollectNum()
        {
            int fValue = m_LuaGetCollectNumFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return fValue;
        }

        public static void SetCollectNum(int num)
        {
            m_LuaSetCollectNumFunc(m_LuaTableLevelDataHandler, m_strThemeKey, num);
        }

        /// <summary>
        /// Reads the value that SetCustomNum writes; the method name keeps its spelling as
        /// declared.
        /// </summary>
        public static int GetCustomtNum()
        {
            int fValue = m_LuaGetCustomNumFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return fValue;
        }

        public static void SetCustomNum(int num)
        {
            m_LuaSetCustomNumFunc(m_LuaTableLevelDataHandler, m_strThemeKey, num);
        }

        /// <summary>
        /// Gem4 to Gem9 each have a theme-keyed getter and setter over a double, six pairs with an
        /// identical pattern.
        /// </summary>
        public static double GetGem4Value()
        {
            double fValue = m_LuaGetGem4ValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return fValue;
        }

        public static void SetGem4Value(double num)
        {
            m_LuaSetGem4ValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey, num);
        }

        public static double GetGem5Value()
        {
            double fValue = m_LuaGetGem5ValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return fValue;
        }

        public static void SetGem5Value( double num)
        {
            m_LuaSetGem5ValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey, num);
        }

        public static double GetGem6Value()
        {
            double fValue = m_LuaGetGem6ValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return fValue;
        }

        public static void SetGem6Value(double num)
        {
            m_LuaSetGem6ValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey, num);
        }

        public static double GetGem7Value()
        {
            double fValue = m_LuaGetGem7ValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return fValue;
        }

        public static void SetGem7Value( double num)
        {
            m_LuaSetGem7ValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey, num);
        }

        public static double GetGem8Value()
        {
            double fValue = m_LuaGetGem8ValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return fValue;
        }

        public static void SetGem8Value( double num)
        {
            m_LuaSetGem8ValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey, num);
        }

        public static double GetGem9Value()
        {
            double fValue = m_LuaGetGem9ValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey);
            return fValue;
        }

        /// <summary>
        /// Last of the gem setters. Like the others, it throws NullReferenceException if
        /// InitLuaParamInfo has not bound its delegate.
        /// </summary>
        public static void SetGem9Value( double num)
        {
            m_LuaSetGem9ValueFunc(m_LuaTableLevelDataHandler, m_strThemeKey, num);
        }
    }

}
