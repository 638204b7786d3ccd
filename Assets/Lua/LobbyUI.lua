-- The lobby's own UI: top bar, shop, rate-us, daily challenges (stand-ins without views)
UITop =
{
    m_fCoin = 0,
    m_nUserLevel = 1,
    m_bBtnLobbyEnable = true,
}

-- The top bar would roll its coins to the balance over fTime seconds; it shows the balance at once
function UITop:updateCoinCountInUi(fTime)
    self.m_fCoin = DBHandler:getCoin()
end

function UITop:refreshUserLevel()
    self.m_nUserLevel = DBHandler:GetUserLevel()
end

function UITop:SetBtnLobbyStatus(bEnable)
    self.m_bBtnLobbyEnable = bEnable == true
end

-- No billing here: every purchase answers unpaid and no coins are added; the pop-ups close at once
ShopPop =
{
    m_nShowCount = 0,
}

function ShopPop:isActive()
    return false
end

function ShopPop:createAndShow(trParent)
    self.m_nShowCount = self.m_nShowCount + 1
    print("[shop] open: purchase unpaid, coins " .. math.floor(DBHandler:getCoin()))
end

IabHandler = {}

function IabHandler:shopDiscountRatio()
    return 0.0
end

RateUsPop =
{
    m_nShowCount = 0,
}

function RateUsPop:createAndShow(trParent)
    self.m_nShowCount = self.m_nShowCount + 1
    print("[rate] rate-us pop-up")
end

DailyChallangeHandler =
{
    m_nBigWin = 0,
    m_nMegaWin = 0,
    m_nEpicWin = 0,
    m_nSpinSlots = 0,
}

function DailyChallangeHandler:onBigWin()
    self.m_nBigWin = self.m_nBigWin + 1
end

function DailyChallangeHandler:onMegaWin()
    self.m_nMegaWin = self.m_nMegaWin + 1
end

function DailyChallangeHandler:onEpicWin()
    self.m_nEpicWin = self.m_nEpicWin + 1
end

function DailyChallangeHandler:onSpinSlots()
    self.m_nSpinSlots = self.m_nSpinSlots + 1
end
