-- Audio cues: each one logs a line; the timed ones return the seconds the slot scene waits
AudioHandler =
{
    m_fBigWinTime = 3.0,
    m_fMegaWinTime = 5.0,
    m_fJackpotHitTime = 3.0,
}

local function cue(strName)
    print("[audio] " .. strName)
end

local CUES =
{
    "PlayRevealWild", "PlayRevealSymbol", "PlayFreeGameTriggeredSound", "PlayRetriggerSound", "PlayRespinReset",
    "PlayFreeGamePopupSound", "PlayFreeGamePopupPickSound", "PlayFreeGamePopupEndSound", "PlayFreeGamePopupBtnSound",
    "PlayBonusLanded", "PlayBonusCollectionFly", "PlayBonusCollected", "PlayBonusCollectionFilled",
    "PlayBonusGameTriggered", "PlayBonusGamePopupStart", "PlayBonusGamePopupEnd", "PlayBonusGamePickItem",
    "PlayBonusGameEnd", "PlayFeatureAppear", "LoadBaseGameMusic", "LoadFreeGameMusic", "LoadAndPlayRespinGameMusic",
    "LoadAndPlayBonusGameMusic", "LoadAndPlayWheelMusic", "PlayAutoSpinBtnSound", "handleSpinAudio",
    "playSpinBtnSound", "playStopSpinBtnSound", "StopSlotsOnFire", "PlaySlotsOnFire", "PlayBtnSound",
    "playBtnCloseSound", "Play5or6Kind", "HandleSkipBigMegaWin", "HandleGameWheelStop", "PlayJackpotPopup",
    "PlayJackpotPopupBtn", "PlayGameWheelRotateSound",
}

for _, strName in ipairs(CUES) do
    AudioHandler[strName] = function(self)
        cue(strName)
    end
end

function AudioHandler:PlayAscBetSound(bMax)
    cue(bMax and "PlayAscBetSound max" or "PlayAscBetSound")
end

function AudioHandler:PlayDescBetSound(bWrapped)
    cue(bWrapped and "PlayDescBetSound wrapped" or "PlayDescBetSound")
end

function AudioHandler:PlayReelStopSound(nReel)
    cue("PlayReelStopSound " .. math.floor(nReel))
end

function AudioHandler:PlayScatterStopSound(nReel)
    cue("PlayScatterStopSound " .. math.floor(nReel))
end

-- The win sound's length by the win as a multiple of the bet; the scene waits this long before the next spin
local function reelStopTime(fWinMult)
    if fWinMult <= 0 then
        return 0.5
    elseif fWinMult < 1 then
        return 1.0
    elseif fWinMult < 5 then
        return 2.0
    end
    return 3.0
end

-- bAutoFlag (auto spin) plays the same sound
function AudioHandler:HandleAllReelStopAudioBaseGame(fWinMult, bAutoFlag)
    cue("HandleAllReelStopAudioBaseGame")
    return reelStopTime(fWinMult or 0)
end

function AudioHandler:HandleAllReelStopAudioFreeGame(fWinMult)
    cue("HandleAllReelStopAudioFreeGame")
    return reelStopTime(fWinMult or 0)
end

function AudioHandler:PlayJackpotHit()
    cue("PlayJackpotHit")
    return self.m_fJackpotHitTime
end

-- Big, mega and epic wins are counted for the rate-us pop-up (Util.IsRatePopTime)
function AudioHandler:PlayBigWinMusic()
    cue("PlayBigWinMusic")
    Util.m_nBigWinCount = Util.m_nBigWinCount + 1
    return self.m_fBigWinTime
end

function AudioHandler:PlayMegaWinMusic()
    cue("PlayMegaWinMusic")
    Util.m_nBigWinCount = Util.m_nBigWinCount + 1
    return self.m_fMegaWinTime
end
