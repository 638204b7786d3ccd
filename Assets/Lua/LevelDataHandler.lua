-- Slot state: global values, and per-theme values keyed by the theme string (resumed when a theme is entered again)
LevelDataHandler =
{
    m_nTotalSpinNum = 0,
    m_bFreeSpinFlag = false,
    m_fPlayerMaxCoins = 0,
    m_nCoinLess150wBonus = 0,
    m_nIapHighRate140Coins = 0,
    m_nIapHighRate300Coins = 0,
    m_mapThemeData = {},
}

local THEME_DEFAULTS =
{
    m_nReSpinCount = 0,
    m_nFreeSpinCount = 0,
    m_nTotalFreeSpinCount = 0,
    m_nFreeSpinTotalWin = 0,
    m_bBonusGameFlag = false,
    m_nCurTotalBet = 0,
    m_fPlayerWinCoins = 0,
    m_nLevelTotalSpinNum = 0,
    m_fPlayerUseCoins = 0,
    m_n70RateSpin = 0,
    m_n50RateSpin = 0,
    m_n95RateSpin = 0,
    m_n140RateSpin = 0,
    m_n300RateSpin = 0,
    m_fMiniValue = 0,
    m_fMinorValue = 0,
    m_fMajorValue = 0,
    m_fGrandValue = 0,
    m_nCollectNum = 0,
    m_nCustomNum = 0,
    m_fGem4Value = 0,
    m_fGem5Value = 0,
    m_fGem6Value = 0,
    m_fGem7Value = 0,
    m_fGem8Value = 0,
    m_fGem9Value = 0,
}

function LevelDataHandler:themeData(strKey)
    local data = self.m_mapThemeData[strKey]
    if data == nil then
        data = {}
        for k, v in pairs(THEME_DEFAULTS) do
            data[k] = v
        end
        self.m_mapThemeData[strKey] = data
    end
    return data
end

-- The field's prefix says how a value from C# is kept: m_n a Lua integer, m_b a boolean, m_f a number
local function toField(strField, value)
    local prefix = string.sub(strField, 1, 3)
    if prefix == "m_n" then
        return math.floor(value or 0)
    elseif prefix == "m_b" then
        return value == true
    end
    return value or 0
end

local function keyed(strGet, strSet, strField, strAdd)
    LevelDataHandler[strGet] = function(self, strKey)
        return self:themeData(strKey)[strField]
    end
    LevelDataHandler[strSet] = function(self, strKey, value)
        self:themeData(strKey)[strField] = toField(strField, value)
    end
    if strAdd then
        LevelDataHandler[strAdd] = function(self, strKey, value)
            local data = self:themeData(strKey)
            data[strField] = data[strField] + toField(strField, value)
        end
    end
end

local function global(strGet, strSet, strField, strAdd)
    LevelDataHandler[strGet] = function(self)
        return self[strField]
    end
    LevelDataHandler[strSet] = function(self, value)
        self[strField] = toField(strField, value)
    end
    if strAdd then
        LevelDataHandler[strAdd] = function(self, value)
            self[strField] = self[strField] + toField(strField, value)
        end
    end
end

keyed("getReSpinCount", "setReSpinCount", "m_nReSpinCount")
keyed("getFreeSpinCount", "setFreeSpinCount", "m_nFreeSpinCount", "addNewFreeSpinCount")
keyed("getTotalFreeSpinCount", "setTotalFreeSpinCount", "m_nTotalFreeSpinCount", "addTotalFreeSpinCount")
keyed("getFreeSpinTotalWin", "setFreeSpinTotalWin", "m_nFreeSpinTotalWin", "addFreeSpinTotalWin")
keyed("getBonusGameFlag", "setBonusGameFlag", "m_bBonusGameFlag")
keyed("GetCurTotalBet", "SetCurTotalBet", "m_nCurTotalBet")
keyed("getPlayerWinCoins", "setPlayerWinCoins", "m_fPlayerWinCoins")
keyed("getLevelTotalSpinNum", "setLevelTotalSpinNum", "m_nLevelTotalSpinNum")
keyed("getPlayerUseCoins", "setPlayerUseCoins", "m_fPlayerUseCoins")
keyed("get70RateSpin", "set70RateSpin", "m_n70RateSpin")
keyed("get50RateSpin", "set50RateSpin", "m_n50RateSpin")
keyed("get95RateSpin", "set95RateSpin", "m_n95RateSpin")
keyed("get140RateSpin", "set140RateSpin", "m_n140RateSpin")
keyed("get300RateSpin", "set300RateSpin", "m_n300RateSpin")
keyed("GetMiniValue", "SetMiniValue", "m_fMiniValue")
keyed("GetMinorValue", "SetMinorValue", "m_fMinorValue")
keyed("GetMajorValue", "SetMajorValue", "m_fMajorValue")
keyed("GetGrandValue", "SetGrandValue", "m_fGrandValue")
keyed("GetCollectNum", "SetCollectNum", "m_nCollectNum")
keyed("GetCustomNum", "SetCustomNum", "m_nCustomNum")
for i = 4, 9 do
    keyed("GetGem" .. i .. "Value", "SetGem" .. i .. "Value", "m_fGem" .. i .. "Value")
end

global("getTotalSpinNum", "setTotalSpinNum", "m_nTotalSpinNum")
global("getFreeSpinFlag", "setFreeSpinFlag", "m_bFreeSpinFlag")
global("getPlayerMaxCoins", "setPlayerMaxCoins", "m_fPlayerMaxCoins")
global("getCoinLess150wBonus", "setCoinLess150wBonus", "m_nCoinLess150wBonus", "addCoinLess150wBonus")
global("getIapHighRate140Coins", "setIapHighRate140Coins", "m_nIapHighRate140Coins")
global("getIapHighRate300Coins", "setIapHighRate300Coins", "m_nIapHighRate300Coins")

-- A theme with no saved bet starts on the lowest entry of the bet list
local getStoredTotalBet = LevelDataHandler.GetCurTotalBet
function LevelDataHandler:GetCurTotalBet(strKey)
    local nBet = getStoredTotalBet(self, strKey)
    if nBet <= 0 then
        nBet = GameLevelUtil:getTotalBetList()[1]
    end
    return nBet
end

-- Writes the lobby's save: these values and DBHandler's (every DBHandler:endSpin is followed by this call)
function LevelDataHandler:endSpin()
    Util.saveLobby()
end
