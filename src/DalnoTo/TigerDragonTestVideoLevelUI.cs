/*
 * Drives the on-screen side of a level's door reveals, respins and test video on a Unity
 * component. Start sets up a counting jackpot number and moves the child canvas onto the main
 * camera, and Update advances that number each frame. PlayDoorAniAndCheckWin opens queued door
 * cells and sticky cells: it returns their objects to the pool and, after a short delay, swaps in
 * a symbol that alternates between two IDs. PlayReel0Reel4AniAndCheckWin slides a three-part
 * symbol onto reels 0 and 4 according to two static move values, then rewrites the deck and the
 * reel objects when the tween ends. Both end the same way: the spin button is disabled, the game
 * is flagged as animating and a delayed win check starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Array = System.Array;
using UnityEngine.UI;
using System;
using TMPro;

namespace DalnoTo
{
    public class TigerDragonTestVideoLevelUI : MonoBehaviour
    {
        public SlotsGame m_slotsGame = null;
        public GameObject m_goBigWinEffect;
        public TextMeshPro m_textTestVideoJackPotValue;
        public SlotsNumber m_SlotsNumberTestVideoJackPotValue;
        /// <summary>
        /// Signed number of symbol heights reel 0 slides in PlayWildAni. A value of 1 or 2 moves a
        /// visible symbol down, and -1 or -2 moves an off-reel symbol up. A value of 0, this -100
        /// default or any other value leaves the reel still. PlayReel0Reel4AniAndCheckWin resets it
        /// to -100 on every call.
        /// </summary>
        public static int m_nRespinLeftMoveValue = -100; //reel0不动标识
        /// <summary>
        /// Same meaning as the left value, but for reel 4.
        /// </summary>
        public static int m_nRespinRightMoveValue = -100; //reel4不动标识
        /// <summary>
        /// PlayDoorAniAndCheckWin flips this between 3 and 4 on each reveal, so two reveals in a
        /// row never use the same symbol ID.
        /// </summary>
        public static int m_nPreSymbolID = 4; //上一次替换哪张图，保证不替换为重复图
        private void Awake()
        {

        }
        void Start()
        {
            // The counter shows thousands separators and no decimals, and is clamped to
            // 0..999000000000. End sets the value it counts toward and ChangeDelta sets its step.
            // The text only changes when Update below ticks the counter.
            m_SlotsNumberTestVideoJackPotValue = new SlotsNumber("N0", 0, 999000000000, 0, 0.001f);
            m_SlotsNumberTestVideoJackPotValue.AddUIText(m_textTestVideoJackPotValue);
            m_SlotsNumberTestVideoJackPotValue.End(996398721540);
            m_SlotsNumberTestVideoJackPotValue.ChangeDelta(876543210, 0);

            // Puts the first child canvas in camera space on the main camera; if there is no child
            // Canvas, the null reference throws here.
            Canvas cas = gameObject.GetComponentInChildren<Canvas>();
            cas.renderMode = RenderMode.ScreenSpaceCamera;
            cas.worldCamera = Camera.main;
        }

        void OnDestroy()
        {
        }

        void Update()
        {
            m_SlotsNumberTestVideoJackPotValue.Update();
        }

        public void InitTigerDragonTestVideo()
        {

        }
        // for test
        public void playTestEffect(float ftime)
        {
            // Three independent timers start from this call. At 0.5 s the retrigger sound plays
            // and the big-win object is shown. The deck spine effect starts at once and stops
            // after ftime seconds. The big-win object hides at 3.5 s whatever ftime is.
            LeanTween.delayedCall(0.5f, () =>
            {
                OldLevelAudioManager.PlayRetriggerSound();
                m_goBigWinEffect.SetActive(true);
            });
            TestVideoFunc.PlayDeckSpineEffect();
            LeanTween.delayedCall(ftime, () =>
            {
                TestVideoFunc.stopAllSpineEffect();
            });
            LeanTween.delayedCall(3.5f, () =>
            {
                m_goBigWinEffect.SetActive(false);
            });
        }

        public List<int> GetDeck_TestVideo()
        {
            // Fills every cell of the reels-by-rows grid with symbol ID 14, in the reel-major
            // order used by deck keys (key = RowCount * reel + row).
            List<int> deck = new List<int>();

            for (int i = 0; i < m_slotsGame.Reels.Count; ++i)
            {
                for (int j = 0; j < m_slotsGame.RowCount; ++j)
                {
                    deck.Add(14);
                }
            }
            return deck;
        }
        //播放门格的翻出来的动画
        public void PlayDoorAniAndCheckWin()
        {
            int nLength = TigerDragonTestVideoFunc.m_listAllDoorSymbols.Count;
            // Either queued door cells or an active respin triggers the reveal. With neither, the
            // win check runs at once with no delay.
            bool bDoorAni = nLength > 0; 
            float fDur = 1.0f;
            bool inReSpin = m_slotsGame.gameResult.InReSpin();
            // 有门格的动画
            if (bDoorAni || inReSpin)
            {
                OldLevelAudioManager.PlayRevealSymbol();
                int nRandom = 3;
                // Starting from the default of 4, the first reveal uses 3, the next 4, then 3
                // again. Every cell opened in one call gets the same ID.
                if (m_nPreSymbolID == 4)
                    nRandom = 3;
                else
                    nRandom = 4;
                m_nPreSymbolID = nRandom;
                for (int i = 0; i < TigerDragonTestVideoFunc.m_listAllDoorSymbols.Count; ++i)
                {
                    int nkey = TigerDragonTestVideoFunc.m_listAllDoorSymbols[i];
                    PlayEffectAndOpenDoorSymbol(nkey, nRandom);
                }
                // The queue is used up here, so a later call with no new door keys goes straight
                // to CheckWinEnd unless a respin is active.
                TigerDragonTestVideoFunc.m_listAllDoorSymbols.Clear();
                if (inReSpin)
                {
                    // During a respin, only reels 1 to 3 are scanned for sticky symbols. Each one
                    // is opened like a door cell, passing its own pooled object. The lists are
                    // emptied so the next respin starts with no stickies.
                    for (int k = 1; k <= 3; ++k)
                    {
                        List<StickySymbol> listSticky = m_slotsGame.Reels[k].m_listStickySymbol;
                        for (int i = 0; i < listSticky.Count; ++i)
                        {
                            // 有粘性图标
                            GameObject go = listSticky[i].m_goSymbol;
                            int nReelPos = listSticky[i].m_nReelPos;
                            // Rebuilds the deck key from reel and row; with 4 rows, a sticky on
                            // reel 2, row 1 gives key 9.
                            int nkey = m_slotsGame.RowCount * k + nReelPos;
                            PlayEffectAndOpenDoorSymbol(nkey, nRandom, go);
                        }
                        // 清空所有粘性图标
                        m_slotsGame.Reels[k].m_listStickySymbol.Clear();
                    }
                }
                SceneSlotGame.instance.btnSpin.interactable = false; // 按钮不可点击
                m_slotsGame.m_bAnimationTime = true;
                // Spin stays blocked 0.5 s past the 1 s win-check delay, which outlasts the 0.8 s
                // door effect and the 0.3 s delayed symbol swap.
                m_slotsGame.setDelaySpinTime(fDur + 0.5f);
                StartCoroutine(m_slotsGame.delayCallCheckWinEndFun(fDur));
            }
            else  // 如果没有动画，则直接检查
                m_slotsGame.CheckWinEnd();
        }
        private void PlayEffectAndOpenDoorSymbol(int nkey, int nSymbolID, GameObject goSticky = null)
        {
            // 对应龙格的位置，相对reelset的的坐标
            int nReelID = nkey / m_slotsGame.RowCount;
            int nReelPos = nkey % m_slotsGame.RowCount;
            UnityEngine.Vector2 vecReelBasePos = m_slotsGame.Reels[nReelID].transform.localPosition;
            UnityEngine.Vector2 vecReelSymbolPos = m_slotsGame.Reels[nReelID].Symbols[nReelPos].transform.localPosition;
            // Adds the reel, symbol and game local positions to place the effect over the cell.
            // Only positions are summed; parent scale and rotation are not applied.
            UnityEngine.Vector2 worldPos = vecReelBasePos + vecReelSymbolPos + (UnityEngine.Vector2)m_slotsGame.transform.localPosition;

            enumEffectType enumEffect = enumEffectType.EnumEffectType_TigerDragonOpenDoor;
            EffectObj EffectObj = EffectObj.CreateAndShow(worldPos, enumEffect);
            EffectObj.delayRemoveEffect(0.8f);
            // 从reelset中，取出该位置图格，删除掉
            if (goSticky != null)
            {
                // The sticky object's first child sprite is pushed behind others before the object
                // goes back to the pool.
                SpriteRenderer SpriteRenderer = goSticky.GetComponentInChildren<SpriteRenderer>();
                SpriteRenderer.sortingOrder = -10;
                SymbolObjectPool.Unspawn(goSticky);
            }
            // The reel's own object in that cell is pooled too, so the slot stays empty until the
            // delayed replaceSymbol fills it.
            GameObject reelSymbol = m_slotsGame.Reels[nReelID].Symbols[nReelPos];
            if (reelSymbol != null)
            {
                SymbolObjectPool.Unspawn(m_slotsGame.Reels[nReelID].Symbols[nReelPos]);
            }
            StartCoroutine(delayChangeDoorFun(nkey, 0.3f, nSymbolID));
        }

        private IEnumerator delayChangeDoorFun(int nkey, float fDelay, int nSymbolID)
        {
            // A delay of 0.01 s or less skips the wait, so the swap happens on the coroutine's
            // first step.
            if (fDelay > 0.01f)
                yield return YieldCache.Wait(fDelay);
            LevelCommonFunctions.replaceSymbol(nkey, nSymbolID, true);
        }

        /// <summary>
        /// Returns false with no animation when the reel's move value is 0 or outside -2..2.
        /// Otherwise it starts a 0.36 s tween of a cloned symbol and returns true. The deck and
        /// reel rewrite happens only when the tween completes.
        /// </summary>
        private bool PlayWildAni(int nReelID)
        {
            int nMoveValue = m_nRespinLeftMoveValue;
            if (nReelID == 4)
                nMoveValue = m_nRespinRightMoveValue;
            if (nMoveValue == 0)  // 表示该轴不动了
                return false;
            float fDur = 0.36f;
            GameObject goTemp = null;
            Vector3 vTargetPos = Vector3.zero;
            switch (nMoveValue)
            {
                case 2:
                    // A positive move clones the visible symbol at row 2 or row 1, hides the
                    // original and slides the clone down by that many symbol heights. For example,
                    // a move of 2 starts at SymbolPos[2] and ends 2 * m_fSymbolHeight lower.
                    goTemp = GameObject.Instantiate(m_slotsGame.Reels[nReelID].Symbols[2]);
                    m_slotsGame.Reels[nReelID].Symbols[2].SetActive(false);
                    goTemp.transform.SetParent(m_slotsGame.Reels[nReelID].transform);
                    goTemp.transform.localScale = Vector3.one;
                    goTemp.transform.localPosition = m_slotsGame.Reels[nReelID].SymbolPos[2];
                    vTargetPos = goTemp.transform.localPosition;
                    vTargetPos.y -= 2 * m_slotsGame.m_fSymbolHeight;
                    break;
                case 1:
                    goTemp = GameObject.Instantiate(m_slotsGame.Reels[nReelID].Symbols[1]);
                    m_slotsGame.Reels[nReelID].Symbols[1].SetActive(false);
                    goTemp.transform.SetParent(m_slotsGame.Reels[nReelID].transform);
                    goTemp.transform.localScale = Vector3.one;
                    goTemp.transform.localPosition = m_slotsGame.Reels[nReelID].SymbolPos[1];
                    vTargetPos = goTemp.transform.localPosition;
                    vTargetPos.y -= 1 * m_slotsGame.m_fSymbolHeight;
                    break;
                case 0:
                    break;
                case -1:
                    // A negative move takes the off-reel symbol whose name contains "_1", clones
                    // it at that symbol's position and slides it up by one or two symbol heights.
                    List<GameObject> listSymbol0 = m_slotsGame.Reels[nReelID].m_listOutSideSymbols;
                    int nCount0 = listSymbol0.Count;
                    for (int i = 0; i < nCount0; ++i)
                    {
                        string strName = listSymbol0[i].name;
                        if (strName.Contains("_1"))
                        {
                            goTemp = GameObject.Instantiate(listSymbol0[i]);
                            listSymbol0[i].SetActive(false);
                            goTemp.transform.SetParent(m_slotsGame.Reels[nReelID].transform);
                            goTemp.transform.localScale = Vector3.one;
                            goTemp.transform.localPosition = listSymbol0[i].transform.localPosition;
                            break;
                        }
                    }
                    vTargetPos = goTemp.transform.localPosition;
                    vTargetPos.y += 1 * m_slotsGame.m_fSymbolHeight;
                    break;
                case -2:
                    List<GameObject> listSymbol1 = m_slotsGame.Reels[nReelID].m_listOutSideSymbols;
                    int nCount1 = listSymbol1.Count;
                    for (int i = 0; i < nCount1; ++i)
                    {
                        string strName = listSymbol1[i].name;
                        if (strName.Contains("_1"))
                        {
                            goTemp = GameObject.Instantiate(listSymbol1[i]);
                            listSymbol1[i].SetActive(false);
                            goTemp.transform.SetParent(m_slotsGame.Reels[nReelID].transform);
                            goTemp.transform.localScale = Vector3.one;
                            goTemp.transform.localPosition = listSymbol1[i].transform.localPosition;
                            break;
                        }
                    }
                    vTargetPos = goTemp.transform.localPosition;
                    vTargetPos.y += 2 * m_slotsGame.m_fSymbolHeight;
                    break;
                default:
                    // -100 or any other value outside -2..2: the reel does not move.
                    return false;
            }
            goTemp.transform.SetParent(m_slotsGame.Reels[nReelID].transform);
            LTDescr ltDescr = LeanTween.moveLocalY(goTemp, vTargetPos.y, fDur)
            .setEase(LeanTweenType.easeInOutQuad);
            // First deck key of this reel. The three part IDs come from the A set on reel 0 and
            // the B set on reel 4.
            int nDesKey = m_slotsGame.RowCount * nReelID;
            int nSymbolID0 = m_slotsGame.GetSymbolIdxByType(SymbolType.BigA3A_1);
            int nSymbolID1 = m_slotsGame.GetSymbolIdxByType(SymbolType.BigA3A_2);
            int nSymbolID2 = m_slotsGame.GetSymbolIdxByType(SymbolType.BigA3A_3);
            if (nReelID == 4)
            {
                nSymbolID0 = m_slotsGame.GetSymbolIdxByType(SymbolType.BigA3B_1);
                nSymbolID1 = m_slotsGame.GetSymbolIdxByType(SymbolType.BigA3B_2);
                nSymbolID2 = m_slotsGame.GetSymbolIdxByType(SymbolType.BigA3B_3);
            }
            ltDescr.setOnComplete(() =>
            {
                // Row 3 gets a random ID from 0 to 10, because the integer Random.Range excludes
                // its upper bound.
                int nSymbolID3 = UnityEngine.Random.Range(0, 11); // 有些图格为空，不存在
                // Deck keys nDesKey to nDesKey + 3 and the reel's first four current IDs are
                // overwritten to match what the reel will show.
                m_slotsGame.Deck[nDesKey] = nSymbolID0;
                m_slotsGame.Deck[nDesKey + 1] = nSymbolID1;
                m_slotsGame.Deck[nDesKey + 2] = nSymbolID2;
                m_slotsGame.Deck[nDesKey + 3] = nSymbolID3;
                m_slotsGame.Reels[nReelID].m_curSymbolIds[0] = nSymbolID0;
                m_slotsGame.Reels[nReelID].m_curSymbolIds[1] = nSymbolID1;
                m_slotsGame.Reels[nReelID].m_curSymbolIds[2] = nSymbolID2;
                m_slotsGame.Reels[nReelID].m_curSymbolIds[3] = nSymbolID3;
                int nCount = m_slotsGame.Reels[nReelID].m_nReelRow + m_slotsGame.Reels[nReelID].m_nAddSymbolNums;
                // Every reel slot, including the extra slots past the visible rows, is pooled and
                // rebuilt. Slot 0 takes the tweened clone. Slots 1 to 3 get the remaining parts
                // and the random ID. Any further slot gets a new random ID, which is also recorded
                // in m_curSymbolIds.
                for (int i = 0; i < nCount; ++i)
                {
                    GameObject goSymbol = m_slotsGame.Reels[nReelID].Symbols[i];
                    SymbolObjectPool.Unspawn(goSymbol);
                    if (i == 0)
                        m_slotsGame.Reels[nReelID].Symbols[i] = goTemp;
                    else
                    {
                        int nSymbolID = -1;
                        if (i == 1)
                            nSymbolID = nSymbolID1;
                        else if (i == 2)
                            nSymbolID = nSymbolID2;
                        else if (i == 3)
                            nSymbolID = nSymbolID3;
                        else
                        {
                            nSymbolID = UnityEngine.Random.Range(0, 11);
                            m_slotsGame.Reels[nReelID].m_curSymbolIds[i] = nSymbolID;
                        }
                        Symbol symbol = m_slotsGame.GetSymbol(nSymbolID);
                        GameObject newSymbol = SymbolObjectPool.Spawn(symbol.prfab);
                        newSymbol.transform.SetParent(m_slotsGame.Reels[nReelID].transform);
                        newSymbol.transform.localScale = Vector3.one;
                        newSymbol.transform.localPosition = m_slotsGame.Reels[nReelID].SymbolPos[i];

                        SlotsGame.instance.Reels[nReelID].Symbols[i] = newSymbol;
                    }
                }
                // Off-reel symbols, including the original hidden by a negative move, are pooled
                // and the list is emptied.
                int nCount0 = m_slotsGame.Reels[nReelID].m_listOutSideSymbols.Count;
                for (int i = 0; i < nCount0; ++i)
                {
                    GameObject go = m_slotsGame.Reels[nReelID].m_listOutSideSymbols[i];
                    if (go != null)
                        SymbolObjectPool.Unspawn(go);
                }
                m_slotsGame.Reels[nReelID].m_listOutSideSymbols.Clear();
            });

            return true;
        }
        //播放真正的Wild效果
        public void PlayReel0Reel4AniAndCheckWin()
        {
            float fdur = 0.5f;
            // Both reels are handled before the move values are reset below, since PlayWildAni
            // reads those statics.
            bool b0 = PlayWildAni(0);
            bool b4 = PlayWildAni(4);
            if (b0 || b4)
            {
                OldLevelAudioManager.PlayRevealWild();
                // The win check waits 1.1 s when a 0.36 s tween runs and 0.5 s otherwise. Spin
                // stays blocked a further 0.5 s in both cases.
                fdur = 1.1f;
            }
            SceneSlotGame.instance.btnSpin.interactable = false; // 按钮不可点击
            m_slotsGame.m_bAnimationTime = true;
            m_slotsGame.setDelaySpinTime(fdur + 0.5f);
            StartCoroutine(m_slotsGame.delayCallCheckWinEndFun(fdur));
            // With both values at -100, later calls leave both reels still until new move values
            // are set.
            m_nRespinLeftMoveValue = -100;
            m_nRespinRightMoveValue = -100;
        }
    }
}
