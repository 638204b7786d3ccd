/*
 * Plays the wild-symbol reveal animations for this slot level and writes the resulting three-row
 * wilds into the game state. On reel 0, a wild sprite is spawned at a given row, animated, and
 * slid to the middle row if needed. After 1.8 seconds it either becomes three sticky wild objects
 * or replaces the reel's three symbols. On reels 1 and up, any reel whose deck holds a
 * "normalWild" symbol gets the same three-symbol swap after 1.5 seconds. The public entry points
 * play a sound, disable the spin button, set the game's animation flag and spin delay, and start
 * the game's delayed win check. Because every swap runs in a LeanTween delayed call, deck and reel
 * changes land only after these methods return.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DalnoTo
{
    public class TroyLevelUI : MonoBehaviour
    {
        
        
    
        /// <summary>
        /// Source of symbol lookups, reels, Deck and RowCount; a few lines read the same kinds of
        /// data through SlotsGame.instance instead.
        /// </summary>
        public SlotsGame m_slotsGame;
    
        private static Action my;
        
        
        
        void Awake() {
   
        }
    
        // Use this for initialization
        void Start() {
   
        }
        
        void OnDestroy() {
    
        }
    
        // Update is called once per frame
        void Update() {
            
        }
        
        public void initLevelParam()
        {
           
        }
        
        /// <summary>
        /// Reveal sound after 0.5 seconds; row 1 with the sticky flag means reel 0 ends up covered
        /// by three sticky wild objects and its deck entries are left unchanged.
        /// </summary>
        public void StickyReel0NvshenWild()
        {
            LeanTween.delayedCall (0.5f, () => {
                OldLevelAudioManager.PlayRevealWild();
            });
            PlayNvshenWildAniChangeToBigWild(1, true);
        }
        
        /// <summary>
        /// nNvshenRow indexes reel 0's SymbolPos and Symbols; the method always returns true and
        /// does its state changes later in delayed calls.
        /// </summary>
        private bool PlayNvshenWildAniChangeToBigWild(int nNvshenRow, bool bStickyFlag = false)
        {
            // Each kind tag maps to one row of the three-row wild: _1 is the middle row, _2 the
            // top row (index 0) and _3 the bottom row (index 2), as both branches below show.
            int nNvshenWildID1 = m_slotsGame.GetSymbolIdByTypeAndKindTag (SymbolType.Wild, "nvshenWild_1");
            int nNvshenWildID2 = m_slotsGame.GetSymbolIdByTypeAndKindTag (SymbolType.Wild, "nvshenWild_2");
            int nNvshenWildID3 = m_slotsGame.GetSymbolIdByTypeAndKindTag (SymbolType.Wild, "nvshenWild_3");
            Symbol symbolNvshen1 = m_slotsGame.GetSymbol(nNvshenWildID1);
            GameObject goNvshen1 = SymbolObjectPool.Spawn (symbolNvshen1.prfab);
            goNvshen1.transform.SetParent (m_slotsGame.Reels [0].transform);
            goNvshen1.transform.localScale = Vector3.one;
            goNvshen1.transform.localPosition = m_slotsGame.Reels [0].SymbolPos[nNvshenRow];
            
            Vector2 ReelPos0 = m_slotsGame.Reels [0].transform.localPosition;
            
            Vector2 row1Pos = m_slotsGame.Reels [0].Symbols [nNvshenRow].transform.localPosition;
            Vector2 midRowPos = SlotsGame.instance.Reels [0].Symbols [1].transform.localPosition;
			// Target for the slide: reel 0's local position plus the middle-row symbol's local
			// position plus the game's local position.
			Vector2 effectPosCent = ReelPos0 + midRowPos + (Vector2)m_slotsGame.transform.localPosition;
			MultiClipEffectObj multiClipEffectObj = goNvshen1.GetComponent<MultiClipEffectObj>();
			multiClipEffectObj.playMultiClipEffect(enumMultiClipEffectType.EnumClipEffectAniClip);
            multiClipEffectObj.delayResetEffectType(0.5f);
			SpineEffect spineEffect = goNvshen1.GetComponent<SpineEffect>();
			if(spineEffect != null)
			{
				spineEffect.PlayActiveAnimation(enumSpinAnimationType.EnumSpinType_Normal, false, 1.6f);
                LeanTween.delayedCall (1.7f, () => {
				    spineEffect.StopActiveAnimation();
                });
			}
            // Hides the symbol already at that row so only the spawned animated wild is visible
            // there.
            SlotsGame.instance.Reels [0].Symbols [nNvshenRow].SetActive (false);
            // Rows other than the middle slide to the centre starting at 0.8 seconds over 0.25
            // seconds, finishing by 1.05 seconds, well before the 1.8-second swap.
            if (nNvshenRow != 1) {
                LeanTween.delayedCall (0.8f, () => {
                    LeanTween.move (goNvshen1, effectPosCent, 0.25f);
                });
            }
            LeanTween.delayedCall (1.8f, () => {
                if (bStickyFlag) {
                      // Listed in row order 0, 1, 2, so index i pairs each piece with the symbol
                      // at row i: top gets _2, middle _1, bottom _3.
                      int[] wildIDs = new int[3]{nNvshenWildID2, nNvshenWildID1, nNvshenWildID3};
                      for(int i = 0; i < 3; i ++) {
                           Symbol wildSymbol = m_slotsGame.GetSymbol (wildIDs [i]);
                           GameObject goWild = SymbolObjectPool.Spawn (wildSymbol.prfab);
                           goWild.transform.SetParent(m_slotsGame.m_goStickySymbolsDir.transform);
                           goWild.transform.localScale = Vector3.one;
                           // Copies world position, not local, because the piece is parented under
                           // the sticky-symbol container rather than the reel.
                           Vector3 pos1 = m_slotsGame.Reels [0].Symbols [i].transform.position;
                           goWild.transform.position = pos1;
                           StickySymbol stickySym = new StickySymbol (goWild, SymbolType.Wild, i);
                           SlotsGame.instance.Reels [0].m_listStickySymbol.Add (stickySym);
                      }
                      // The animated wild goes back to the pool once the three sticky pieces
                      // replace it.
                      SymbolObjectPool.Unspawn (goNvshen1);
                } else {
                     // Non-sticky path: releases the three current symbols and replaces rows 0 and
                     // 2, which are deck keys 0 and 2 on reel 0. The middle row is then set
                     // directly in Deck, m_curSymbolIds and Symbols, so the animated object itself
                     // stays on the reel as the middle symbol.
                     SymbolObjectPool.Unspawn (m_slotsGame.Reels[0].Symbols[0]);
                     SymbolObjectPool.Unspawn (m_slotsGame.Reels[0].Symbols[1]);
                     SymbolObjectPool.Unspawn (m_slotsGame.Reels[0].Symbols[2]);
                     LevelCommonFunctions.replaceSymbol (0, nNvshenWildID2, false);
                     LevelCommonFunctions.replaceSymbol (2, nNvshenWildID3, false);
                     m_slotsGame.Deck [1] = nNvshenWildID1;
                     m_slotsGame.Reels [0].m_curSymbolIds [1] = nNvshenWildID1;
                     m_slotsGame.Reels [0].Symbols [1] = goNvshen1;
                  }
            });
            return true;
        }
    
        /// <summary>
        /// Returns false without animating when no reel from index 1 onward has a "normalWild"
        /// symbol; reel 0 is skipped because the starting index i is 1.
        /// </summary>
        private bool PlayNormalWildAniChangeToBigWild() {
            // find change Wild symbol id;
            
            List<int> reelIndexs = new List<int>();
            int i = 1;
            for (int nReelIndex = i; nReelIndex < m_slotsGame.Reels.Count; nReelIndex++) {
                for (int nRowIndex = 0; nRowIndex < m_slotsGame.RowCount; nRowIndex++) {
                    // Deck is reel-major; with RowCount 3, reel 2 row 1 gives key 3*2+1 = 7.
                    int nTag = m_slotsGame.RowCount * nReelIndex + nRowIndex;
                    int nSymbolID = m_slotsGame.Deck [nTag];
                    string strSymbolKindTag = m_slotsGame.GetSymbol (nSymbolID).m_strKindTag;
                    if (strSymbolKindTag == "normalWild") {
                        reelIndexs.Add (nReelIndex);
                        // Stops at the first match, so each reel is listed at most once even with
                        // several normal wilds.
                        break;
                    }
                }
            }
            
            int nCount = reelIndexs.Count;
            
            if (nCount == 0) {
                return false;
            }
            int nNormalWildID1 = m_slotsGame.GetSymbolIdByTypeAndKindTag (SymbolType.Wild, "normalWild_1");
            int nNormalWildID2 = m_slotsGame.GetSymbolIdByTypeAndKindTag (SymbolType.Wild, "normalWild_2");
            int nNormalWildID3 = m_slotsGame.GetSymbolIdByTypeAndKindTag (SymbolType.Wild, "normalWild_3");
    
            // One _1 object per matching reel, placed at the middle row with the change clip; its
            // effect resets at 2.6 seconds, the same time the free-spin caller waits.
            for (int nReelNum=0; nReelNum<nCount; ++nReelNum) {
                int nReelIndex = reelIndexs [nReelNum];
                // find position
                Vector2 ReelPos = m_slotsGame.Reels [nReelIndex].transform.localPosition;
                Symbol symbolWild1 = m_slotsGame.GetSymbol(nNormalWildID1);
                GameObject goWild1 = SymbolObjectPool.Spawn (symbolWild1.prfab);
                goWild1.transform.SetParent (m_slotsGame.Reels [nReelIndex].transform);
                goWild1.transform.localScale = Vector3.one;
                goWild1.transform.localPosition = m_slotsGame.Reels [nReelIndex].SymbolPos[1];
                MultiClipEffectObj multiClipEffectObj = goWild1.GetComponent<MultiClipEffectObj>();
                multiClipEffectObj.playMultiClipEffect(enumMultiClipEffectType.EnumChangeEffectClip);
                multiClipEffectObj.delayResetEffectType(2.6f);
                
                // nReelIndex is declared inside the loop, so each delayed closure keeps its own
                // reel. With RowCount 3 and reel 2, key0 = 6, keyRow = 7 and key2 = 8; rows 0 and
                // 2 are replaced and the middle row is set directly to the spawned object.
                LeanTween.delayedCall (1.5f, () => {
                    SymbolObjectPool.Unspawn (m_slotsGame.Reels [nReelIndex].Symbols [0]);
                    SymbolObjectPool.Unspawn (m_slotsGame.Reels [nReelIndex].Symbols [1]);
                    SymbolObjectPool.Unspawn (m_slotsGame.Reels [nReelIndex].Symbols [2]);
                    int key0 = m_slotsGame.RowCount * nReelIndex;
                    int keyRow = key0 + 1;
                    int key2 = key0 + 2;
                    LevelCommonFunctions.replaceSymbol (key0, nNormalWildID2, false);
                    LevelCommonFunctions.replaceSymbol (key2, nNormalWildID3, false);
                    m_slotsGame.Deck [keyRow] = nNormalWildID1;
                    m_slotsGame.Reels [nReelIndex].m_curSymbolIds [1] = nNormalWildID1;
                    m_slotsGame.Reels [nReelIndex].Symbols [1] = goWild1;
                });
            }
            return true;
        }
    
        /// <summary>
        /// Free spins check only reels 1 and up; with no normal wild the spin button and animation
        /// flag are left alone, and the win check starts with zero delay.
        /// </summary>
        public void PlayFreeSpinWildFeatureAniAndCheckWin() {
    
            OldLevelAudioManager.PlayRevealSymbol();
            float fTotalPlayTime = 2.6f;
            bool bPlayAni = PlayNormalWildAniChangeToBigWild ();
            if (!bPlayAni) {
                fTotalPlayTime = 0.0f;
            } else {
                SceneSlotGame.instance.btnSpin.interactable = false;
                m_slotsGame.m_bAnimationTime = true;
                m_slotsGame.setDelaySpinTime(fTotalPlayTime);
            }
            StartCoroutine (m_slotsGame.delayCallCheckWinEndFun (fTotalPlayTime));
        }
    
        /// <summary>
        /// The normal-wild pass starts 0.5 seconds after the reel-0 animation, so its swap lands at
        /// 2.0 seconds versus 1.8 seconds for reel 0. Its return value is ignored, so the
        /// 3.0-second lock always applies, even when no reel has a normal wild.
        /// </summary>
        public void PlayNormalSpinWildFeatureAniAndCheckWin(int nNvshenRow) {
            
            OldLevelAudioManager.PlayRevealSymbol();
            float fTotalPlayTime = 3.0f;
            PlayNvshenWildAniChangeToBigWild (nNvshenRow);
            LeanTween.delayedCall (0.5f, () => {
                PlayNormalWildAniChangeToBigWild ();
            });
            SceneSlotGame.instance.btnSpin.interactable = false;
            m_slotsGame.m_bAnimationTime = true;
            m_slotsGame.setDelaySpinTime(fTotalPlayTime);
            StartCoroutine (m_slotsGame.delayCallCheckWinEndFun (fTotalPlayTime));
        }
        
        IEnumerator delayChangeSymbolFun(int nkey, float fDelay, int nSymbolID) {
           
            if (fDelay > 0.01f) {
                yield return YieldCache.Wait(fDelay);
            }
            LevelCommonFunctions.replaceSymbol (nkey, nSymbolID, true);
        }
    }
}
