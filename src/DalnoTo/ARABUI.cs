/*
 * Drives a slot level's scatter pick and its sticky wild feature. AliceLevelUI highlights scatter
 * symbols on even-indexed reels and, after 2 s, opens the FreeSpinScatterSel panel. The panel puts
 * a pick marker over each scatter in AliceFunc.m_listDeckScatterKey and accepts a selection only
 * when the press and the release land on the same scatter. The release draws a random free-spin
 * type, starts it through AliceFunc.freeSpinBegin and reveals every scatter's type. After another
 * 2 s, Hide stops the scatter effects and hands flow back to SlotsGame's splash state. Separately,
 * AliceFeatureAniAndCheckWin turns each reel holding a "wildAlice" symbol into a column of sticky
 * wilds, records the reel in AliceFunc's data and defers the win check. Deck keys throughout are
 * RowCount * reel + row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace DalnoTo
{
    public class AliceLevelUI : MonoBehaviour    {
        public SlotsGame m_slotsGame = null;
        public GameObject m_goFreeSpinScatterSel = null;
        public GameObject m_goFreeSpinWinX3Logo = null;
        /// <summary>
        /// Scatter effects keyed by deck key. Dictionary.Add throws on a repeated key, so
        /// HideScatterEffect must clear this map before ShowScatterEffect runs again.
        /// </summary>
        Dictionary<int, SpineEffect>   m_mapScatterEffects = new Dictionary<int, SpineEffect>();

        void Awake()
        {
            m_goFreeSpinWinX3Logo.SetActive(false);
        }

        // Use this for initialization
        void Start()
        {
            
        }
        void OnDestroy()
        {
            // These AliceFunc flags are static and outlive this object, so they are reset here to
            // keep them from carrying into the next load of the level.
            AliceFunc.m_bCatWildReelFlag = false;
            AliceFunc.m_bShowPreFreeSpinFlag = false;
            AliceFunc.m_bUserStopSpinRevealWildSoundPlagFlag = false;
        }
        // Update is called once per frame
        void Update()
        {

        }
        /// <summary>
        /// Loads AliceFunc's saved data, which PlayAliceAni later reads and extends through
        /// m_AliceData.listStickyAliceKey, and hides the pick panel.
        /// </summary>
        public void initLevelParam()
        {

            AliceFunc.ReadAliceData();
           m_goFreeSpinScatterSel.SetActive(false);
        }

        void ShowScatterEffect()
        {
            // Steps by two, so only reels 0, 2, 4 and so on are scanned for scatters.
            for (int reel_index = 0; reel_index < m_slotsGame.Reels.Count; reel_index += 2)
            {
                for (int row_index = 0; row_index < m_slotsGame.RowCount; row_index++)
                {
                    // Deck key for this cell. For example, with RowCount 5, reel 2 row 3 gives key
                    // 13.
                    int id = m_slotsGame.RowCount * reel_index + row_index;
                    int symbolId = m_slotsGame.Deck[id];
                    SymbolType symboltype = (SymbolType)m_slotsGame.GetSymbol(symbolId).type;
                    if (symboltype != SymbolType.Scatter)
                    {
                        continue;
                    }
                    int nAliceKey = id;
                    // Only symbol views that carry a SpineEffect are animated and tracked; a
                    // scatter without one is skipped silently.
                    SpineEffect se = m_slotsGame.Reels[reel_index].Symbols[row_index].GetComponent<SpineEffect>();
                    if (se != null)
                    {
                        se.PlayActiveAnimation(true);
                        m_mapScatterEffects.Add(nAliceKey, se);
                    }
                }
            }
        }

        /// <summary>
        /// Stops every tracked scatter animation and empties the map. FreeSpinScatterSel.Hide calls
        /// this when the pick ends.
        /// </summary>
        public void HideScatterEffect()
        {
            foreach (SpineEffect  se in m_mapScatterEffects.Values)
            {
                se.StopActiveAnimation();
            }
            m_mapScatterEffects.Clear();
        }

        /// <summary>
        /// Starts the scatter highlight at once and marks the UI busy, then opens the pick panel
        /// after a 2 s delay.
        /// </summary>
        public void showFreeSpinScatterSel()
        {
            ShowScatterEffect();
            SceneSlotGame.m_bUIState = true;
            LeanTween.delayedCall(2.0f, () =>
            {
                // When the splash stage is 4, its count is zeroed and the stage advances, and
                // match lines are hidden before the panel appears.
                if (SlotsGame.instance.SplashActive == 4)
                {
                    SlotsGame.instance.SplashCount[SlotsGame.instance.SplashActive] = 0;
                    SlotsGame.instance.SplashActive++;
                    m_slotsGame.MatchLineHide(true);
                }
                SlotsGame.instance.InSplashShow = true;
                m_goFreeSpinScatterSel.SetActive(true);
                FreeSpinScatterSel freeSpinScatterSel = m_goFreeSpinScatterSel.GetComponent<FreeSpinScatterSel>();
                // Places the pick markers over the scatters listed in AliceFunc.
                freeSpinScatterSel.ShowBtnScatterPosInfo();

            });
        }
        /// <summary>
        /// Multiplies the current distance each time it is called, so the effect compounds: two
        /// calls give 4.2 × 4.2 ≈ 17.64 times the starting distance. Only reel 0 is changed.
        /// </summary>
        public void setReelRotateDistance()
        {                       
            m_slotsGame.Reels[0].MinimumRotateDistance *= 4.2f;
        }
        /// <summary>
        /// The animation flag stays set for fDelay + 5.3 s, and the effect appears at fDelay and is
        /// removed 5.3 s later, so both end together. For example, with fDelay 1 the effect shows
        /// at 1 s and the flag clears at 6.3 s.
        /// </summary>
        public void DelayPlayCatFeatureEffect(float fDelay)
        {
            setReelRotateDistance();
            m_slotsGame.m_bAnimationTime = true;
            float fTime = fDelay + 5.3f;
            LeanTween.delayedCall(fTime, () =>
                {
                    m_slotsGame.m_bAnimationTime = false;
                });

            OldLevelAudioManager.PlayFeatureAppear();
            enumEffectType effectType = enumEffectType.EnumEffectType_AliceCatFeatureEffect;
            LeanTween.delayedCall(fDelay, () =>
                {
                    EffectObj effectObj = EffectObj.CreateAndShow(Vector2.zero, effectType);
                    effectObj.delayRemoveEffect(5.3f);
                });            
        }

        /// <summary>
        /// Plays the wild slide on each reel that holds a wildAlice symbol, then schedules the win
        /// check. The wait is 0.5 s, or 1.1 s when at least one slide played with audio, and the
        /// spin delay is 0.5 s more than that (1.0 or 1.6 s).
        /// </summary>
        public void AliceFeatureAniAndCheckWin()
        {
            float fDelay = 0.5f;
            bool bRevealAudioFlag = false;
            List<int> listKeysTemp =getAliceReelKeys();
            int nCount = listKeysTemp.Count;
            for(int j = 0; j < nCount; j++)
            {
                int nKey =  listKeysTemp[j];
               // OR-accumulates the result, so a single reel that requests reveal audio is enough
               // to play it once.
               bRevealAudioFlag |=  PlayAliceAni(nKey);
            }
            listKeysTemp.Clear();
            if (bRevealAudioFlag)
            {
                OldLevelAudioManager.PlayRevealWild();
                fDelay = 1.1f;
            }
            // The spin button and animation flag are locked before the coroutine starts, so no new
            // spin can begin while the deferred win check is pending.
            SceneSlotGame.instance.btnSpin.interactable = false;
            m_slotsGame.m_bAnimationTime = true;
            m_slotsGame.setDelaySpinTime(fDelay + 0.5f);
            StartCoroutine(m_slotsGame.delayCallCheckWinEndFun(fDelay));
        }

        /// <summary>
        /// Returns at most one key per reel: the break stops at the lowest-row cell whose kind tag
        /// contains "wildAlice". Because the match is a substring test, tags such as "wildAlice3"
        /// also count.
        /// </summary>
        List<int> getAliceReelKeys()
        {
            List<int> listResult = new List<int>();
            for (int reel_index = 0; reel_index < m_slotsGame.Reels.Count; reel_index++)
            {
                for (int row_index = 0; row_index < m_slotsGame.RowCount; row_index++)
                {
                    int id = m_slotsGame.RowCount * reel_index + row_index;
                    int symbolId = m_slotsGame.Deck[id];
                    string strTag = m_slotsGame.GetSymbol(symbolId).m_strKindTag;
                    if (strTag.Contains("wildAlice"))
                    {
                        listResult.Add(id);
                        break;
                    }

                }
            }
            return listResult;
        }

        /// <summary>
        /// Returns whether reveal audio is wanted. It returns false when the reel is already
        /// sticky, and also when the wild sits on row 0 and so has no distance to travel.
        /// </summary>
        bool PlayAliceAni(int nkey)
        {
            int nReel = nkey /m_slotsGame.RowCount;
            int nRow = nkey % m_slotsGame.RowCount;
            // Row-0 key of the reel, which stands for the whole reel in the sticky list. For
            // example, with RowCount 5, key 12 is reel 2 row 2, so the sticky key is 10.
            int nStickyKey = m_slotsGame.RowCount * nReel;
            bool bExistFlag = AliceFunc.m_AliceData.listStickyAliceKey.Contains(nStickyKey);
            // A reel already in the sticky list is left untouched, and no audio is requested.
            if (bExistFlag)
            {
                Debug.Log("---PlayAliceAni-------bErrorFlag==true------: " + nkey);
                return false;
            }
            else
            {
                // Recorded before any animation, so a second call for the same reel in the same
                // pass is rejected.
                AliceFunc.m_AliceData.listStickyAliceKey.Add(nStickyKey);
            }
            bool bRererAudioFlag = true;
            float fTime = 0.36f;
            // A wild already on row 0 uses a zero-length tween, so the completion code runs
            // without a visible move.
            if (nRow == 0)
            {
                fTime = 0;
                bRererAudioFlag = false;
            }
            GameObject goSymbol = null;
            Vector3 vecDes = Vector3.zero;

            // A clone is animated while the original view is hidden. The completion handler later
            // replaces the original along with the rest of the reel.
            goSymbol = GameObject.Instantiate(m_slotsGame.Reels[nReel].Symbols[nRow]) as GameObject;
            m_slotsGame.Reels[nReel].Symbols[nRow].SetActive(false);
            goSymbol.transform.SetParent(m_slotsGame.Reels[nReel].transform);
            goSymbol.transform.localScale = Vector3.one;
            goSymbol.transform.localPosition = m_slotsGame.Reels[nReel].SymbolPos[nRow]; 
            vecDes = goSymbol.transform.localPosition;
            // Lowers the target y by nRow symbol heights. For example, row 2 with height 150 moves
            // the clone 300 units.
            vecDes.y -= nRow * m_slotsGame.m_fSymbolHeight;
            LTDescr tmpDescr = LeanTween.moveLocalY(goSymbol, vecDes.y, fTime).setEase(LeanTweenType.easeInOutQuad);
            int nDesKey = m_slotsGame.RowCount * nReel;
            // Wild ids for tags wildAlice1 to wildAlice5 are resolved up front. The loops below
            // treat the reel as five visible rows, deck keys nDesKey to nDesKey + 4, with row i
            // getting wild i.
            int[] nIDAlices = new int[] { -1, -1, -1, -1, -1};
            string[] strAlicesTag = new string[] { "wildAlice1","wildAlice2","wildAlice3","wildAlice4","wildAlice5"};
            for(int i = 0; i < 5; i++)
            {
                nIDAlices[i] =  m_slotsGame.GetSymbolIdByTypeAndKindTag(SymbolType.Wild, strAlicesTag[i]);
            }
            // On arrival, the reel is rebuilt: random ids are written under the sticky layer,
            // every view is respawned, and a wild is laid over each visible row and registered as
            // a sticky symbol.
            tmpDescr.setOnComplete(() =>
            {

                SymbolObjectPool.Unspawn(goSymbol);

                for (int i = 0; i < 5; i++)
                {
                   // Random.Range with int bounds excludes the upper bound, so the ids drawn are 0
                   // to 6.
                   int nIndex = UnityEngine.Random.Range(0, 7);
                    m_slotsGame.Deck[nDesKey + i] = nIndex;
                    m_slotsGame.Reels[nReel].m_curSymbolIds[i] = nIndex;
                }
                // Covers the visible rows plus the extra buffer symbols. Buffer entries past index
                // 4 get random ids only in m_curSymbolIds, not in the deck.
                int nTotalNum = m_slotsGame.Reels[nReel].m_nReelRow + m_slotsGame.Reels[nReel].m_nAddSymbolNums;
                for (int i = 0; i < nTotalNum; i++)
                {
                    GameObject goOldSymbol = m_slotsGame.Reels[nReel].Symbols[i];
                    SymbolObjectPool.Unspawn(goOldSymbol);
                    int symbolId = -1;
                    if(i<5)
                    {
                        symbolId =  m_slotsGame.Deck[nDesKey + i];
                    }
                    else
                    {
                      symbolId = UnityEngine.Random.Range(0, 7);
                      m_slotsGame.Reels[nReel].m_curSymbolIds[i] = symbolId;
                    }
                    Symbol symbol = m_slotsGame.GetSymbol(symbolId);
                    GameObject symbolGameObj = SymbolObjectPool.Spawn(symbol.prfab);
                    symbolGameObj.transform.SetParent(m_slotsGame.Reels[nReel].transform);
                    symbolGameObj.transform.localScale = Vector3.one;
                    symbolGameObj.transform.localPosition = m_slotsGame.Reels[nReel].SymbolPos[i];
                    SlotsGame.instance.Reels[nReel].Symbols[i] = symbolGameObj;

                    if(i < 5)
                    {
                        Symbol symbol1 = m_slotsGame.GetSymbol(nIDAlices[i]);
                        GameObject symbolGameObj1 = (GameObject)SymbolObjectPool.Spawn(symbol1.prfab);
                        // Sticky wilds are parented outside the reel and copied to the world
                        // position of the new row view, so they keep their place while the reel
                        // moves.
                        symbolGameObj1.transform.SetParent(m_slotsGame.m_goStickySymbolsDir.transform);
                        symbolGameObj1.transform.localScale = Vector3.one;
                        Vector3 vecPos = m_slotsGame.Reels[nReel].Symbols[i].transform.position;
                        symbolGameObj1.transform.position = vecPos;
                        StickySymbol stickySymbol = new StickySymbol(symbolGameObj1, SymbolType.Wild, i);
                        SlotsGame.instance.Reels[nReel].m_listStickySymbol.Add(stickySymbol);
                    }
                }
                // Symbols parked outside the reel are returned to the pool, and the list is
                // emptied so the rebuilt reel starts without leftovers.
                int nOutSideCount = m_slotsGame.Reels[nReel].m_listOutSideSymbols.Count;
                for (int i = 0; i < nOutSideCount; i++)
                {
                    GameObject go = m_slotsGame.Reels[nReel].m_listOutSideSymbols[i];
                    if (go != null)
                    {
                        SymbolObjectPool.Unspawn(go);
                    }
                }
                m_slotsGame.Reels[nReel].m_listOutSideSymbols.Clear();

            });
            // Runs immediately, before the tween finishes, so the saved data already includes this
            // reel's sticky key.
            AliceFunc.SaveAliceData();
            return bRererAudioFlag;
        }
    
    }

   /// <summary>
   /// Marker arrays are indexed by scatter order in AliceFunc.m_listDeckScatterKey, while tip
   /// objects are indexed by free-spin type (0 to 2). Each array needs three assigned objects.
   /// </summary>
   public  class FreeSpinScatterSel:MonoBehaviour
    {
        public GameObject[] m_goBottomPicks = new GameObject[3];
        public GameObject[] m_goTopPicks = new GameObject[3];
        public GameObject[] m_goFreeSpinTips = new GameObject[3];
        public  static int m_nScatterSelType = -1;
        public  Material m_NormalSpriteMaterial;
        public Material m_DarkenSpriteMaterial;
        /// <summary>
        /// Set once a selection succeeds, so Update ignores all input until Hide clears it.
        /// </summary>
        bool m_bHasSelScatter = false;
        Dictionary<int, EffectObj> m_mapScatterKeyClickDownEffect = new Dictionary<int, EffectObj>();
        /// <summary>
        /// Index of the scatter pressed on mouse down, or -1 for none. The release must land on the
        /// same index.
        /// </summary>
        int m_nSelScatterIndex = -1;
         void Awake()
        {
            for (int i = 0; i < 3; i++)
            {
                m_goBottomPicks[i].SetActive(false);
                m_goTopPicks[i].SetActive(false);
                m_goFreeSpinTips[i].SetActive(false);
            }
        }
        // Use this for initialization
        void Start()
        {        

        }
        void OnDestroy()
        {
        }
        // Update is called once per frame
        void Update()
        {
            if (m_bHasSelScatter == true)
            {
                return;
            }
            // On press, the scatter under the pointer gets a click-down effect. Its position is
            // the sum of the symbol, reel and game local positions.
            if (Input.GetMouseButtonDown(0))
            {
                Vector2 mousePosition1 = Input.mousePosition;
                int nIndex = 0;
                bool bInScatterFlag = isPointInScatter(mousePosition1, out nIndex);
                if (bInScatterFlag)
                {
                    SlotsGame slotsGame = SlotsGame.instance;
                    int nScatterKey = AliceFunc.m_listDeckScatterKey[nIndex];
                    int nReel = nScatterKey / slotsGame.RowCount;
                    int nRow = nScatterKey % slotsGame.RowCount;
                    Vector2 vec2Symbol = slotsGame.Reels[nReel].Symbols[nRow].transform.localPosition;
                    vec2Symbol += (Vector2)slotsGame.Reels[nReel].transform.localPosition;
                    vec2Symbol += (Vector2)slotsGame.transform.localPosition;
                    // Ensures at most one click-down effect per scatter while the button is held.
                    bool bKeyExistFlag = m_mapScatterKeyClickDownEffect.ContainsKey(nScatterKey);
                    if (bKeyExistFlag == false)
                    {

                        enumEffectType nType = enumEffectType.EnumEffectType_ScatterClickDown;
                        EffectObj ef = EffectObj.CreateAndShow(vec2Symbol, nType);
                        m_mapScatterKeyClickDownEffect.Add(nScatterKey, ef);
                        m_nSelScatterIndex = nIndex;
                    }
                }
            }
            
            //=========触发滑动结束事件============
            if (Input.GetMouseButtonUp(0))
            {
               
                // Every click-down effect is returned to the cache on release, wherever the
                // pointer ends up.
                foreach  (int nScatterKeyTemp in  m_mapScatterKeyClickDownEffect.Keys)
                {
                    EffectObj ef = m_mapScatterKeyClickDownEffect[nScatterKeyTemp];
                    ef.reuseCacheEffect();
                }
                m_mapScatterKeyClickDownEffect.Clear(); 

                Vector2 mousePosition1 = Input.mousePosition;
                int nIndex = 0;
                bool bInScatterFlag = isPointInScatter(mousePosition1, out nIndex);
                // A press on one scatter followed by a release on another selects nothing. The
                // stored index is cleared either way.
                if (bInScatterFlag && m_nSelScatterIndex == nIndex)
                {
                    OldLevelAudioManager.PlayFreeGamePopupPickSound();

                    m_bHasSelScatter = true;
                    
                    int nScatterKey = AliceFunc.m_listDeckScatterKey[nIndex];
                    
                    // The type is drawn from 0 to 2 independently of which scatter was clicked;
                    // the click only decides where that result is shown.
                    int nFreeSpinType = UnityEngine.Random.Range(0,3);
                    AliceFunc.freeSpinBegin(nFreeSpinType);
                    showResult(nIndex, nFreeSpinType);
                    LeanTween.delayedCall(2.0f, () =>
                        {
                            Hide();
                        });
                }
                m_nSelScatterIndex = -1;
            }
        }
        /// <summary>
        /// Rotates the assignment: the scatter at (nScatterIndex + i) mod 3 receives type
        /// (nFreeSpinType + i) mod 3. For example, index 1 with type 2 maps 1→2, 2→0 and 0→1. Only
        /// the chosen type is shown in normal material with an effect; the others are darkened. At
        /// least three scatter keys are needed.
        /// </summary>
        void showResult(int nScatterIndex, int nFreeSpinType)
        {
            SlotsGame slotsGame = SlotsGame.instance;
            Dictionary<int, int> mapScatterDesFree = new Dictionary<int, int>();
            int nScatterIndexTemp = nScatterIndex;
            int nFreeSypeTemp = nFreeSpinType;
            for(int i = 0; i < 3; i++)
            {
                nScatterIndexTemp = nScatterIndex + i > 2 ? nScatterIndex + i - 3 : nScatterIndex + i;
                nFreeSypeTemp = nFreeSpinType + i > 2 ? nFreeSpinType + i - 3 : nFreeSpinType + i;
                mapScatterDesFree.Add(nScatterIndexTemp, nFreeSypeTemp);
            }

            foreach (int nScatterIndexTemp1 in mapScatterDesFree.Keys)
            {
                int nScatterKey = AliceFunc.m_listDeckScatterKey[nScatterIndexTemp1];
                int nReel = nScatterKey / slotsGame.RowCount;
                int nRow = nScatterKey % slotsGame.RowCount;
                Vector3 vec2Symbol = slotsGame.Reels[nReel].Symbols[nRow].transform.localPosition;
                vec2Symbol += (Vector3)slotsGame.Reels[nReel].transform.localPosition;
                vec2Symbol += (Vector3)slotsGame.transform.localPosition;
                int nFree = mapScatterDesFree[nScatterIndexTemp1];
                m_goFreeSpinTips[nFree].transform.localPosition = vec2Symbol;
                m_goFreeSpinTips[nFree].transform.localScale = new Vector3(0, 0, 1);
                // Pops the tip in from scale 0 to 1 over 0.5 s.
                LeanTween.value(0, 1, 0.5f).setOnUpdate((float value) =>
                {
                    m_goFreeSpinTips[nFree].transform.localScale = new Vector3(value, value, 1.0f);
                });
                m_goFreeSpinTips[nFree].SetActive(true);
                SpriteRenderer spriteRenderer = m_goFreeSpinTips[nFree].GetComponent<SpriteRenderer>();
                if (nFree != nFreeSpinType)
                {
                    spriteRenderer.material = m_DarkenSpriteMaterial;
                }
                else
                {
                    spriteRenderer.material = m_NormalSpriteMaterial;
                    enumEffectType nType = enumEffectType.EnumEffectType_ScatterClickUp;
                    EffectObj ef = EffectObj.CreateAndShow(vec2Symbol, nType);
                    ef.delayRemoveEffect(2.0f);
                }
            }
            
        }
         /// <summary>
         /// Hit-tests the world-space pointer against a symbol-sized rectangle centred on each
         /// scatter's slot position. The comparisons are strict, so points exactly on an edge miss.
         /// The first match wins, and nIndex stays -1 on a miss.
         /// </summary>
         bool isPointInScatter(Vector2 mousePosition, out int nIndex)
        {
            // Assigning the Vector3 result to the Vector2 parameter drops z, so only x and y are
            // compared.
            mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
            SlotsGame slotsGame = SlotsGame.instance;
            int nFreeScatterCount = AliceFunc.m_listDeckScatterKey.Count;
            nIndex = -1;
            for (int i = 0; i < nFreeScatterCount; i++)
            {
                int nScatterKey = AliceFunc.m_listDeckScatterKey[i];
                int nReel = nScatterKey / slotsGame.RowCount;
                int nRow = nScatterKey % slotsGame.RowCount;
                Vector3 vec2Symbol = slotsGame.Reels[nReel].SymbolPos[nRow];
                // 计算在场景中的世界坐标
                vec2Symbol += (Vector3)slotsGame.Reels[nReel].transform.localPosition;
                vec2Symbol += (Vector3)slotsGame.transform.localPosition;
                float fSymbolLeft = vec2Symbol.x - slotsGame.m_fSymbolWidth / 2.0f;
                float fSymbolRight = vec2Symbol.x + slotsGame.m_fSymbolWidth / 2.0f;
                float fSymbolBottom = vec2Symbol.y - slotsGame.m_fSymbolHeight / 2.0f;
                float fSymbolTop = vec2Symbol.y + slotsGame.m_fSymbolHeight / 2.0f;

                bool bPointInFlag = (mousePosition.x > fSymbolLeft && mousePosition.x < fSymbolRight && mousePosition.y > fSymbolBottom && mousePosition.y < fSymbolTop);
                if (bPointInFlag)
                {
                    nIndex = i;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Resets the panel for reuse: markers and tips are hidden and every tip's material is
        /// restored to normal. It then sets splash stage 9 with its count at 1, enters the result
        /// state and clears both UI flags so the game flow can move on.
        /// </summary>
        public void Hide()
        {
            SceneSlotGame.instance.m_uiAliceLevel.HideScatterEffect();
            this.gameObject.SetActive(false);
            m_bHasSelScatter = false;
            for (int i = 0; i < 3; i++)
            {
                m_goBottomPicks[i].SetActive(false);
                m_goTopPicks[i].SetActive(false);
                m_goFreeSpinTips[i].SetActive(false);
SpriteRenderer spriteRenderer = m_goFreeSpinTips[i].GetComponent<SpriteRenderer>();
                spriteRenderer.material = m_NormalSpriteMaterial;

            }
            SlotsGame.instance.SplashCount[9] = 1;
            SlotsGame.instance.SplashActive = 9;
            SlotsGame.instance.InResult = true;
            SceneSlotGame.m_bUIState = false;

            SlotsGame.instance.InSplashShow = false;
            
        }
        /// <summary>
        /// Shows the top marker for scatters on rows 0 and 1 and the bottom marker otherwise, then
        /// restarts each marker's current animation from time 0. It expects no more than three
        /// scatter keys, one per marker slot.
        /// </summary>
        public  void  ShowBtnScatterPosInfo()
        {
            for (int i = 0; i < 3; i++)
            {
                m_goBottomPicks[i].SetActive(false);
                m_goTopPicks[i].SetActive(false);
            }

            SlotsGame slotsGame = SlotsGame.instance;
            int nCount = AliceFunc.m_listDeckScatterKey.Count;
            for (int i = 0; i < nCount;i++)
            {   
                int nScatterKey = AliceFunc.m_listDeckScatterKey[i];
                int nReel = nScatterKey / slotsGame.RowCount;
                int nRow = nScatterKey % slotsGame.RowCount;
                Vector3 vec2Symbol = slotsGame.Reels[nReel].Symbols[nRow].transform.localPosition;
               Vector3 ReelPos = slotsGame.Reels[nReel].transform.localPosition;
               Vector3 SlotGamePos = slotsGame.transform.localPosition;
                Vector3 vecPos = vec2Symbol + ReelPos + SlotGamePos;
                
                if (nRow < 2)
                {
                    m_goTopPicks[i].SetActive(true);
                    m_goTopPicks[i].transform.localPosition = vecPos;
                    Animator animator = m_goTopPicks[i].GetComponentInChildren<Animator>();
                    AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
                    // 重播整个状态，让元素动画重新开始
                    animator.Play(state.fullPathHash, 0, 0);
                }
                else
                {
                    m_goBottomPicks[i].SetActive(true);
                    m_goBottomPicks[i].transform.localPosition = vecPos;
                    Animator animator = m_goBottomPicks[i].GetComponentInChildren<Animator>();
                    AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
                    // 重播整个状态，让元素动画重新开始
                    animator.Play(state.fullPathHash, 0, 0);
                }    

            }
        }

        /// <summary>
        /// The index argument is ignored; any button press simply closes the panel.
        /// </summary>
        public void OnButtonScatterSel(int nIndex)
        {
            Hide();
        }
    }
}
