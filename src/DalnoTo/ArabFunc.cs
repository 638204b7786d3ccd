/*
 * Static helpers for a level's gem-collect feature. CheckArabGemsCoins visits every cell and adds
 * coin values to result.m_fNonLineBonusWin, and outside free spins it also adds gems to
 * result.m_nArabLevelGemNum. In live play it reads the gem info attached to pooled symbol objects,
 * launches fly effects and refreshes the progress UI. In simulation it generates gem data for each
 * wild in the deck and, when the progress fills, draws a jackpot. The other helpers reset or
 * initialise the gem info on a pooled symbol, replace scatters in a deck, and overwrite the deck
 * with a fixed layout in non-release builds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DalnoTo
{
   public  class ArabFunc
    {

        static Action lb;

        /// <summary>
        /// Returns true only in live play when the gem progress fills; the bonus UI is then already
        /// shown and spin is disabled. Otherwise it returns false.
        /// </summary>
        public static bool CheckArabGemsCoins(ref List<int> iDeck, ref GameResult result,bool bSimulationFlag)
        {
            int nTotalCoinValue = 0;
            int nTotalGemNum = 0;
            bool bInFreeSpin = result.InFreeSpin();
            float fTargetFlyParticlPosY = 390;
            Vector2 vecTargetFlyParticlePos = SceneSlotGame.instance.m_uiArabLevel.m_goGemProgressLogo.transform.localPosition;

            bool bPlayMidAudioFlag = false;
            for (int reel_index = 0; reel_index < SlotsGame.instance.Reels.Count; reel_index++)
            {
                for (int row_index = 0; row_index < SlotsGame.instance.RowCount; row_index++)
                {
                    if (bSimulationFlag == false)
                    {
                        GameObject goSymbol = SlotsGame.instance.Reels[reel_index].Symbols[row_index];
                        ArabGemWildSymbolInfo gemInfo = null;
                        // Gem info is looked up by symbol GameObject, so cells whose view has no
                        // entry add nothing.
                        bool  bGemSymbolKeyExist= SymbolObjectPool.m_mapArabSymbolGemInfo.ContainsKey(goSymbol);
                        if (bGemSymbolKeyExist)
                        {
                            gemInfo = SymbolObjectPool.m_mapArabSymbolGemInfo[goSymbol];                            
                        }

                        if (gemInfo == null)
                        {
                            continue;
                        }
                        nTotalCoinValue += gemInfo.m_gemData.m_nCoinValue;
                        // Coins count in every spin, but gems, fly effects and fading apply only
                        // outside free spins.
                        if(bInFreeSpin == false)
                        {
                            nTotalGemNum += gemInfo.m_gemData.m_nGemNum;
                            //增加水晶飞行效果
                            Vector2 vec2Reel = SlotsGame.instance.Reels[reel_index].transform.localPosition;
                            Vector2 vec2Symbol =       SlotsGame.instance.Reels[reel_index].Symbols[row_index].transform.localPosition;
                            Vector2 vecParticlPos = vec2Reel + vec2Symbol + (Vector2)SlotsGame.instance.transform.localPosition;
                            int nGemNumAdd=1;
                            enumEffectType nType = enumEffectType.EnumEffectType_ArabGem1Collect;
                            // Sets the number of fly particles: 1 by default, 3 for gem2 and 5 for
                            // gem3. If both flags are set, gem3 wins because it is checked last.
                            if (gemInfo.m_gemData.m_bGem2Flag)
                            {
                                nGemNumAdd = 3;
                                nType = enumEffectType.EnumEffectType_ArabGem2Collect;
                            }
                            if (gemInfo.m_gemData.m_bGem3Flag)
                            {
                                nGemNumAdd = 5;
                                nType = enumEffectType.EnumEffectType_ArabGem3Collect;
                            }

                            float f_audio_delay = 0.7f;
                            float fParticleDelay = 0.3f;
                            // Resets the type, so every particle uses the Gem1 collect effect
                            // whichever gem was hit.
                            nType = enumEffectType.EnumEffectType_ArabGem1Collect;
                            for (int i = 0; i < nGemNumAdd; i++)
                            {
                                // The fly sound, collected sound and fly timer start once per
                                // call, on the first particle of the first gem found.
                                if (i == 0 && bPlayMidAudioFlag == false)
                                {
                                    bPlayMidAudioFlag = true;
                                    OldLevelAudioManager.PlayBonusCollectionFly();
                                    SlotsGame.instance.delayPlaySoundGemCollected(f_audio_delay); 
                                   
                                    //增加时间
                                    SlotsGame.instance.m_bArabGemFlyTime = true;
                                    // After 0.7 s the fly flag clears, and the reel-stop audio is
                                    // chosen from the splash counts. Nothing plays here if any of
                                    // the counts checked first is 1.
                                    LeanTween.delayedCall(f_audio_delay, () =>
                                        {
                                            SlotsGame.instance.m_bArabGemFlyTime = false;
                                            bool bOtherFreeFlag = (SlotsGame.instance.SplashCount[1] == 1 || SlotsGame.instance.SplashCount[2] == 1 || SlotsGame.instance.SplashCount[3] == 1);
                                            bool bHitJackpotBonus = (SlotsGame.instance.SplashCount[7] == 1 || SlotsGame.instance.SplashCount[9] == 1
                                                || SlotsGame.instance.SplashCount[10] == 1 || SlotsGame.instance.SplashCount[8] == 1);
                                            if (bOtherFreeFlag == false && bHitJackpotBonus == false)
                                            {
                                                SceneSlotGame.instance.AllReelStopAudioHandle(true);
                                            }
                                            if (bOtherFreeFlag == false && bHitJackpotBonus == true)
                                            {
                                                SceneSlotGame.instance.AllReelStopAudioHandle(false);
                                            }
                                        });
                                }
                                // Staggers particles 0.05 s apart. For example, five particles
                                // start at 0, 0.05, 0.10, 0.15 and 0.20 s.
                                float delayTime = i * 0.05f;
                                SlotsGame.instance.delayPlayEffect(delayTime, vecParticlPos, vecTargetFlyParticlePos, nType, f_audio_delay, fParticleDelay);
                            }

                            gemInfo.setSemitransparentGem();
                        }
                    }
                    else
                    {
                        // The simulation branch works from the deck alone: each wild gets fresh
                        // gem data generated for its reel.
                        int nKey = SlotsGame.instance.RowCount * reel_index + row_index;
                        int nSymbolId = iDeck[nKey];
                        if (SlotsGame.instance.GetSymbol(nSymbolId).type == SymbolType.Wild)
                        {
                            ArabGemData  arabGemData = new ArabGemData();
                            arabGemData.getArabGemInfo(reel_index);
                            nTotalCoinValue += arabGemData.m_nCoinValue;
                            if (bInFreeSpin == false)
                            {
                                nTotalGemNum += arabGemData.m_nGemNum;
                            }
                        }
                    }
                }
            }

            if (bSimulationFlag)
            {
                // Simulation coin values are divided by 100 (for example, 250 becomes 2.5), while
                // live values are added as they are.
                result.m_fNonLineBonusWin += nTotalCoinValue / 100f;
            }
            else
            {
                result.m_fNonLineBonusWin += nTotalCoinValue ;
            }
            
            result.m_nArabLevelGemNum += nTotalGemNum;

            if (nTotalCoinValue > 0 && bSimulationFlag)
            {
                result.m_TestNonLineWinItem.Hit++;
                result.m_TestNonLineWinItem.WinGold += nTotalCoinValue / 100f;
            }

            // On reaching the threshold the count resets to 0, so any gems beyond the threshold
            // are not kept.
            if (result.m_nArabLevelGemNum >= ArabLevelUI.ARABPROGRESS_TOTALGEMS)
            {
                result.m_nArabLevelGemNum = 0;
                if (bSimulationFlag)
                {
                    float fJackpotWin = 0;
                    ArabBonusType arabbonus = ArabBonusGame.getArabBonusValueType(out fJackpotWin);
                    result.m_fJackPotBonusWin += fJackpotWin;
                    result.GameWin += fJackpotWin;
                    int nArabBonus = (int)arabbonus;
                    result.m_enumJackpotType = (enumJackpotTYPE)nArabBonus;
                    // Jackpot statistics are recorded only for a non-negative bonus index when the
                    // stats list has entries.
                    if (nArabBonus >= 0 && result.m_TestJackPotBonusItems.Count != 0)
                    {
                        result.m_TestJackPotBonusItems[nArabBonus].Hit++;
                        result.m_TestJackPotBonusItems[nArabBonus].WinGold += fJackpotWin;
                    }
                }
                else
                { 
                    // Live fill: the stored count and bar are reset to 0, the full effect is shown
                    // and input is blocked. The early return skips the normal refresh below.
                    OldLevelCommonFunc.SetCollectNum(0);
                    SceneSlotGame.instance.m_uiArabLevel.refreshArabGemProgress(result.m_nArabLevelGemNum);
                    SceneSlotGame.instance.m_uiArabLevel.m_goGemProgressFullEffect.SetActive(true);
                    SceneSlotGame.instance.btnSpin.interactable = false;
                    SceneSlotGame.m_bUIState = true;
                    OldLevelAudioManager.PlayBonusCollectionFilled();
                    return true;
                }
            }

            if (bSimulationFlag == false)
            {
                OldLevelCommonFunc.SetCollectNum(result.m_nArabLevelGemNum);
                SceneSlotGame.instance.m_uiArabLevel.refreshArabGemProgress(result.m_nArabLevelGemNum);
            }
            return false;
        }

        /// <summary>
        /// Does nothing when the symbol has no gem info entry.
        /// </summary>
        public static  void resetArabGemSymbolInfo(GameObject goSymbol)
        {
            ArabGemWildSymbolInfo gemInfo = null;
            bool bGemSymbolKeyExist = SymbolObjectPool.m_mapArabSymbolGemInfo.ContainsKey(goSymbol);
            if (bGemSymbolKeyExist)
            {
                gemInfo = SymbolObjectPool.m_mapArabSymbolGemInfo[goSymbol];
            }
            if (gemInfo != null)
                gemInfo.resetGemInfo();
        }
        /// <summary>
        /// Generates gem data for the given reel and displays it on the symbol, if the symbol has
        /// gem info.
        /// </summary>
        public static void initArabGemSymbolParam(GameObject goSymbol,int nReelID)
        {
            ArabGemWildSymbolInfo gemInfo = null;
            bool bGemSymbolKeyExist = SymbolObjectPool.m_mapArabSymbolGemInfo.ContainsKey(goSymbol);
            if (bGemSymbolKeyExist)
            {
                gemInfo = SymbolObjectPool.m_mapArabSymbolGemInfo[goSymbol];
            }
            if (gemInfo != null)
            {
                gemInfo.getArabGemInfo(nReelID);
                gemInfo.ShowGemInfo();

            }
        }

        /// <summary>
        /// Leaves the deck unchanged in release builds or when the total bet is below 10.
        /// Otherwise, outside free spins, it writes a fixed layout into deck indices 0 to 19, so
        /// the deck needs at least 20 entries.
        /// </summary>
        public static  void ModifyTestDeck(ref List<int> deck)
        {
            if (OldLevelCommonFunc.RELEASE_VERSION)
            {
                return ;
            }
            if (SceneSlotGame.instance.m_nTotalBet < 10)
            {
                return;
            }
            int nRandom = UnityEngine.Random.Range(0,100);
            SlotsGame slotsGame =  SlotsGame.instance;
            bool bFreeSpinFlag = slotsGame.gameResult.InFreeSpin();
            if (bFreeSpinFlag == false && nRandom < 800)
            {
                deck[0] = 0;
                deck[1] = 0;
                deck[2] = 0;
                deck[3] = 5;
                deck[4] = 0;

                deck[5] = 0;
                deck[6] = 0;
                deck[7] = 0;
                deck[8] = 0;
                deck[9] = 0;

                deck[10] = 0;
                deck[11] = 0;
                deck[12] = 0;
                deck[13] = 9;
                deck[14] = 0;

                deck[15] = 0;
                deck[16] = 0;
                deck[17] = 0;
                deck[18] = 0;
                deck[19] = 6;

            }
        }

        /// <summary>
        /// Returns 0, 1 or 2, because the int upper bound is excluded.
        /// </summary>
        public static int getReplaceIDFreeSpinNoScatter()
        {
            int nIndex =  UnityEngine.Random.Range(0, 3);
            return nIndex;
 
        }
        /// <summary>
        /// Replaces every scatter cell with an independent random id from 0 to 2 and leaves all
        /// other cells unchanged.
        /// </summary>
        public static void CheckFreeSpinNoScatter(ref List<int> deck)
        {

            SlotsGame slotsGame = SlotsGame.instance;
            for (int reel_index = 0; reel_index < slotsGame.Reels.Count; reel_index++)
            {
                for (int row_index = 0; row_index < slotsGame.RowCount; row_index++)
                {
                    int nKey = slotsGame.RowCount * reel_index + row_index;
                    SymbolType symboltype = (SymbolType)slotsGame.GetSymbol(deck[nKey]).type;
                    if (symboltype != SymbolType.Scatter)
                    {
                        continue;
                    }
                    int nNewSymbolID = getReplaceIDFreeSpinNoScatter();
                    deck[nKey] = nNewSymbolID;

                }
            }
        }

    }


    /// <summary>
    /// Defaults describe a single gem1 worth one gem with no coin value.
    /// </summary>
    public class StackedArabGemInfo
    {
        public int nCoinValue;
        public int nGemNum = 1;
        public bool bGem1Flag = true;
        public bool bGem2Flag = false;
        public bool bGem3Flag = false;
    }
}
