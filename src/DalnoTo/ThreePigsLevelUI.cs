/*
 * Drives the ThreePigs level's visuals: the jackpot counter, the collection progress text, the
 * pig-collect and line effects, and the swap of pigs to Wilds in free spins. ThreePigsFunc calls
 * into it, and it reads and writes the static ThreePigsData held there. initLevelParam must run
 * first, since it loads the saved data and creates m_SlotsNumberJackPotValue, which the other
 * methods use. Timing relies on LeanTween delayed calls and coroutines. The spin button and
 * m_bAnimationTime are locked while an animation plays and released later by timers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using TMPro;

namespace DalnoTo {
    public class ThreePigsLevelUI : MonoBehaviour {
        public SlotsGame m_slotsGame;
        public GameObject m_goCollectInfo;
        public GameObject m_goCollectPSEffect;
        public GameObject m_goPreLineEffect;
        public Image m_imagePreLineEffect;
        public TextMeshPro m_TMProCollectNumInfo;
        public TextMeshPro m_TMProJackpotValue;
        public SlotsNumber m_SlotsNumberJackPotValue;
        public Canvas  m_preLineEffectCanvas;

        /// <summary>
        /// The jackpot grows by total bet times this per base spin. A bet of 100 adds 8.
        /// </summary>
        public static float SPIN_COEF = 0.08f;

        Vector2 m_posCollectInfo = Vector2.zero;


        private void Awake() {
        }
        private void Start() {

        }
        /// <summary>
        /// Saves the state on teardown and clears the collect flag, in case the object is destroyed
        /// before the 1.2 s callback that normally clears it.
        /// </summary>
        private void OnDestroy() {
            //save
            ThreePigsFunc.SaveThreePigsData();

            ThreePigsFunc.m_bCollectPigTime = false;
        }

        void Update() {

        }

        public void updateSlotsNumber() {

            m_SlotsNumberJackPotValue.Update();
        }

        public void initLevelParam() {
            // The saved data must be loaded before the collection text and the jackpot counter
            // read it.
            ThreePigsFunc.ReadThreePigsData();

            m_preLineEffectCanvas.renderMode = RenderMode.ScreenSpaceCamera;
            m_preLineEffectCanvas.worldCamera = Camera.main;

            m_posCollectInfo = (Vector2)m_goCollectInfo.transform.localPosition;
            setCollectNumInfo();

            double nJackPotValue = ThreePigsFunc.m_ThreePigsData.fJackpotValue;
            m_TMProJackpotValue.text = nJackPotValue.ToString("N0");

            // The counter is created after the text is set, is bound to that same text, and is
            // then ended at the loaded value.
            m_SlotsNumberJackPotValue = new SlotsNumber("N0",0, 1000000000, 0,0.01f);
            m_SlotsNumberJackPotValue.AddUIText(m_TMProJackpotValue);
            m_SlotsNumberJackPotValue.End(nJackPotValue);
        }

        public void ShowCollectInfo() {
            m_goCollectInfo.SetActive(true);

            double nJackPotValue = ThreePigsFunc.m_ThreePigsData.fJackpotValue;
            m_TMProJackpotValue.text = nJackPotValue.ToString("N0");
            m_SlotsNumberJackPotValue.End(nJackPotValue);
        }

        /// <summary>
        /// Timeline: at 0 s it locks the animation and plays the sound; at 0.2 s it disables Spin;
        /// at 0.4 s it shows the central effect for 2.7 s; at 1.2 s it clears the collect flag and
        /// checks the splash state; at 1.2 s, or 2 s when full, it unlocks; at 2 s it refreshes the
        /// progress text.
        /// </summary>
        public void PlayCollectPigEffect() {
            m_slotsGame.m_bAnimationTime = true;
            OldLevelAudioManager.PlayBonusCollected();


            ThreePigsFunc.m_bCollectPigTime = true; //停止左侧图标动画
            // Set by the scatter check at 1.2 s, so the re-enable that runs after it leaves spin off.
            bool bSplashWaiting = false;
            LeanTween.delayedCall(1.2f, () => {
                ThreePigsFunc.m_bCollectPigTime = false;
                // Any of SplashCount 0–3 equal to 1 sets isOneScatter, and entry 8 or 9 sets
                // isTwoScatter. With neither, the reel-stop audio handler gets true; with only the
                // second, it gets false.
                bool isOneScatter = (SlotsGame.instance.SplashCount[1] == 1)
                    || (SlotsGame.instance.SplashCount[2] == 1)
                    || (SlotsGame.instance.SplashCount[3] == 1)
                    || (SlotsGame.instance.SplashCount[0] == 1);

                bool isTwoScatter = (SlotsGame.instance.SplashCount[9] == 1)
                    || (SlotsGame.instance.SplashCount[8] == 1);

                if (!(isOneScatter || isTwoScatter)) {
                    SceneSlotGame.instance.AllReelStopAudioHandle(true);
                }

                if (!isOneScatter && isTwoScatter) {
                    SceneSlotGame.instance.AllReelStopAudioHandle(false);
                }

                if (isOneScatter || isTwoScatter) {
                    bSplashWaiting = true;
                    if (SceneSlotGame.instance.btnSpin.interactable) {
                        SceneSlotGame.instance.btnSpin.interactable = false;
                    }
                }

            });

            LeanTween.delayedCall(0.2f, () => {
                SceneSlotGame.instance.btnSpin.interactable = false;
            });

            playPreCollectEffect();
            LeanTween.delayedCall(0.4f, () => {
                enumEffectType eEffectType = enumEffectType.EnumEffectType_ThreePigsCollect;
                EffectObj eff = EffectObj.CreateAndShow(Vector2.zero, eEffectType);

                eff.delayRemoveEffect(2.7f);
            });

            //动画完成，解除锁定：
            bool bCollectFilled = false;
            // Runs before CheckCollectSymbols resets the count, so the collection that triggers
            // the jackpot is seen as full here. In that case this method never re-enables Spin.
            if (ThreePigsFunc.m_ThreePigsData.nCollectedNum >= ThreePigsFunc.m_ThreePigsData.nFullNum) {
                bCollectFilled = true;
                LeanTween.delayedCall(2f, () => { OldLevelAudioManager.PlayBonusCollectionFilled(); });
            }

            float fDelay = 1.2f;
            if (bCollectFilled) {
                fDelay = 2f;
            }
            LeanTween.delayedCall(fDelay, () => {
                m_slotsGame.m_bAnimationTime = false;
                if (!bCollectFilled && !bSplashWaiting) {
                    //有slotsGame.m_bAnimationTime = false时 可打开spin
                    SceneSlotGame.instance.btnSpin.interactable = true;
                }

            });

            LeanTween.delayedCall(2f, () => {
                // On a full meter the count has already reset to 0, so bFilled shows "10/10"
                // instead of "0/10".
                setCollectNumInfo(bCollectFilled);
            });

        }

        /// <summary>
        /// For each pig-tagged cell, places an effect at the sum of the reel, symbol and game local
        /// positions, then draws a line effect from there 0.1 s later.
        /// </summary>
        void playPreCollectEffect() {
            enumEffectType eEffectType = enumEffectType.EnumEffectType_ThreePigsPreCollect;
            for (int i = 0; i < m_slotsGame.Reels.Count; i++) {
                for (int j = 0; j < m_slotsGame.RowCount; j++) {
                    int key = SlotsGame.instance.RowCount * i + j;
                    int idSymbol = m_slotsGame.Deck[key];
                    string symbolTag = m_slotsGame.GetSymbol(idSymbol).m_strKindTag;

                    if (!symbolTag.Contains("pig")) {
                        continue;
                    }

                    Vector2 posReel = m_slotsGame.Reels[i].transform.localPosition;
                    Vector2 posSymbol =  m_slotsGame.Reels[i].Symbols[j].transform.localPosition;
                    Vector2 effectPos = posReel + posSymbol + (Vector2)m_slotsGame.transform.localPosition;

                    EffectObj effObj = EffectObj.CreateAndShow(effectPos,eEffectType);
                    effObj.delayRemoveEffect(1f);
                    LeanTween.delayedCall(0.1f, () => {
                    playPreLineEffect(effectPos);
                    });
                }
            }
        }

        /// <summary>
        /// Draws a line from posStart to the parent's origin and skips points closer than 50 units.
        /// The image is scaled uniformly by distance over its width: 300 units on a 100-wide image
        /// gives a scale of 3.
        /// </summary>
        void playPreLineEffect(Vector2 posStart) {
            Vector2 posEnd = Vector2.zero;
            float wDistance = Vector2.Distance(posStart, posEnd);
            if (wDistance < 50f) {
                return;
            }

            GameObject goLine = Instantiate(m_goPreLineEffect);
            goLine.transform.SetParent(m_goPreLineEffect.transform.parent);
            goLine.transform.localPosition = posStart;

            Image imageLine = goLine.GetComponent<Image>();
            RectTransform rect = imageLine.rectTransform;//图片的RectTransform
            float wLen = rect.rect.width;
            float sc = wDistance / wLen;
            sc *= 1f;

            Vector2 vec = posStart - posEnd;
            // The angle of the start-minus-end vector is offset by 180 so that the line faces from
            // the start point back toward the origin.
            float fAngle = Mathf.Atan2(vec.y, vec.x) * 57.3f;
            fAngle += 180f;

            goLine.transform.localScale = new Vector3(sc, sc,sc);
            goLine.transform.eulerAngles = new Vector3(0, 0, fAngle);

            // The fill grows from 0 to 1 over 0.3 s, the object stays hidden until the fill passes
            // 0.01, and it is destroyed at 0.4 s.
            LeanTween.value(0f, 1f, 0.3f).setOnUpdate(v => {
                if (v > 0.01f) {
                    goLine.SetActive(true);
                }

                imageLine.fillAmount = v;
            });

            LeanTween.delayedCall(0.4f, () => {
                goLine.SetActive(false);
                Destroy(goLine);
            });
        }

        public void setCollectNumInfo(bool bFilled = false) {
            int nCollect = ThreePigsFunc.m_ThreePigsData.nCollectedNum;
            int nFull = ThreePigsFunc.m_ThreePigsData.nFullNum;
            // Clamps the count to the capacity, so 12 of 10 shows as "10/10".
            nCollect = nCollect > nFull ? nFull : nCollect; // 边界处理
            if (bFilled) {
                nCollect = nFull;
            }

            m_TMProCollectNumInfo.text = nCollect.ToString() + "/" + nFull.ToString();
        }

        //每次开奖 JACKPOT会相应增加，根据每次的下注额度
        //另外Sim下也需要计算，只做计算不存储，存储的Data使用时加载和重新赋值
        public void addJackpotValue(bool bSimulationFlag) {
            // Simulation only adds to the separate accumulator. Live play adds to the saved pool,
            // saves it and animates the counter.
            int nTotalBet = SceneSlotGame.instance.m_nTotalBet;
            double fAddJackpotValue = nTotalBet * SPIN_COEF;

            if (bSimulationFlag) {
                ThreePigsFunc.m_fSimulationJackpotValue += fAddJackpotValue;
            } else {
                ThreePigsFunc.m_ThreePigsData.fJackpotValue += fAddJackpotValue;
                ThreePigsFunc.SaveThreePigsData();

                m_SlotsNumberJackPotValue.ChangeTo(ThreePigsFunc.m_ThreePigsData.fJackpotValue, 0);
            }
        }

        public void PlayFreePigToWildAniAndCheckWin() {
            // With recorded pigs, swaps each one to the Wild id, clears the list, locks spinning
            // and runs the win check after fDelayTime through a coroutine. With none, it checks
            // the win at once.
            int nCount = ThreePigsFunc.m_listAllFreeSpinPigSymbols.Count;

            bool bChanged = (nCount > 0);
            float fDelayTime = 1f;
            if (bChanged) {
                fDelayTime = 1f;
                OldLevelAudioManager.PlayRevealSymbol();

                int idSymbolWild = m_slotsGame.GetSymbolIdxByType(SymbolType.Wild);
                for (int i = 0, n = ThreePigsFunc.m_listAllFreeSpinPigSymbols.Count; i < n; i++) {
                    int key = ThreePigsFunc.m_listAllFreeSpinPigSymbols[i];
                    PlayEffectFreePigToWildSymbol(key, idSymbolWild);
                }
                ThreePigsFunc.m_listAllFreeSpinPigSymbols.Clear();

                LeanTween.delayedCall(0.2f, () => {
                    OldLevelAudioManager.PlayRevealWild();
                });

                //spin时，处理：
                SceneSlotGame.instance.btnSpin.interactable = false;
                m_slotsGame.m_bAnimationTime = true;
                m_slotsGame.setDelaySpinTime(1.5f);

                StartCoroutine(m_slotsGame.delayCallCheckWinEndFun(fDelayTime));
            } else {
                m_slotsGame.CheckWinEnd();
            }
        }

        void PlayEffectFreePigToWildSymbol(int nkey, int nSymbolID) {
            //将原Symbol字体去掉，并且变成Wild：
            int idxReel = nkey / m_slotsGame.RowCount;
            int idxRow = nkey % m_slotsGame.RowCount;
            Vector2 posReel = m_slotsGame.Reels[idxReel].transform.localPosition;
            Vector2 posSymbol = m_slotsGame.Reels[idxReel].Symbols[idxRow].transform.localPosition;
            Vector2 posEffect = posReel + posSymbol + (Vector2)m_slotsGame.transform.localPosition;

            GameObject preGo = m_slotsGame.Reels[idxReel].Symbols[idxRow];
            if (preGo != null) {
                // The old symbol shrinks over 0.3 s and then goes back to the pool. The coroutine
                // below places the Wild after the same 0.3 s.
                LeanTween.value(1, 0, 0.3f)
                    .setOnUpdate(value => {
                        preGo.transform.localScale = new Vector3(value, value, 1);
                    })
                    .setOnComplete(() => {
                        SymbolObjectPool.Unspawn(preGo);
                    });
            }

            //effect new symbol:
            StartCoroutine(delayChangePigToWildFun(nkey, 0.3f, nSymbolID));

        }

        IEnumerator delayChangePigToWildFun(int nkey, float fDelay, int nSymbolID) {
            if (fDelay > 0.01f) {
                yield return YieldCache.Wait(fDelay);
            }
            replaceSymbol(nkey, nSymbolID);
        }

        void replaceSymbol(int nkey, int nSymbolID) {
            //生成新Symbol
            m_slotsGame.Deck[nkey] = nSymbolID;
            int idxReel = nkey / m_slotsGame.RowCount;
            int idxRow = nkey % m_slotsGame.RowCount;
            m_slotsGame.Reels[idxReel].m_curSymbolIds[idxRow] = nSymbolID;

            Symbol s = m_slotsGame.GetSymbol(nSymbolID);
            GameObject go = SymbolObjectPool.Spawn(s.prfab);
            // The new symbol starts at scale 0 at the stored slot position, takes its z order from
            // getSymbolOrderZ, and grows to full size over 0.3 s.
            go.transform.localScale = new Vector3(0, 0, 1);
            go.transform.SetParent(m_slotsGame.Reels[idxReel].transform);

            Vector3 posSymbol = m_slotsGame.Reels[idxReel].SymbolPos[idxRow];
            float z_pos = LevelCommonFunctions.getSymbolOrderZ(idxReel,idxRow);
            Vector3 posOffset = new Vector3(posSymbol.x, posSymbol.y, z_pos);
            go.transform.localPosition = posOffset;
            m_slotsGame.Reels[idxReel].Symbols[idxRow] = go;

            //size变更：
            LeanTween.value(0,1, 0.3f)
                    .setOnUpdate(value => {
                        go.transform.localScale = new Vector3(value, value, 1);
                    });
        }
    }
}
