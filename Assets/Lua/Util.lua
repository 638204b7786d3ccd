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

-- The lobby's save: DBHandler's and LevelDataHandler's values, written as a Lua table to LobbyData.lua in the
-- persistent data path (PersistentDataPath is handed over by BootBehaviour) and read back when the lobby boots
local function writeValue(file, value, strIndent)
    if type(value) == "table" then
        file:write("{\n")
        for k, v in pairs(value) do
            if type(v) ~= "function" then
                file:write(strIndent, "    [", string.format("%q", k), "] = ")
                writeValue(file, v, strIndent .. "    ")
                file:write(",\n")
            end
        end
        file:write(strIndent, "}")
    else
        local strValue = type(value) == "string" and string.format("%q", value) or tostring(value)
        if math.type(value) == "float" and tonumber(strValue) ~= value then
            strValue = string.format("%.17g", value)
        end
        file:write(strValue)
    end
end

function Util.saveLobby()
    local file = io.open(PersistentDataPath() .. "/LobbyData.lua", "w")
    file:write("return ")
    writeValue(file, { DBHandler = DBHandler, LevelDataHandler = LevelDataHandler }, "")
    file:write("\n")
    file:close()
end

-- With no file the tables keep the values they start with
function Util.loadLobby()
    local chunk = loadfile(PersistentDataPath() .. "/LobbyData.lua")
    if chunk ~= nil then
        for strName, saved in pairs(chunk()) do
            for k, v in pairs(saved) do
                _G[strName][k] = v
            end
        end
    end
end
