-- The lobby: the tables the slot scene binds (BootBehaviour runs this file through the LuaEnv loader)
require "Config"
require "DBHandler"
require "LevelDataHandler"
require "GameLevelUtil"
require "Util"
require "LobbyUI"
require "AudioHandler"

Util.loadLobby()
