-- The player's wallet and profile, saved at the end of every spin (Util.saveLobby)
DBHandler =
{
    m_fCoin = 1000000,
    m_fExp = 0,
    m_nUserLevel = 1,
    m_nVipPoint = 0,
    m_bRated = false,
    m_mapRatedTheme = {},
    m_nExpPerLevel = 10,
}

function DBHandler:getVipPoint()
    return self.m_nVipPoint
end

function DBHandler:getCoin()
    return self.m_fCoin
end

function DBHandler:addCoin(fNum)
    self.m_fCoin = self.m_fCoin + fNum
end

function DBHandler:addSpinCoin(fNum)
    self:addCoin(fNum)
end

-- Keeps the richest balance seen for the level data. The scene calls LevelDataHandler:endSpin right after this,
-- and that writes the save with these values in it.
function DBHandler:endSpin()
    if self.m_fCoin > LevelDataHandler:getPlayerMaxCoins() then
        LevelDataHandler:setPlayerMaxCoins(self.m_fCoin)
    end
end

function DBHandler:getExp()
    return self.m_fExp
end

-- Exp counts inside the current level; a level needs m_nExpPerLevel * level
function DBHandler:addExp(fNum)
    self.m_fExp = self.m_fExp + fNum
    local fNeed = self.m_nExpPerLevel * self.m_nUserLevel
    while self.m_fExp >= fNeed do
        self.m_fExp = self.m_fExp - fNeed
        self.m_nUserLevel = self.m_nUserLevel + 1
        fNeed = self.m_nExpPerLevel * self.m_nUserLevel
    end
end

function DBHandler:saveUserLevelInfo(nLevel, fPercent)
    self.m_nUserLevel = math.floor(nLevel)
    self.m_fExp = fPercent * self.m_nExpPerLevel * self.m_nUserLevel
end

function DBHandler:GetUserLevel()
    return self.m_nUserLevel
end

function DBHandler:hasRated()
    return self.m_bRated
end

function DBHandler:hasRatedTheme(strKey)
    return self.m_mapRatedTheme[strKey] == true
end
