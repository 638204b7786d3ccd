-- The total-bet list and the return-rate tier
GameLevelUtil =
{
    m_listTotalBet = { 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000, 500000, 1000000, 2000000, 5000000 },
    m_nNewPlayerSpinNum = 50,
}

function GameLevelUtil:getTotalBetList()
    local list = {}
    for i, nBet in ipairs(self.m_listTotalBet) do
        list[i] = nBet
    end
    return list
end

function GameLevelUtil:hasPopUI()
    return ShopPop:isActive()
end

local RATE_SPIN_FIELDS = { "m_n70RateSpin", "m_n50RateSpin", "m_n95RateSpin", "m_n140RateSpin", "m_n300RateSpin" }

function GameLevelUtil:resetRateSpinNums()
    local data = LevelDataHandler:themeData(Scene.themeKey)
    for _, strField in ipairs(RATE_SPIN_FIELDS) do
        data[strField] = 0
    end
end

function GameLevelUtil:isNewPlayerHighRate()
    return LevelDataHandler:getTotalSpinNum() < self.m_nNewPlayerSpinNum
end

function GameLevelUtil:getReturnRate300Prob()
    return 0.0
end

-- Values of DalnoTo.enumReturnRateTYPE (src/DalnoTo/Enums.cs): Normal is Rate95, Null (0) is never picked
ReturnRateUtil =
{
    TYPE = { Rate95 = 1, Rate50 = 2, Rate70 = 3, Rate140 = 4, Rate300 = 5 },
    m_fMinUseCoins = 10000,
}

-- The theme's won/used coins pick the tier: a losing player is paid more, a winning one less.
-- New players (few spins in all) get the 140 tier; each pick counts a spin for its tier.
function ReturnRateUtil:getReturnRateType()
    local data = LevelDataHandler:themeData(Scene.themeKey)
    local nRate = 95
    if GameLevelUtil:isNewPlayerHighRate() then
        nRate = 140
    elseif data.m_fPlayerUseCoins >= self.m_fMinUseCoins then
        local fRate = data.m_fPlayerWinCoins / data.m_fPlayerUseCoins
        if fRate < 0.5 then
            nRate = 300
        elseif fRate < 0.8 then
            nRate = 140
        elseif fRate > 2.0 then
            nRate = 50
        elseif fRate > 1.3 then
            nRate = 70
        end
    end
    local strField = "m_n" .. nRate .. "RateSpin"
    data[strField] = data[strField] + 1
    return self.TYPE["Rate" .. nRate]
end
