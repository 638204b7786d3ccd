/*
 * Plays the reveal animations that run after a tiger-dragon spin stops and before its win check,
 * then hands control back to the SlotsGame. Each door key queued in
 * TigerDragonFunc.m_listAllDoorSymbols gets an open-door effect. During a respin, so does each
 * sticky symbol on reels 1 to 3. Each of these cells returns its object to the pool and is swapped
 * a moment later for one shared replacement symbol. Big wilds on the edge reels slide by the
 * static move values, which must be set before PlayReel0Reel4AniAndCheckWin runs and are reset to
 * -100 afterwards. Both animated paths disable the spin button and schedule CheckWinEnd through a
 * coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace DalnoTo
{
    public class TigerDragonLevelUI : MonoBehaviour
    {
        /// <summary>
        /// Game whose reels, deck and win check these animations drive; every public path reads it,
        /// so it must be assigned first.
        /// </summary>
        public SlotsGame m_slotsGame;
        /// <summary>
        /// Static so that code without a reference to this component can set the pending reel 0
        /// offset; PlayWildAni(0) reads it and PlayReel0Reel4AniAndCheckWin resets it.
        /// </summary>
        public static int m_nRespinLeftMoveValue = -100;
        /// <summary>
        /// Pending reel 4 offset, read by PlayWildAni(4) and reset together with the left value.
        /// </summary>
        public static int m_nRespinRightMoveValue = -100;

        void Awake()
        {

        }

        void Start()
        {

        }

        void OnDestroy()
        {

        }

        void Update()
        {
        }

        /// <summary>
        /// Chooses between an animated reveal and an immediate win check. The animated path runs
        /// when at least one door key is queued or a respin is active, so a respin with no new
        /// doors still opens its sticky symbols.
        /// </summary>
        public void PlayDoorAniAndCheckWin()
        {
            int nCount = TigerDragonFunc.m_listAllDoorSymbols.Count;
            bool bDoorFlag = nCount > 0;
            // Delay before CheckWinEnd; it is longer than the 0.3 s swap delay and the 0.8 s
            // effect lifetime started for each door.
            float fEndTime = 1.0f;
            bool bInRespin = m_slotsGame.gameResult.InReSpin();
            if (bDoorFlag || bInRespin)
            {
                OldLevelAudioManager.PlayRevealSymbol();
                // One ID is drawn for the whole reveal, so every door opened in this pass becomes
                // the same symbol.
                int nSymbolID = TigerDragonFunc.GetReplaceDoorSymbolID();

                // replace Door Symbol
                for (int i = 0, nDoorCount = TigerDragonFunc.m_listAllDoorSymbols.Count; i < nDoorCount; i++)
                {
                    int nKey = TigerDragonFunc.m_listAllDoorSymbols[i];
                    PlayEffectAndOpenDoorSymbol(nKey, nSymbolID);
                }
                // Emptied after use so that the next spin's door check starts with no keys.
                TigerDragonFunc.m_listAllDoorSymbols.Clear();

                if (bInRespin)
                {
                    // Only reels 1 to 3 are walked for sticky symbols; reels 0 and 4 are handled
                    // by the big-wild slide.
                    for (int i = 1; i <= 3; i++)
                    {
                        List<StickySymbol> listStickySymbol = m_slotsGame.Reels[i].m_listStickySymbol;
                        for (int j = 0; j < listStickySymbol.Count; j++)
                        {
                            GameObject goSticky = listStickySymbol[j].m_goSymbol;
                            int nRowIndex = listStickySymbol[j].m_nReelPos;
                            // Rebuilds the flat deck key as reel * RowCount + row, the layout
                            // PlayEffectAndOpenDoorSymbol splits again; with RowCount 4, reel 2
                            // row 1 gives key 9.
                            int nkey = m_slotsGame.RowCount * i + nRowIndex;
                            PlayEffectAndOpenDoorSymbol(nkey, nSymbolID, goSticky);
                        }
                        // Cleared because its objects were just returned to the pool and must not
                        // be opened a second time.
                        m_slotsGame.Reels[i].m_listStickySymbol.Clear();
                    }
                }

                SceneSlotGame.instance.btnSpin.interactable = false;
                m_slotsGame.m_bAnimationTime = true;
                // Blocks the next spin for 1.5 s while the 1.0 s win-check delay runs.
                m_slotsGame.setDelaySpinTime(1.5f);
                StartCoroutine(m_slotsGame.delayCallCheckWinEndFun(fEndTime));
            }
            else
            {
                // With nothing to open, the win is checked at once and the spin button is not
                // touched.
                m_slotsGame.CheckWinEnd();
            }
        }

        /// <summary>
        /// Opens one cell given its flat key. It shows the open-door effect at the cell and returns
        /// the sticky copy, if one is passed, and the reel's own symbol to the pool. After 0.3 s it
        /// writes nSymbolID into that cell.
        /// </summary>
        void PlayEffectAndOpenDoorSymbol(int nkey, int nSymbolID, GameObject goSticky = null)
        {
            // Splits the key back into reel and row; with RowCount 4, key 9 gives reel 2, row 1.
            int index = nkey / m_slotsGame.RowCount;
            int subIndex = nkey % m_slotsGame.RowCount;
            Vector2 v1 = m_slotsGame.Reels[index].transform.localPosition;
            Vector2 v2 = m_slotsGame.Reels[index].Symbols[subIndex].transform.localPosition;
            // Sums the reel, symbol and game local offsets so that the effect lands on the cell in
            // the game's parent space.
            Vector2 v = v1 + v2 + (Vector2)m_slotsGame.transform.localPosition;
            enumEffectType enumEffect = enumEffectType.EnumEffectType_TigerDragonOpenDoor;
            var prb = EffectObj.CreateAndShow(v, enumEffect);
            prb.delayRemoveEffect(0.8f);

            if (goSticky != null)
            {
                SpriteRenderer sr = goSticky.GetComponentInChildren<SpriteRenderer>();
                // The sticky sprite is pushed behind the others before it goes back to the pool.
                sr.sortingOrder = -10;
                SymbolObjectPool.Unspawn(goSticky);
            }

            var goSymbol = m_slotsGame.Reels[index].Symbols[subIndex];
            if (goSymbol != null)
            {
                SymbolObjectPool.Unspawn(m_slotsGame.Reels[index].Symbols[subIndex]);
            }
            // The swap is delayed so that it happens while the 0.8 s effect still covers the cell.
            StartCoroutine(delayChangeDoorFun(nkey, 0.3f, nSymbolID));
        }

        /// <summary>
        /// Coroutine that defers replaceSymbol; a delay of 0.01 s or less skips the wait and
        /// replaces the symbol straight away.
        /// </summary>
        IEnumerator delayChangeDoorFun(int nkey, float fDelay, int nSymbolID)
        {
            if (fDelay > 0.01f) yield return YieldCache.Wait(fDelay);
            LevelCommonFunctions.replaceSymbol(nkey, nSymbolID, true);
        }

        /// <summary>
        /// Slides the big wild on reel 0, or on reel 4 when nReelID is 4, by its stored offset,
        /// then rewrites that reel so the three big-wild parts fill rows 0 to 2. Returns false when
        /// the offset is 0 because the wild already fills the reel, or when it is outside -2..2
        /// (-100: nothing pending), as the reel then does not move.
        /// </summary>
        bool PlayWildAni(int nReelID)
        {
            // Reel 4 reads the right offset; any other reel ID reads the left one.
            int nMoveValue = m_nRespinLeftMoveValue;
            if (nReelID == 4) nMoveValue = m_nRespinRightMoveValue;
            if (nMoveValue == 0)
            {
                return false;
            }

            // Tween length; PlayReel0Reel4AniAndCheckWin waits 1.1 s, which covers it.
            float fTime = 0.36f;
            GameObject goBigGame = null;
            Vector3 v2 = Vector3.zero;
            // Positive offsets clone reel symbol 1 or 2 and target its local y minus that many
            // symbol heights. Negative offsets clone the outside symbol whose name contains "_1"
            // and target its y plus that many heights. The source is hidden while the clone moves;
            // for example, offset 2 clones Symbols[2] and moves it down two heights.
            switch (nMoveValue)
            {
                case 2:
                    goBigGame = Instantiate(m_slotsGame.Reels[nReelID].Symbols[2]);
                    m_slotsGame.Reels[nReelID].Symbols[2].SetActive(false);
                    goBigGame.transform.SetParent(m_slotsGame.Reels[nReelID].transform);
                    goBigGame.transform.localScale = Vector3.one;
                    goBigGame.transform.localPosition = m_slotsGame.Reels[nReelID].SymbolPos[2];
                    v2 = goBigGame.transform.localPosition;
                    v2.y -= 2 * m_slotsGame.m_fSymbolHeight;
                    break;
                case 1:
                    goBigGame = Instantiate(m_slotsGame.Reels[nReelID].Symbols[1]);
                    m_slotsGame.Reels[nReelID].Symbols[1].SetActive(false);
                    goBigGame.transform.SetParent(m_slotsGame.Reels[nReelID].transform);
                    goBigGame.transform.localScale = Vector3.one;
                    goBigGame.transform.localPosition = m_slotsGame.Reels[nReelID].SymbolPos[1];
                    v2 = goBigGame.transform.localPosition;
                    v2.y -= 1 * m_slotsGame.m_fSymbolHeight;
                    break;
                case 0:
                    float fBigGameScaletime_0 = 0.0f;
                    break;
                case -1:
                    List<GameObject> listOutSideSymbols = m_slotsGame.Reels[nReelID].m_listOutSideSymbols;
                    for (int i = listOutSideSymbols.Count, j = 0; j < i; j++)
                    {
                        string strName = listOutSideSymbols[j].name;
                        if (strName.Contains("_1"))
                        {
                            goBigGame = (Instantiate(listOutSideSymbols[j]));
                            listOutSideSymbols[j].SetActive(false);
                            goBigGame.transform.SetParent(m_slotsGame.Reels[nReelID].transform);
                            goBigGame.transform.localScale = Vector3.one;
                            goBigGame.transform.localPosition = listOutSideSymbols[j].transform.localPosition;
                            break;
                        }
                    }
                    v2 = goBigGame.transform.localPosition;
                    v2.y += 1 * m_slotsGame.m_fSymbolHeight;
                    break;
                case -2:
                    List<GameObject> listOutSideSymbols2 = m_slotsGame.Reels[nReelID].m_listOutSideSymbols;
                    for (int i = listOutSideSymbols2.Count, j = 0; j < i; j++)
                    {
                        string strName = listOutSideSymbols2[j].name;
                        if (strName.Contains("_1"))
                        {
                            goBigGame = (Instantiate(listOutSideSymbols2[j]));
                            listOutSideSymbols2[j].SetActive(false);
                            goBigGame.transform.SetParent(m_slotsGame.Reels[nReelID].transform);
                            goBigGame.transform.localScale = Vector3.one;
                            goBigGame.transform.localPosition = listOutSideSymbols2[j].transform.localPosition;
                            break;
                        }
                    }
                    v2 = goBigGame.transform.localPosition;
                    v2.y += 2 * m_slotsGame.m_fSymbolHeight;
                    break;
                default:
                    // -100 or any other value outside -2..2: the reel does not move.
                    return false;
            }
            goBigGame.transform.SetParent(m_slotsGame.Reels[nReelID].transform);
            LTDescr ltDes = LeanTween.moveLocalY(goBigGame, v2.y, fTime).setEase(LeanTweenType.easeInOutQuad);

            // First key of this reel; the rebuilt reel writes keys nDesKey to nDesKey + 3.
            int nDesKey = m_slotsGame.RowCount * nReelID;
            int nSymbolID0 = m_slotsGame.GetSymbolIdxByType(SymbolType.BigA3A_1);
            int nSymbolID1 = m_slotsGame.GetSymbolIdxByType(SymbolType.BigA3A_2);
            int nSymbolID2 = m_slotsGame.GetSymbolIdxByType(SymbolType.BigA3A_3);
            // Reel 4 takes the BigA3B set and reel 0 the BigA3A set.
            if (nReelID == 4)
            {
                nSymbolID0 = m_slotsGame.GetSymbolIdxByType(SymbolType.BigA3B_1);
                nSymbolID1 = m_slotsGame.GetSymbolIdxByType(SymbolType.BigA3B_2);
                nSymbolID2 = m_slotsGame.GetSymbolIdxByType(SymbolType.BigA3B_3);
            }

            // Runs when the tween ends. It writes the three parts into rows 0 to 2 and a random ID
            // from 0 to 10 into row 3, in both the deck and the reel's current IDs. It then
            // rebuilds every symbol object on the reel.
            ltDes.setOnComplete(() =>
            {
                int nRandomSymbolID = UnityEngine.Random.Range(0, 11);
                m_slotsGame.Deck[nDesKey + 0] = nSymbolID0;
                m_slotsGame.Deck[nDesKey + 1] = nSymbolID1;
                m_slotsGame.Deck[nDesKey + 2] = nSymbolID2;
                m_slotsGame.Deck[nDesKey + 3] = nRandomSymbolID;
                m_slotsGame.Reels[nReelID].m_curSymbolIds[0] = nSymbolID0;
                m_slotsGame.Reels[nReelID].m_curSymbolIds[1] = nSymbolID1;
                m_slotsGame.Reels[nReelID].m_curSymbolIds[2] = nSymbolID2;
                m_slotsGame.Reels[nReelID].m_curSymbolIds[3] = nRandomSymbolID;
                // Covers the visible rows plus the extra symbols; each old object goes back to the
                // pool before its slot is refilled.
                for (int k = 0, nRowCount = m_slotsGame.Reels[nReelID].m_nReelRow + m_slotsGame.Reels[nReelID].m_nAddSymbolNums; k < nRowCount; k++)
                {
                    GameObject goSymbol = m_slotsGame.Reels[nReelID].Symbols[k];
                    SymbolObjectPool.Unspawn(goSymbol);

                    if (k == 0)
                    {
                        // Row 0 keeps the tweened clone instead of getting a fresh pooled object.
                        m_slotsGame.Reels[nReelID].Symbols[k] = goBigGame;
                    }
                    else
                    {
                        int nSymbolIdx = -1;
                        if (k == 1) nSymbolIdx = nSymbolID1;
                        else if (k == 2) nSymbolIdx = nSymbolID2;
                        else if (k == 3) nSymbolIdx = nRandomSymbolID;
                        else
                        {
                            // Rows past 3 get their own random IDs here, because the current IDs
                            // for rows 0 to 3 were already written above.
                            nSymbolIdx = UnityEngine.Random.Range(0, 11);
                            m_slotsGame.Reels[nReelID].m_curSymbolIds[k] = nSymbolIdx;
                        }

                        Symbol symbol = m_slotsGame.GetSymbol(nSymbolIdx);
                        GameObject symbolObject = SymbolObjectPool.Spawn(symbol.prfab);
                        symbolObject.transform.SetParent(m_slotsGame.Reels[nReelID].transform);
                        symbolObject.transform.localScale = Vector3.one;
                        symbolObject.transform.localPosition = m_slotsGame.Reels[nReelID].SymbolPos[k];
                        SlotsGame.instance.Reels[nReelID].Symbols[k] = symbolObject;
                    }
                }

                
                // The outside symbols are returned to the pool and the list is emptied once the
                // reel is rebuilt.
                for (int i = m_slotsGame.Reels[nReelID].m_listOutSideSymbols.Count, j = 0; j < i; j++)
                {
                    GameObject goSymbol = m_slotsGame.Reels[nReelID].m_listOutSideSymbols[j];
                    if (goSymbol != null)
                    {
                        SymbolObjectPool.Unspawn(goSymbol);
                    }
                }
                m_slotsGame.Reels[nReelID].m_listOutSideSymbols.Clear();
            });

            // True means a tween was started and the reel will be rebuilt when it ends.
            return true;
        }

        /// <summary>
        /// Runs both edge-reel slides and then schedules the win check: after 0.5 s when neither
        /// reel moves, or 1.1 s when either does. Spins stay blocked 0.5 s longer than the check
        /// delay.
        /// </summary>
        public void PlayReel0Reel4AniAndCheckWin()
        {
            float fEndTime = 0.5f;
            // Both calls are made before the test, so the right reel still slides when the left
            // one does.
            bool bLeft = PlayWildAni(0);
            bool bRight = PlayWildAni(4);
            if (bLeft || bRight)
            {
                OldLevelAudioManager.PlayRevealWild();
                fEndTime = 1.1f;
            }

            SceneSlotGame.instance.btnSpin.interactable = false;
            m_slotsGame.m_bAnimationTime = true;
            m_slotsGame.setDelaySpinTime(fEndTime + 0.5f);
            StartCoroutine(m_slotsGame.delayCallCheckWinEndFun(fEndTime));
            // Reset after use so that a later call without a new respin deck finds -100 and leaves
            // both reels still.
            m_nRespinLeftMoveValue = -100;
            m_nRespinRightMoveValue = -100;
        }
    }
}
