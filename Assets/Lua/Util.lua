-- Rate-us timing and the asset loads; LoadAsset and GameObjectType are handed over by BootBehaviour
Util =
{
    m_nBigWinCount = 0,
    m_nRatePopBigWinNum = 5,
}

-- True on the first call after every m_nRatePopBigWinNum-th big/mega/epic win, unless the player has rated.
-- m_nRatePopBigWinNum = 0 makes it true on every call.
function Util.IsRatePopTime()
    if DBHandler:hasRated() or Util.m_nBigWinCount < Util.m_nRatePopBigWinNum then
        return false
    end
    Util.m_nBigWinCount = 0
    return true
end

-- "InGame/BigWin.prefab" -> Assets/InGame/BigWin.json
function Util.getBasePrefab(strPath)
    return LoadAsset("Assets/" .. strPath, GameObjectType)
end

ThemeAssetBundleHandler = {}

function ThemeAssetBundleHandler:loadAssetFromLoadedThemeBundle(strPath, type)
    return LoadAsset(strPath, type)
end
