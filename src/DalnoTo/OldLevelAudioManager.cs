/*
 * Bridges C# game code to a Lua audio table. InitLuaAudioFuncs looks up the global Lua table
 * AudioHandler and caches one typed delegate per Lua function in static fields. Each static
 * wrapper then calls its cached delegate with that same table as the first argument. All state is
 * static and shared, so InitLuaAudioFuncs must run after BootBehaviour.luaEnv exists and before
 * any wrapper; until then every field is null and a wrapper throws NullReferenceException. Some
 * wrappers forward a bool, int or float, and some return the float the Lua function yields.
 */
using UnityEngine;
using XLua;

namespace DalnoTo
{
/// <summary>
/// Every member is static, so the class is used only through its type name and holds no
/// per-instance state.
/// </summary>
public class OldLevelAudioManager
{
    /// <summary>
    /// This Lua table is passed as the first argument to every cached function, so those Lua
    /// functions receive it as their first parameter.
    /// </summary>
    public static XLua.LuaTable m_LuaTableAudioHandler = null;

    /// <summary>
    /// Each delegate field stays null until InitLuaAudioFuncs fills it from the matching
    /// AudioHandler key. The Action or Func type fixes the parameters after the table and, for
    /// Func, the float returned.
    /// </summary>
    public static System.Action<XLua.LuaTable> m_LuaPlayRevealWildFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayRevealSymbolFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayFreeGameTriggeredSoundFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayRetriggerSoundFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayRespinResetFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayFreeGamePopupSoundFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayFreeGamePopupPickSoundFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayFreeGamePopupEndSoundFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayFreeGamePopupBtnSoundFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayBonusLandedFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayBonusCollectionFlyFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayBonusCollectedFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayBonusCollectionFilledFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayBonusGameTriggeredFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayBonusGamePopupStartFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayBonusGamePopupEndFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayBonusGamePickItemFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayBonusGameEndFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayFeatureAppearFunc = null;
    /// <summary>
    /// This Func takes the table, a float and a bool and returns a float, which
    /// HandleAllReelStopAudioBaseGame passes straight back to its caller.
    /// </summary>
    public static System.Func<XLua.LuaTable, float, bool, float> m_LuaHandleAllReelStopAudioBaseGameFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaLoadBaseGameMusicFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayAutoSpinBtnSoundFunc = null;
    /// <summary>
    /// These two take a bool after the table, which PlayAscBetSound and PlayDescBetSound forward
    /// unchanged.
    /// </summary>
    public static System.Action<XLua.LuaTable, bool> m_LuaPlayAscBetSoundFunc = null;
    public static System.Action<XLua.LuaTable, bool> m_LuaPlayDescBetSoundFunc = null;
    public static System.Action<XLua.LuaTable> m_LuahandleSpinAudioFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaplaySpinBtnSoundFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaplayStopSpinBtnSoundFunc = null;
    /// <summary>
    /// These two take an int reel index after the table, forwarded unchanged by PlayReelStopSound
    /// and PlayScatterStopSound.
    /// </summary>
    public static System.Action<XLua.LuaTable, int> m_LuaPlayReelStopSoundFunc = null;
    public static System.Action<XLua.LuaTable, int> m_LuaPlayScatterStopSoundFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaStopSlotsOnFireFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlaySlotsOnFireFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayBtnSoundFunc = null;
    //free game

    public static System.Action<XLua.LuaTable> m_LuaLoadFreeGameMusicFunc = null;
    /// <summary>
    /// The free-game reel-stop Func takes a single float after the table, not the base-game float
    /// and bool, and returns a float.
    /// </summary>
    public static System.Func<XLua.LuaTable, float, float> m_LuaHandleAllReelStopAudioFreeGameFunc = null;
    /// <summary>
    /// The jackpot-hit Func takes only the table and returns a float, which PlayJackpotHit returns.
    /// </summary>
    public static System.Func<XLua.LuaTable, float> m_LuaPlayJackpotHitFunc = null;
    //respin game
    public static System.Action<XLua.LuaTable> m_LuaLoadAndPlayRespinGameMusicFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlay5or6KindFunc = null;
    // big/mega win

    public static System.Func<XLua.LuaTable, float> m_LuaPlayBigWinMusicFunc = null;
    public static System.Func<XLua.LuaTable, float> m_LuaPlayMegaWinMusicFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaHandleSkipBigMegaWinFunc = null;
	// game wheel
    public static System.Action<XLua.LuaTable> m_LuaHandleGameWheelStopFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayJackpotPopupFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayJackpotPopupBtnFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayGameWheelRotateSoundFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaPlayBtnCloseSoundFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaLoadAndPlayBonusGameMusicFunc = null;
    public static System.Action<XLua.LuaTable> m_LuaLoadAndPlayWheelMusicFunc = null;

    /// <summary>
    /// Resolves the table, then each function key inside it, in one pass. Each key must match the
    /// Lua name exactly, since Lua keys are case sensitive. handleSpinAudio, playSpinBtnSound,
    /// playStopSpinBtnSound and playBtnCloseSound start lowercase, while the other keys start
    /// uppercase. Calling this again replaces the table reference and every cached delegate with
    /// fresh lookups.
    /// </summary>
    public static void InitLuaAudioFuncs()
    {
        // The table is resolved first because every later lookup reads from it.
        m_LuaTableAudioHandler = BootBehaviour.luaEnv.Global.GetInPath<XLua.LuaTable>("AudioHandler");

        m_LuaPlayRevealWildFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayRevealWild");

        m_LuaPlayRevealSymbolFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayRevealSymbol");

        m_LuaPlayFreeGameTriggeredSoundFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayFreeGameTriggeredSound");

        m_LuaPlayRetriggerSoundFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayRetriggerSound");

        m_LuaPlayRespinResetFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayRespinReset");

        m_LuaPlayFreeGamePopupSoundFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayFreeGamePopupSound");

        m_LuaPlayFreeGamePopupPickSoundFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayFreeGamePopupPickSound");

        m_LuaPlayFreeGamePopupEndSoundFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayFreeGamePopupEndSound");

        m_LuaPlayFreeGamePopupBtnSoundFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayFreeGamePopupBtnSound");

        m_LuaPlayBonusLandedFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayBonusLanded");

        m_LuaPlayBonusCollectionFlyFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayBonusCollectionFly");

        m_LuaPlayBonusCollectedFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayBonusCollected");

        m_LuaPlayBonusCollectionFilledFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayBonusCollectionFilled");

        m_LuaPlayBonusGameTriggeredFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayBonusGameTriggered");

        m_LuaPlayBonusGamePopupStartFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayBonusGamePopupStart");

        m_LuaPlayBonusGamePopupEndFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayBonusGamePopupEnd");

        m_LuaPlayBonusGamePickItemFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayBonusGamePickItem");

        m_LuaPlayBonusGameEndFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayBonusGameEnd");

        m_LuaPlayFeatureAppearFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayFeatureAppear");

        // The type requested here must agree with the field's Func type, because the conversion
        // builds a delegate with exactly those parameters and that float return.
        m_LuaHandleAllReelStopAudioBaseGameFunc = m_LuaTableAudioHandler.GetInPath<System.Func<XLua.LuaTable, float, bool, float>>("HandleAllReelStopAudioBaseGame");

        m_LuaLoadBaseGameMusicFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("LoadBaseGameMusic");

        m_LuaPlayAutoSpinBtnSoundFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayAutoSpinBtnSound");

        // The Action type carries the extra bool, so the Lua function gets the table and then the
        // flag.
        m_LuaPlayAscBetSoundFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable, bool>>("PlayAscBetSound");

        m_LuaPlayDescBetSoundFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable, bool>>("PlayDescBetSound");

        // This key is lowercase, unlike the wrapper HandleSpinAudio that calls it.
        m_LuahandleSpinAudioFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("handleSpinAudio");

        // Both spin button keys are lowercase, unlike their wrappers PlaySpinBtnSound and
        // PlayStopSpinBtnSound.
        m_LuaplaySpinBtnSoundFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("playSpinBtnSound");

        m_LuaplayStopSpinBtnSoundFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("playStopSpinBtnSound");

        // The Action type carries the int reel index passed after the table.
        m_LuaPlayReelStopSoundFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable, int>>("PlayReelStopSound");

        m_LuaPlayScatterStopSoundFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable, int>>("PlayScatterStopSound");

        m_LuaStopSlotsOnFireFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("StopSlotsOnFire");

        m_LuaPlaySlotsOnFireFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlaySlotsOnFire");

        m_LuaPlayBtnSoundFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayBtnSound");

        m_LuaLoadFreeGameMusicFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("LoadFreeGameMusic");

        // Requested with one float parameter and a float return, matching
        // m_LuaHandleAllReelStopAudioFreeGameFunc.
        m_LuaHandleAllReelStopAudioFreeGameFunc = m_LuaTableAudioHandler.GetInPath<System.Func<XLua.LuaTable, float, float>>("HandleAllReelStopAudioFreeGame");

        // Requested as a Func with a float return so PlayJackpotHit can hand back the Lua result.
        m_LuaPlayJackpotHitFunc = m_LuaTableAudioHandler.GetInPath<System.Func<XLua.LuaTable, float>>("PlayJackpotHit");

        m_LuaLoadAndPlayRespinGameMusicFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("LoadAndPlayRespinGameMusic");

        m_LuaPlay5or6KindFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("Play5or6Kind");

        // Both win-music lookups request a float return, matching PlayBigWinMusic and
        // PlayMegaWinMusic.
        m_LuaPlayBigWinMusicFunc = m_LuaTableAudioHandler.GetInPath<System.Func<XLua.LuaTable, float>>("PlayBigWinMusic");

        m_LuaPlayMegaWinMusicFunc = m_LuaTableAudioHandler.GetInPath<System.Func<XLua.LuaTable, float>>("PlayMegaWinMusic");

        m_LuaHandleSkipBigMegaWinFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("HandleSkipBigMegaWin");

        m_LuaHandleGameWheelStopFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("HandleGameWheelStop");

        m_LuaPlayJackpotPopupFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayJackpotPopup");

        m_LuaPlayJackpotPopupBtnFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayJackpotPopupBtn");

        m_LuaPlayGameWheelRotateSoundFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("PlayGameWheelRotateSound");

        // This key is lowercase, unlike the wrapper PlayBtnCloseSound.
        m_LuaPlayBtnCloseSoundFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("playBtnCloseSound");

        m_LuaLoadAndPlayBonusGameMusicFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("LoadAndPlayBonusGameMusic");

        m_LuaLoadAndPlayWheelMusicFunc = m_LuaTableAudioHandler.GetInPath<System.Action<XLua.LuaTable>>("LoadAndPlayWheelMusic");
    }

    /// <summary>
    /// Like each wrapper below, this passes m_LuaTableAudioHandler as the first argument and adds
    /// nothing of its own.
    /// </summary>
    public static void LoadAndPlayWheelMusic()
    {
        m_LuaLoadAndPlayWheelMusicFunc.Invoke(m_LuaTableAudioHandler);
    }

    /// <summary>
    /// Reveal wrappers take no arguments beyond the shared table.
    /// </summary>
    public static void PlayRevealWild()
    {
        m_LuaPlayRevealWildFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlayRevealSymbol()
    {
        m_LuaPlayRevealSymbolFunc.Invoke(m_LuaTableAudioHandler);
    }

    /// <summary>
    /// Free-game trigger and retrigger sounds go through separate Lua functions.
    /// </summary>
    public static void PlayFreeGameTriggeredSound()
    {
        m_LuaPlayFreeGameTriggeredSoundFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlayRetriggerSound()
    {
        m_LuaPlayRetriggerSoundFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlayRespinReset()
    {
        m_LuaPlayRespinResetFunc.Invoke(m_LuaTableAudioHandler);
    }

    /// <summary>
    /// The free-game popup wrappers each map to a separate Lua key, so each popup stage can be
    /// changed on the Lua side alone.
    /// </summary>
    public static void PlayFreeGamePopupSound()
    {
        m_LuaPlayFreeGamePopupSoundFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlayFreeGamePopupPickSound()
    {
        m_LuaPlayFreeGamePopupPickSoundFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlayFreeGamePopupEndSound()
    {
        m_LuaPlayFreeGamePopupEndSoundFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlayFreeGamePopupBtnSound()
    {
        m_LuaPlayFreeGamePopupBtnSoundFunc.Invoke(m_LuaTableAudioHandler);
    }

    /// <summary>
    /// The bonus collection wrappers each forward only the table.
    /// </summary>
    public static void PlayBonusLanded()
    {
        m_LuaPlayBonusLandedFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlayBonusCollectionFly()
    {
        m_LuaPlayBonusCollectionFlyFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlayBonusCollected()
    {
        m_LuaPlayBonusCollectedFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlayBonusCollectionFilled()
    {
        m_LuaPlayBonusCollectionFilledFunc.Invoke(m_LuaTableAudioHandler);
    }

    /// <summary>
    /// The bonus game wrappers follow the same pattern of one key per event.
    /// </summary>
    public static void PlayBonusGameTriggered()
    {
        m_LuaPlayBonusGameTriggeredFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlayBonusGamePopupStart()
    {
        m_LuaPlayBonusGamePopupStartFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlayBonusGamePopupEnd()
    {
        m_LuaPlayBonusGamePopupEndFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlayBonusGamePickItem()
    {
        m_LuaPlayBonusGamePickItemFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlayBonusGameEnd()
    {
        m_LuaPlayBonusGameEndFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlayFeatureAppear()
    {
        m_LuaPlayFeatureAppearFunc.Invoke(m_LuaTableAudioHandler);
    }

    /// <summary>
    /// The ratio and bAutoFlag are forwarded after the table. The Lua float comes back unchanged
    /// and is not checked or clamped here.
    /// </summary>
    public static float HandleAllReelStopAudioBaseGame(float ratio, bool bAutoFlag)
    {
        float fSpinTimeModifyAmount = m_LuaHandleAllReelStopAudioBaseGameFunc.Invoke(m_LuaTableAudioHandler, ratio, bAutoFlag);
        return fSpinTimeModifyAmount;
    }

    /// <summary>
    /// Loads base-game music only through Lua; nothing is cached on the C# side.
    /// </summary>
    public static void LoadBaseGameMusic()
    {
        m_LuaLoadBaseGameMusicFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlayAutoSpinBtnSound()
    {
        m_LuaPlayAutoSpinBtnSoundFunc.Invoke(m_LuaTableAudioHandler);
    }

    /// <summary>
    /// bflag is forwarded unchanged; its meaning is decided by the Lua function.
    /// </summary>
    public static void PlayAscBetSound(bool bflag)
    {
        m_LuaPlayAscBetSoundFunc.Invoke(m_LuaTableAudioHandler, bflag);
    }

    /// <summary>
    /// Same pattern as PlayAscBetSound, with its own Lua key.
    /// </summary>
    public static void PlayDescBetSound(bool bflag)
    {
        m_LuaPlayDescBetSoundFunc.Invoke(m_LuaTableAudioHandler, bflag);
    }

    /// <summary>
    /// Calls the lowercase Lua key handleSpinAudio.
    /// </summary>
    public static void HandleSpinAudio()
    {
        m_LuahandleSpinAudioFunc.Invoke(m_LuaTableAudioHandler);
    }

    /// <summary>
    /// Calls the lowercase Lua key playSpinBtnSound.
    /// </summary>
    public static void PlaySpinBtnSound()
    {
        m_LuaplaySpinBtnSoundFunc.Invoke(m_LuaTableAudioHandler);
    }

    /// <summary>
    /// Calls the lowercase Lua key playStopSpinBtnSound.
    /// </summary>
    public static void PlayStopSpinBtnSound()
    {
        m_LuaplayStopSpinBtnSoundFunc.Invoke(m_LuaTableAudioHandler);
    }

    /// <summary>
    /// nReelID is forwarded with no range check, so the valid range is whatever the Lua function
    /// accepts.
    /// </summary>
    public static void PlayReelStopSound(int nReelID)
    {
        m_LuaPlayReelStopSoundFunc.Invoke(m_LuaTableAudioHandler, nReelID);
    }

    /// <summary>
    /// nReelID is forwarded unchanged, as in PlayReelStopSound.
    /// </summary>
    public static void PlayScatterStopSound(int nReelID)
    {
        m_LuaPlayScatterStopSoundFunc.Invoke(m_LuaTableAudioHandler, nReelID);
    }

    /// <summary>
    /// Stop and play of the on-fire sound map to two separate Lua functions, so each must exist in
    /// the table.
    /// </summary>
    public static void StopSlotsOnFire()
    {
        m_LuaStopSlotsOnFireFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlaySlotsOnFire()
    {
        m_LuaPlaySlotsOnFireFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlayBtnSound()
    {
        m_LuaPlayBtnSoundFunc.Invoke(m_LuaTableAudioHandler);
    }

    //free game
    public static void LoadFreeGameMusic()
    {
        // Free-game music goes through its own Lua key, separate from the base-game music loader.
        m_LuaLoadFreeGameMusicFunc.Invoke(m_LuaTableAudioHandler);
    }

    /// <summary>
    /// Only ratio is forwarded after the table, and the Lua float is returned unchanged.
    /// </summary>
    public static float HandleAllReelStopAudioFreeGame(float ratio)
    {
        float fSpinTimeModifyAmount = m_LuaHandleAllReelStopAudioFreeGameFunc.Invoke(m_LuaTableAudioHandler, ratio);
        return fSpinTimeModifyAmount;
    }

    /// <summary>
    /// Returns whatever float the Lua PlayJackpotHit yields. No range is enforced here.
    /// </summary>
    public static float PlayJackpotHit()
    {
        float fJackpotCelebrateTime = m_LuaPlayJackpotHitFunc.Invoke(m_LuaTableAudioHandler);
        return fJackpotCelebrateTime;
    }

    //respin game

    public static void LoadAndPlayRespinGameMusic()
    {
        // The respin music load and play go through a single Lua call.
        m_LuaLoadAndPlayRespinGameMusicFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void Play5or6Kind()
    {
        m_LuaPlay5or6KindFunc.Invoke(m_LuaTableAudioHandler);
    }

    // big/mega win

    public static float PlayBigWinMusic()
    {
        float fWinRatioAnimeTime = m_LuaPlayBigWinMusicFunc.Invoke(m_LuaTableAudioHandler);

        return fWinRatioAnimeTime;
    }

    /// <summary>
    /// Returns the Lua float unchanged, from a Lua function separate from the big-win one.
    /// </summary>
    public static float PlayMegaWinMusic()
    {
        float fWinRatioAnimeTime = m_LuaPlayMegaWinMusicFunc.Invoke(m_LuaTableAudioHandler);
        return fWinRatioAnimeTime;
    }

    /// <summary>
    /// Forwards only the table; any stopping of the win music happens on the Lua side.
    /// </summary>
    public static void HandleSkipBigMegaWin()
    {
        m_LuaHandleSkipBigMegaWinFunc.Invoke(m_LuaTableAudioHandler);

    }
	// game wheel

    public static void HandleGameWheelStop()
    {
        m_LuaHandleGameWheelStopFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlayJackpotPopup()
    {
        m_LuaPlayJackpotPopupFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlayJackpotPopupBtn()
    {
        m_LuaPlayJackpotPopupBtnFunc.Invoke(m_LuaTableAudioHandler);
    }

    public static void PlayGameWheelRotateSound()
    {
        m_LuaPlayGameWheelRotateSoundFunc.Invoke(m_LuaTableAudioHandler);
    }
    /// <summary>
    /// Calls the lowercase Lua key playBtnCloseSound.
    /// </summary>
    public static void PlayBtnCloseSound()
    {
        m_LuaPlayBtnCloseSoundFunc.Invoke(m_LuaTableAudioHandler);
    }

    /// <summary>
    /// Bonus game music and wheel music use separate Lua functions.
    /// </summary>
    public static void LoadAndPlayBonusGameMusic()
    {
        m_LuaLoadAndPlayBonusGameMusicFunc.Invoke(m_LuaTableAudioHandler);
    }

}
}
