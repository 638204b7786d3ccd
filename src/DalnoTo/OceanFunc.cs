/*
 * Static helpers for the Ocean level. The deck is a flat list of symbol ids laid out reel by reel,
 * with position RowCount × reel + row. checkOceanDeck_Reel2NoWildScatter rewrites reel 2 so that a
 * wild there sits only in the bottom row, with no scatter beside it, and OceanLevelReel2WildAni
 * plays a wild animation on reel 2. getBonusGameResultInfo pays a jackpot and zeroes its pool, and
 * ModifyTestDeck forces bonus symbols in non-release builds. All of them work on state reached
 * through SlotsGame.instance and SceneSlotGame.instance.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DalnoTo
{
    public class OceanFunc
    {
        public static void checkOceanDeck_Reel2NoWildScatter(ref List<int> deck)
        {
            bool hasWild = false;
            int wildPos = -1;

            int reelId = 2;
            // Scans reel 2 from the top; with RowCount 3, reel 2 covers positions 6, 7 and 8.
            for (int i = 0; i < SlotsGame.instance.RowCount; i++)
            {
                int pos = SlotsGame.instance.RowCount * reelId + i;
                int symbolId = deck[pos];
                SymbolType type = SlotsGame.instance.GetSymbol(symbolId).type;
                if (type == SymbolType.Wild)
                {
                    wildPos = i;
                    hasWild = true;
                    break;
                }
            }

            // Without a wild the deck is left unchanged, scatters included.
            if (!hasWild)
            {
                return;
            }

            // The bottom row of reel 2 becomes a wild; with RowCount 3 this is position 8.
            int extraSymPos = SlotsGame.instance.RowCount * reelId + SlotsGame.instance.RowCount - 1;
            deck[extraSymPos] = SlotsGame.instance.GetSymbolIdxByType(SymbolType.Wild);

            // Every other wild on reel 2 is redrawn from reel 2's weighted table until a Normal
            // symbol comes up, so the loop ends only if that table can yield a Normal symbol.
            for (int i = 0; i < SlotsGame.instance.RowCount - 1; i++)
            {
                int pos = SlotsGame.instance.RowCount * reelId + i;
                int symbolId = deck[pos];
                SymbolType type = SlotsGame.instance.GetSymbol(symbolId).type;
                if (type != SymbolType.Wild)
                {
                    continue;
                }

                while (type != SymbolType.Normal)
                {
                    int randomIndex = Random.Range(0, SlotsGame.instance.choice[reelId].ValueTotal);
                    symbolId = SlotsGame.instance.choice[reelId].Choice(randomIndex);
                    type = SlotsGame.instance.GetSymbol(symbolId).type;
                }

                deck[pos] = symbolId;
            }

            // Scatters on reel 2 are redrawn the same way; the bottom row holds a wild by now, so
            // only upper rows can change.
            for (int i = 0; i < SlotsGame.instance.RowCount; i++)
            {
                int randomIndex = -1;
                int pos = SlotsGame.instance.RowCount * reelId + i;
                int symbolId = deck[pos];
                SymbolType type = SlotsGame.instance.GetSymbol(symbolId).type;
                if (type != SymbolType.Scatter)
                {
                    continue;
                }

                while (type != SymbolType.Normal)
                {
                    randomIndex = Random.Range(0, SlotsGame.instance.choice[reelId].ValueTotal);
                    symbolId = SlotsGame.instance.choice[reelId].Choice(randomIndex);
                    type = SlotsGame.instance.GetSymbol(symbolId).type;
                }

                deck[pos] = symbolId;
            }
        }

        /// <summary>
        /// Fills reel 2's extra slots below the visible rows with wilds and slides the whole column
        /// down two symbol heights. It then renumbers the slots so that 2 to 5 become 0 to 3, and
        /// spawns new wilds in 4 and 5.
        /// </summary>
        public static void OceanLevelReel2WildAni()
        {
            int nReelID = 2;
            int nReelRow = SlotsGame.instance.Reels[nReelID].m_nReelRow;
            int nAddSymbolNum = SlotsGame.instance.Reels[nReelID].m_nAddSymbolNums;

			int nWildSymbolIndex = SlotsGame.instance.GetSymbolIdxByType(SymbolType.Wild);

            //Add Symbols Begin
            for (int i = 0; i < nAddSymbolNum; i++)
            {
                // Extra slots follow the visible rows, from index nReelRow on; any pooled symbol
                // already there is returned before the wild takes its place.
                int nSymbolInUseID = nReelRow + i;

                //Destroy Symbols In Use
                if (SlotsGame.instance.Reels[nReelID].Symbols[nSymbolInUseID] != null)
                {
                    SymbolObjectPool.Unspawn(SlotsGame.instance.Reels[nReelID].Symbols[nSymbolInUseID]);
                }

                //SpawnSymbol
				Symbol sym = SlotsGame.instance.GetSymbol(nWildSymbolIndex);
                GameObject symbol = SymbolObjectPool.Spawn(sym.prfab);

                //Set Position
                symbol.transform.SetParent(SlotsGame.instance.Reels[nReelID].transform);
                symbol.transform.localScale = Vector3.one;
                symbol.transform.localPosition = SlotsGame.instance.Reels[nReelID].SymbolPos[nSymbolInUseID];

                //Add Symbols To Reel 2
                SlotsGame.instance.Reels[nReelID].Symbols[nSymbolInUseID] = symbol;
            }
            //Add Symbols End

            //Move Animation Begin
            float fMoveDuration = 0.4f;
            for (int i = 0; i < nReelRow + nAddSymbolNum; i++)
            {
                Vector3 symbolPos = SlotsGame.instance.Reels[nReelID].Symbols[i].transform.localPosition;
                // Moving down two heights lines each symbol up with the slot two indexes lower,
                // which the renumbering in the delayed call relies on.
                symbolPos.y -= 2 * SlotsGame.instance.m_fSymbolHeight;
                LTDescr ltcomm1 = LeanTween.moveLocalY(SlotsGame.instance.Reels[nReelID].Symbols[i], symbolPos.y, fMoveDuration * 0.9f);
            }

    
            // The 0.38 s delay lets the 0.36 s tweens finish before the slots are reordered.
            LeanTween.delayedCall(fMoveDuration * 0.95f, () =>
                {
                    //Destroy Symbols Which Move Out And Refresh The Symbols Order
                    for (int i = 0; i < 4; i++)
                    {
                        // Slots 0 and 1, moved out of view, go back to the pool; slots 2 and 3
                        // only shift down without being returned.
                        if (SlotsGame.instance.Reels[nReelID].Symbols[i] != null && i < 2)
                        {
                            SymbolObjectPool.Unspawn(SlotsGame.instance.Reels[nReelID].Symbols[i]);
                        }

                        SlotsGame.instance.Reels[nReelID].Symbols[i] = SlotsGame.instance.Reels[nReelID].Symbols[i + 2];
                    }
                    //Add Two Wild Symbol And Str Ani
                    for (int i = 4; i < 6; i++)
                    {
						Symbol symbolInfo = SlotsGame.instance.GetSymbolByType(SymbolType.Wild);
                        GameObject symbol = SymbolObjectPool.Spawn(symbolInfo.prfab);
                        symbol.transform.SetParent(SlotsGame.instance.Reels[nReelID].transform);
                        symbol.transform.localScale = Vector3.one;
                        symbol.transform.localPosition = SlotsGame.instance.Reels[nReelID].SymbolPos[i];
                        SlotsGame.instance.Reels[nReelID].Symbols[i] = symbol;
                    }
                });
        }

        /// <summary>
        /// Each jackpot is total bet × its multiplier plus the pool accumulated on the Ocean UI.
        /// For example, bet 100 with 250 accumulated on Mini pays 100 × MINI_MULTI + 250. Only the
        /// branch matching bonusResult runs; with no match nothing is paid and the jackpot type
        /// stays as it was. With bSimulationFlag the stored values and displays are left alone and
        /// hit statistics are recorded.
        /// </summary>
        public static void getBonusGameResultInfo(ref GameResult result, OceanBonusType bonusResult, bool bSimulationFlag)
        {
            double fOceanMiniTotal = SceneSlotGame.instance.m_nTotalBet * OceanLevelUI.MINI_MULTI;
            double fOceanMinorTotal = SceneSlotGame.instance.m_nTotalBet * OceanLevelUI.MINOR_MULTI;
            double fOceanMajorTotal = SceneSlotGame.instance.m_nTotalBet * OceanLevelUI.MAJOR_MULTI;
            double fOceanGrandTotal = SceneSlotGame.instance.m_nTotalBet * OceanLevelUI.GRAND_MULTI;
      
            double fOceanMiniValue = fOceanMiniTotal + SceneSlotGame.instance.m_uiOceanLevel.m_fOceanMiniValue;
            double fOceanMinorValue = fOceanMinorTotal + SceneSlotGame.instance.m_uiOceanLevel.m_fOceanMinorValue;
            double fOceanMajorValue = fOceanMajorTotal + SceneSlotGame.instance.m_uiOceanLevel.m_fOceanMajorValue;
            double fOceanGrandValue = fOceanGrandTotal + SceneSlotGame.instance.m_uiOceanLevel.m_fOceanGrandValue;

            double fCurrentValue = 0;
            if (bonusResult == OceanBonusType.enumOceanBonusType_Grand)
            {
                fCurrentValue = fOceanGrandValue;
                // In simulation a Grand pays a fixed 1 instead of its pool.
                if (bSimulationFlag)
                {
                    fCurrentValue = 1;
                }

                // Reset
                SceneSlotGame.instance.m_uiOceanLevel.m_fOceanGrandValue = 0;
                // A Grand is recorded as the MEGA jackpot type; the pool is zeroed here even in
                // simulation.
                result.m_enumJackpotType = enumJackpotTYPE.enumJackpotType_MEGA;

                if (!bSimulationFlag)
                {
                    // Reset
                    OldLevelCommonFunc.SetGrandValue(0);
                    // The stored value is zeroed and the display shows only the base total, bet ×
                    // multiplier, without a pool.
                    string strValue = fOceanGrandTotal.ToString("N0");
                    SceneSlotGame.instance.m_uiOceanLevel.m_textOceanGrandValue.text = strValue;
                    SceneSlotGame.instance.m_uiOceanLevel.m_SlotsNumberOceanGrandValue.End(fOceanGrandTotal);
                }
            }

            if (bonusResult == OceanBonusType.enumOceanBonusType_Major)
            {
                fCurrentValue = fOceanMajorValue;
                SceneSlotGame.instance.m_uiOceanLevel.m_fOceanMajorValue = 0;
                result.m_enumJackpotType = enumJackpotTYPE.enumJackpotType_MAJOR;

                if (!bSimulationFlag)
                {
                    // Reset
                    OldLevelCommonFunc.SetMajorValue(0);
                    string strValue = fOceanMajorTotal.ToString("N0");
                    SceneSlotGame.instance.m_uiOceanLevel.m_textOceanMajorValue.text = strValue;
                    SceneSlotGame.instance.m_uiOceanLevel.m_SlotsNumberOceanMajorValue.End(fOceanMajorTotal);

                }
            }

            if (bonusResult == OceanBonusType.enumOceanBonusType_Minor)
            {
                fCurrentValue = fOceanMinorValue;
                SceneSlotGame.instance.m_uiOceanLevel.m_fOceanMinorValue = 0;
                result.m_enumJackpotType = enumJackpotTYPE.enumJackpotType_MINOR;

                if (!bSimulationFlag)
                {
                    // Reset
                    OldLevelCommonFunc.SetMinorValue(0);
                    string strValue = fOceanMinorTotal.ToString("N0");
                    SceneSlotGame.instance.m_uiOceanLevel.m_textOceanMinorValue.text = strValue;
                    SceneSlotGame.instance.m_uiOceanLevel.m_SlotsNumberOceanMinorValue.End(fOceanMinorTotal);
                }
            }

            if (bonusResult == OceanBonusType.enumOceanBonusType_Mini)
            {
                fCurrentValue = fOceanMiniValue;
                SceneSlotGame.instance.m_uiOceanLevel.m_fOceanMiniValue = 0;
                result.m_enumJackpotType = enumJackpotTYPE.enumJackpotType_MINI;

                if (!bSimulationFlag)
                {
                    // Reset
                    OldLevelCommonFunc.SetMiniValue(0);
                    string strValue = fOceanMiniTotal.ToString("N0");
                    SceneSlotGame.instance.m_uiOceanLevel.m_textOceanMiniValue.text = strValue;
                    SceneSlotGame.instance.m_uiOceanLevel.m_SlotsNumberOceanMiniValue.End(fOceanMiniTotal);
                    
                }
            }

            result.m_fJackPotBonusWin += fCurrentValue;
            result.GameWin += (float)fCurrentValue;

            // Handle Result
            int nJackPotType = (int)(result.m_enumJackpotType);
            // Statistics are indexed by the jackpot type's int value, and only when the list has
            // entries and the type is not negative.
            if (bSimulationFlag && nJackPotType >= 0 && result.m_TestJackPotBonusItems.Count != 0)
            {
                result.m_TestJackPotBonusItems[nJackPotType].Hit++;
                result.m_TestJackPotBonusItems[nJackPotType].WinGold += (float)fCurrentValue;
            }
        }

        public static void ModifyTestDeck(ref List<int> deck)
        {
            // Does nothing in release builds or below a total bet of 10.
            if (OldLevelCommonFunc.RELEASE_VERSION)
            {
                return;
            }
            if (SceneSlotGame.instance.m_nTotalBet < 10)
            {
                return;
            }
            // r runs from 0 to 99, so r < 80 gives an 80% chance.
            int r = UnityEngine.Random.Range(0, 100);

            SlotsGame game = SlotsGame.instance;
            bool isFreeSpinning = game.gameResult.InFreeSpin();

            int bonusId = game.GetSymbolIdxByType(SymbolType.Bonus);

            // Outside free spins, positions 12 to 14 of the deck become the bonus symbol.
            if (!isFreeSpinning && r < 80)
            {
                deck[12] = bonusId;
                deck[13] = bonusId;
                deck[14] = bonusId;
            }
        }
    }
}
