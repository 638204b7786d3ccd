/*
 * Runs the UI of one slot level. It swaps between a 3-row base layout and a 6-row free-spin layout
 * by destroying and re-instantiating a level data prefab. It also draws a coin-collect progress
 * bar from the static save data in RedHatFunc and plays LeanTween effects for flying coins, extra
 * spins and sticky symbols. Most state is shared through RedHatFunc's static fields and
 * SceneSlotGame.instance, and RedHatFunc data is saved on each mode switch and on destroy. Start
 * must cache the target positions before callers read m_posTargetLogo or m_posCurFreeSpin, and
 * initLevelParam expects m_slotsGame and the RedHatFunc parameter map to be ready.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DalnoTo;
using TMPro;

namespace DalnoTo
{
    public class RedHatLevelUI : MonoBehaviour
    {
        /// <summary>
        /// Replaced by resetSlotsGameNode with the SlotsGame of each newly instantiated level node,
        /// which is also written to SceneSlotGame.instance.
        /// </summary>
        public SlotsGame m_slotsGame;
        public GameObject m_goCollectTargetLogo;
        public GameObject m_goCurFreeSpinPos;

        /// <summary>
        /// Filled in Start from the collect logo's local position, so it stays zero until Start has
        /// run.
        /// </summary>
        [HideInInspector] public Vector2 m_posTargetLogo = Vector2.zero;
        [HideInInspector] public Vector2 m_posCurFreeSpin = Vector2.zero;
        public GameObject m_goBaseGameUI;

        public GameObject m_goCollectEnableMask;
        /// <summary>
        /// Written by InitCollectCoinEnableMask. initLevelParam passes it as the animation flag to
        /// RefreshProgress, so when collecting is disabled the bar jumps to its value instead of
        /// sliding.
        /// </summary>
        [HideInInspector] public bool m_bCollectCoinEnable = true;

        public GameObject m_goCoinProgressFullEffect;
        public GameObject m_goHitCoinEffect;
        public GameObject m_goMask3x5;
        public GameObject m_goMask6x5;

        public GameObject m_goProgressCoins;
        public Animator m_animatorProgress;
        /// <summary>
        /// Last progress fraction placed on the bar. RefreshProgress compares against it to skip
        /// repeated values, and SetCoinProgress overwrites it.
        /// </summary>
        [HideInInspector] public float m_fPreProgress = 0f;

        public GameObject m_goStickyInfoLogoDir;

        public TextMeshPro m_TMProCollectNumValue;
        public TextMeshPro m_TMProCurFreeSpinValue;

        void Awake()
        {
        }

        void Start()
        {
            // Only local positions are cached, so users of these values work in the parent's local
            // space.
            this.m_posTargetLogo = this.m_goCollectTargetLogo.transform.localPosition;
            this.m_posCurFreeSpin = this.m_goCurFreeSpinPos.transform.localPosition;
        }

        void OnDestroy()
        {
            // Persists the RedHatFunc data whenever this component is destroyed, including on
            // scene unload.
            RedHatFunc.SaveRedHatData();
        }

        public void setSlotsGame(SlotsGame slotsGame)
        {
            this.m_slotsGame = slotsGame;
        }

        /// <summary>
        /// Rebuilds the base or free UI from saved data. RedHatFunc parameters are set up before
        /// the data is read, because the saved sticky type is then used as a key into
        /// m_mapStickyBonusTypeParam.
        /// </summary>
        public void initLevelParam()
        {
            this.m_goMask3x5.SetActive(false);
            this.m_goMask6x5.SetActive(false);

            RedHatFunc.initStickyBonusTypeParams();
            RedHatFunc.ReadRedHatData();

            string strIdleAniName = this.m_animatorProgress.runtimeAnimatorController.animationClips[0].name;
            // Starts the animator's first clip at normalized time 1, its last frame.
            // RefreshProgress later restarts the same clip from 0.
            this.m_animatorProgress.Play(strIdleAniName, -1, 1f);

            int nCollectSymbolNum = RedHatFunc.m_RedHatData.nCollectedNum;
            int nStickyType = RedHatFunc.m_RedHatData.nStickyType;
            // The saved sticky type must be a key in the parameter map, or this lookup throws.
            int nNeedCollectStickyFullNum = RedHatFunc.m_mapStickyBonusTypeParam[nStickyType].nWolfFullNum;
            int nCurFreeSpinNum = RedHatFunc.m_RedHatData.nCurFreeSpin;
            this.m_TMProCurFreeSpinValue.text = nCurFreeSpinNum.ToString();

            int nInfoWolfNum = this.m_goStickyInfoLogoDir.transform.childCount;
            // Hides every info logo before showing one. nStickyType is also used as a child index,
            // so it must be below the child count.
            for (int i = 0; i < nInfoWolfNum; i++) {
                this.m_goStickyInfoLogoDir.transform.GetChild(i).gameObject.SetActive(false);
            }
            this.m_goStickyInfoLogoDir.transform.GetChild(nStickyType).gameObject.SetActive(true);

            int nReelRowCount = this.m_slotsGame.RowCount;
            // Row count picks the layout: 6 hides the base UI, 3 shows it and sets up the bar, and
            // any other count changes neither.
            if (nReelRowCount == 6)
            {
                this.m_goBaseGameUI.SetActive (false);
            } else if (nReelRowCount == 3) {
                this.m_goBaseGameUI.SetActive (true);

                this.InitCollectCoinEnableMask();

                // Example: 12 collected of a full count of 40 gives 0.3. RefreshProgress clamps
                // anything above 1.
                float fCoef = (float)nCollectSymbolNum / (float)nNeedCollectStickyFullNum;
                SceneSlotGame.instance.m_uiRedHatLevel.RefreshProgress(fCoef, this.m_bCollectCoinEnable);
            }
        }

        public void InitCollectCoinEnableMask()
        {
            int nTotalBet = SceneSlotGame.instance.m_nTotalBet;
            List<int> listTotalBets = OldLevelCommonFunc.getTotalBetList();
            int nTotalBetCount = listTotalBets.Count;
            // Threshold bet index is a quarter of the bet list length, capped at 10. With 20 bets
            // it is 5, and with 60 bets it is 15, capped to 10. An empty list makes index 0 out of
            // range.
            int nTargetIndex = nTotalBetCount / 4;
            nTargetIndex = nTargetIndex > 10 ? 10 : nTargetIndex;
            int nTargetTotalBet = listTotalBets[nTargetIndex];
            // At or above the threshold bet the mask is hidden and collecting is enabled; below it
            // the mask is shown and collecting is disabled.
            if (nTotalBet >= nTargetTotalBet) {
                this.m_goCollectEnableMask.SetActive(false);
                this.m_bCollectCoinEnable = true;
            } else {
                this.m_goCollectEnableMask.SetActive(true);
                this.m_bCollectCoinEnable = false;
            }
        }

        public void setSymbolGameObjectAlpha(GameObject go, float fAlpha)
        {
            // Only the first SpriteRenderer and the first Spine SkeletonAnimation found in the
            // children get the alpha; either may be missing.
            SpriteRenderer sp = go.GetComponentInChildren<SpriteRenderer>();
            if (sp != null)
            {
                Color color = sp.color;
                color.a = fAlpha;
                sp.color = color;
            }

            Spine.Unity.SkeletonAnimation spineAnim = go.GetComponentInChildren<Spine.Unity.SkeletonAnimation>();
            if (spineAnim != null)
            {
                Spine.Skeleton skeleton = spineAnim.Skeleton;
                skeleton.A = fAlpha;
            }
        }

        void Update()
        {
        }

        public void delayPlayFlyExtraSpinEffect(float fDelayTime, Vector2 effectPos, Vector2 curFreeSpinPos, enumEffectType extraSpinEffectType, float fTime)
        {
            // The effect is only created once the delay ends, so nothing is visible before then.
            LeanTween.delayedCall(fDelayTime, () =>
            {
                this.playFlyExtraSpinEffect(effectPos, curFreeSpinPos, extraSpinEffectType, fTime);
            });
        }

        void playFlyExtraSpinEffect(Vector2 effectPos, Vector2 curFreeSpinPos, enumEffectType extraSpinEffectType, float fTime)
        {
            EffectObj effectObj = EffectObj.CreateAndShow(effectPos, extraSpinEffectType);
            LTDescr tweenFlyExtraSpinEffect = LeanTween.move(effectObj.m_effectGo, curFreeSpinPos, fTime);
            tweenFlyExtraSpinEffect.setOnComplete(() =>
            {
                // The free-spin count is read when the flight ends, not when it starts, so changes
                // made during the flight are shown.
                string strCurFreeSpinNum = RedHatFunc.m_RedHatData.nCurFreeSpin.ToString();
                SceneSlotGame.instance.m_uiRedHatLevel.m_TMProCurFreeSpinValue.text = strCurFreeSpinNum;
                effectObj.reuseCacheEffect();
            });
        }

        /// <summary>
        /// Timeline: for 1 s the coin sits at effectPos, showing a "+N" badge when nExtraSpins is
        /// positive. It then shrinks to 0.7 over 0.6 s while moving to desPos over 0.7 s. On
        /// arrival the effect goes back to the cache and the collect logo pulses to 1.1 and back,
        /// 0.1 s each way.
        /// </summary>
        public void playFlyCoinEffect(Vector2 effectPos, Vector2 desPos, int nExtraSpins)
        {
            enumEffectType effectType = enumEffectType.EnumEffectType_RedHatFlyCoinEffect;
            EffectObj effectObj = null;
            bool bHasExtraSpinsFlag = false;
            if (nExtraSpins > 0)
            {
                bHasExtraSpinsFlag = true;
            }

            GameObject goEffect = null;
            GameObject goExtraSpin = null;
            GameObject goTextMeshProAddFreeSpin = null;
            TextMeshPro textMeshProAddFreeSpin = null;
            effectObj = EffectObj.CreateAndShow(effectPos, effectType);
            if (bHasExtraSpinsFlag)
            {
                goEffect = effectObj.m_effectGo;
                // These child paths must exist inside the effect prefab, or Find returns null and
                // the .gameObject access throws.
                goExtraSpin = goEffect.transform.Find("coineffectAni/coin/goExtraSpin").gameObject;
                goTextMeshProAddFreeSpin = goExtraSpin.transform.Find("TextMeshProAddFreeSpin").gameObject;
                textMeshProAddFreeSpin = goTextMeshProAddFreeSpin.GetComponent<TextMeshPro>();

                goExtraSpin.SetActive(true);
                textMeshProAddFreeSpin.text = "+" + nExtraSpins.ToString();
            }

            LeanTween.delayedCall(1.0f, () =>
            {
                if (bHasExtraSpinsFlag)
                {
                    goExtraSpin.SetActive(false);
                    // The badge is cleared before the flight so that a cached effect reused later
                    // starts without it.
                    textMeshProAddFreeSpin.text = string.Empty;
                }
                LeanTween.scale(effectObj.m_effectGo, new Vector3(0.7f, 0.7f, 1.0f), 0.6f);
                LTDescr tweenFlyCoinEffect = LeanTween.move(effectObj.m_effectGo, desPos, 0.7f);
                tweenFlyCoinEffect.setOnComplete(() =>
                    {
                        effectObj.reuseCacheEffect();

                        LTDescr tweenPlayScale = LeanTween.scale(this.m_goCollectTargetLogo, new Vector3(1.1f, 1.1f, 1.0f), 0.1f);
                        tweenPlayScale.setOnComplete(() =>
                            {
                                LeanTween.scale(this.m_goCollectTargetLogo, new Vector3(1.0f, 1.0f, 1.0f), 0.1f);
                            });
                    });
            });
        }

        public void delayPlayHitCoinEffect(float fDelayTime)
        {
            LeanTween.delayedCall(fDelayTime, () =>
            {
                this.m_goHitCoinEffect.SetActive(true);
            });
            // The hit effect stays visible for 0.6 s after the delay.
            LeanTween.delayedCall(fDelayTime + 0.6f, () =>
            {
                this.m_goHitCoinEffect.SetActive(false);
            });
        }

        public void delayPlayProgressFullEffect(float fDelayTime)
        {
            LeanTween.delayedCall(fDelayTime, () =>
            {
                this.m_goCoinProgressFullEffect.SetActive(true);
            });
            // The full-progress effect stays visible for 3 s after the delay.
            LeanTween.delayedCall(fDelayTime + 3.0f, () =>
            {
                this.m_goCoinProgressFullEffect.SetActive(false);
            });
        }

        /// <summary>
        /// Returns to the base game. A total bet below 10 counts as bFreeSpinBaseEnable, and in
        /// that case progress is not reset, the data is not saved and initLevelParam is skipped.
        /// </summary>
        public void FreeGameToBaseGame()
        {
            // clear sticky cache 
            RedHatFunc.m_RedHatData.listStickyWildKey.Clear();

            bool bFreeSpinBaseEnable = false;
            if (SceneSlotGame.instance.m_nTotalBet < 10) {
                bFreeSpinBaseEnable = true;
            }

            this.resetSlotsGameNode(false);
            // A full collect is consumed here: the bet and spin totals are zeroed, the flag is
            // cleared and the bar is set back to 0 without animation.
            if (RedHatFunc.m_RedHatData.bFullCollectSymbolFlag && !bFreeSpinBaseEnable)
            {
                RedHatFunc.m_RedHatData.fAllSpinTotalBets = 0.0;
                RedHatFunc.m_RedHatData.nAllSpinNum = 0;
                RedHatFunc.m_RedHatData.bFullCollectSymbolFlag = false;
                m_slotsGame.TotalBetSet();

                this.SetCoinProgress(0.0f);
            }
            this.m_goBaseGameUI.SetActive(true);
            if (!bFreeSpinBaseEnable) {
                RedHatFunc.SaveRedHatData();
                // The total bet is restored before initLevelParam because
                // InitCollectCoinEnableMask compares against m_nTotalBet.
                SceneSlotGame.instance.m_nTotalBet = OldLevelCommonFunc.GetCurTotalBet();
                this.initLevelParam ();
            }
        }

        public void BaseGameToFreeGame()
        {
            // The free-spin node is built first, so the RowCount used to decode keys below comes
            // from the new game.
            this.resetSlotsGameNode(true);
            bool bFreeSpinBaseEnable = false;
            if (SceneSlotGame.instance.m_nTotalBet < 10) {
                bFreeSpinBaseEnable = true;
            }

            // After a full collect, the sticky keys of the current bonus parameter are placed
            // directly and the flag is cleared so they are placed only once.
            if (RedHatFunc.m_bCollectFullNeedSticky) {
                RedHatFunc.m_bCollectFullNeedSticky = false;
                StickyBonusTypeParam stickyBonusParam = RedHatFunc.m_stickyBonusParam;
                List<int> liststickyKeys = stickyBonusParam.listStickyKeys;
                for (int i = 0; i < liststickyKeys.Count; i++) {
                    int nNerKey = liststickyKeys [i];

                    // A key packs column and row as column * RowCount + row. With RowCount 6, key
                    // 14 gives x 2 and y 2.
                    int x = nNerKey / this.m_slotsGame.RowCount;
                    int y = nNerKey % this.m_slotsGame.RowCount;
                    RedHatFunc.stickyWolf (x, y, false);
                }
            } else {
                int nSymbolKeyCount = RedHatFunc.m_listNeedStickySymbolKey.Count;
                for (int i = 0; i < nSymbolKeyCount; i++)
                {
                    int nNerKey = RedHatFunc.m_listNeedStickySymbolKey[i];

                    int x = nNerKey / this.m_slotsGame.RowCount;
                    int y = nNerKey % this.m_slotsGame.RowCount;

                    // At a low bet the symbols become sticky at once; otherwise each one plays the
                    // animated scatter-to-sticky change.
                    if (bFreeSpinBaseEnable) {
                        RedHatFunc.stickyWolf (x, y, false);
                    } else {
                        this.ScatterChangeToStickyWolf (x, y);
                    }
                }
                // The pending list is emptied so the next free game does not place these symbols
                // again.
                RedHatFunc.m_listNeedStickySymbolKey.Clear();
            }

            this.m_goBaseGameUI.SetActive(false);
            RedHatFunc.SaveRedHatData();
        }

        /// <summary>
        /// Plays the scatter-to-sticky effect at a symbol and hands the conversion to a SlotsGame
        /// coroutine delayed by 1.4 s. The position adds the reel's local position, the symbol's
        /// local position and the slots game's local x and y.
        /// </summary>
        public void ScatterChangeToStickyWolf(int x, int y)
        {
            RedHatFunc.m_bHasScatterNeedStickyWolf = true;

            Vector2 symbolPos = this.m_slotsGame.Reels[x].transform.localPosition;
            Vector2 firstSymbolPos = this.m_slotsGame.Reels[x].Symbols[y].transform.localPosition;
            Vector2 finalSymbolPos = symbolPos + firstSymbolPos + new Vector2(this.m_slotsGame.transform.localPosition.x,this.m_slotsGame.transform.localPosition.y);
            float fOrderZ = LevelCommonFunctions.getSymbolOrderZ(x, y, false);
            enumEffectType effectType = enumEffectType.EnumEffectType_RedHatScatterToStickyEffect;
            EffectObj effectObj = null;
            effectObj = EffectObj.CreateAndShow(finalSymbolPos, effectType);
            // Re-sets the position to add the symbol's z order, which CreateAndShow's 2D position
            // does not carry.
            effectObj.m_effectGo.transform.localPosition = new Vector3(finalSymbolPos.x, finalSymbolPos.y, fOrderZ);
            this.m_slotsGame.m_bCoinAniTimeFlag = true;      
            this.StartCoroutine (this.m_slotsGame.delayRedHatChangeScatterToStickyWolf (1.4f, x, y, effectObj));
        }

        public void delayRefreshProgress(float fTime, float fCoef)
        {
            LeanTween.delayedCall(fTime, () =>
            {
                this.RefreshProgress(fCoef);
            });
        }

        /// <summary>
        /// Moves the coin bar to a fraction of its length. x is -910 + 684 * fraction, so 0 gives
        /// -910, 0.5 gives -568 and 1 gives -226. Only the upper bound is clamped.
        /// </summary>
        public void RefreshProgress(float fCoef, bool bAniEnable = true)
        {
            if (fCoef > 1.0f)
            {
                fCoef = 1.0f;
            }

            // Values within 0.00001 of the last shown fraction are ignored, so neither the tween
            // nor the animation restarts.
            if (Mathf.Abs(fCoef - this.m_fPreProgress) < 0.00001)
            {
                return;
            }

            Vector3 pos = this.m_goProgressCoins.transform.localPosition;
            if (bAniEnable == false)
            {
                pos.x = -910.0f + 684.0f * fCoef;
                this.m_goProgressCoins.transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
                this.m_fPreProgress = fCoef;
                return;
            }

            float fTime = 0.6f;
            // pos is captured by the closure, so y and z keep their values from when the call was
            // made while x follows the tween over 0.6 s.
            LeanTween.value(this.m_fPreProgress, fCoef, fTime).setOnUpdate((float value) =>
            {
                pos.x = -910.0f + 684.0f * value;
                this.m_goProgressCoins.transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
            });
            // The stored fraction becomes the target at once, so a call made during the tween
            // starts the next slide from this target.
            this.m_fPreProgress = fCoef;

            LeanTween.delayedCall(0.2f, () =>
            {
                // 0.2 s into the slide the first animator clip restarts from its beginning.
                string strIdleAniName = this.m_animatorProgress.runtimeAnimatorController.animationClips[0].name;
                this.m_animatorProgress.Play(strIdleAniName, -1, 0f);
            });
        }

        /// <summary>
        /// Same position mapping as RefreshProgress, but it is applied at once with no tween and no
        /// equality check.
        /// </summary>
        public void SetCoinProgress(float fCoef)
        {
            if (fCoef > 1.0f)
            {
                fCoef = 1.0f;
            }

            Vector3 pos = this.m_goProgressCoins.transform.localPosition;
            pos.x = -910.0f + 684.0f * fCoef;
            this.m_goProgressCoins.transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
            this.m_fPreProgress = fCoef;
        }

        /// <summary>
        /// Replaces the level node with the 6x5 or 3x5 prefab. Sticky symbols are cleared on the
        /// old game before it is destroyed.
        /// </summary>
        public void resetSlotsGameNode(bool bFreeSpinFlag)
        {
            this.m_slotsGame.resetStickySymbols();

            GameObject existingObj = GameObject.Find("NewGameNode/LevelInfo/SlotsDataInfo/LevelData");
            if (existingObj != null)
            {
                // The old node is detached first because Destroy only runs at the end of the
                // frame. Otherwise it would still sit under SlotsDataInfo named LevelData next to
                // the new node.
                existingObj.transform.SetParent(null);
                GameObject.Destroy(existingObj);
            }

            string strLevelDataName = string.Empty;
            if (bFreeSpinFlag)
            {
                strLevelDataName = "LevelData_6x5";
            }
            else
            {
                strLevelDataName = "LevelData_3x5";
            }

            GameObject levelDataObj = null;

            string levelID = OldLevelCommonFunc.m_strThemeKey;
            string levelPath = OldLevelCommonFunc.GetLevelPathByName(levelID);

            // levelPath is concatenated directly, so it must already end with its separator.
            string strResPath = "Assets/" + levelPath + strLevelDataName + ".prefab";

            GameObject prefab = OldLevelCommonFunc.CallLuaLoadAssetFromAssetBundle(strResPath);
            if (prefab != null)
            {
                levelDataObj = GameObject.Instantiate(prefab);
            }

            GameObject parent = GameObject.Find("NewGameNode/LevelInfo/SlotsDataInfo");
            levelDataObj.transform.SetParent(parent.transform, false);
            // The new node is given the fixed name so the next reset's Find locates it.
            levelDataObj.name = "LevelData";

            this.m_slotsGame = levelDataObj.GetComponent<SlotsGame>();
            // A new array of 11 zeroed splash counters is created for each node.
            this.m_slotsGame.SplashCount = new int[11];
            Array.Clear(this.m_slotsGame.SplashCount, 0, this.m_slotsGame.SplashCount.Length);
            // The scene-wide reference is updated so other code uses the new game.
            SceneSlotGame.instance.m_slotsGame = this.m_slotsGame;

            this.m_slotsGame.initPositionParam();
            this.m_slotsGame.initReelBGPosition();

            // Simulation runs use the return-rate type from RedHatFunc; otherwise the normal type
            // is used.
            if(RedHatFunc.m_bSimulationFlag)
            {
                this.m_slotsGame.m_enumReturnRateType = RedHatFunc.m_enumSimuType;
            }
            else
            {
                this.m_slotsGame.m_enumReturnRateType = enumReturnRateTYPE.enumReturnType_Normal;
            }
            ChoiceCommonFunc.CreateChoice();
            // Callback listeners are registered again after the new choice is created, then the
            // game is marked in-result with no splash active.
            SceneSlotGame.instance.initCallBackListener(true);
            this.m_slotsGame.InResult = true;
            this.m_slotsGame.SplashActive = 0;
        }
    }
}
