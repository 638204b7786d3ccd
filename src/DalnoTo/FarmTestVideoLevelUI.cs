/*
 * Sets up and runs a test-video slot level. InitFarmTestVideo hides the top and bottom game bars,
 * builds the jackpot counter that is bound to the jackpot text, and fixes the total bet at 1.
 * playTestEffect runs timed highlight, big-win and Spine effects through LeanTween, and
 * GetDeck_TestVideo returns a full deck that switches between symbol IDs 5 and 0 on each call.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;
namespace DalnoTo
{
    public class FarmTestVideoLevelUI : MonoBehaviour
    {
        public SlotsGame m_slotsGame;
        [HideInInspector]
        public GameObject m_goTopUI;
        [HideInInspector]
        public GameObject m_goBottomUI;

        public TextMeshProUGUI m_textJackPotValue;
        [HideInInspector]
        public SlotsNumber m_SlotsNumberJackPotValue;
        public GameObject m_goBigWinEffect;
        public GameObject m_goHighLightAni;

        /// <summary>
        /// Holds the symbol ID the next GetDeck_TestVideo call will not use; the starting value of
        /// -1 makes the first call use 5.
        /// </summary>
        [HideInInspector]
        public int m_nPreSymbolID = -1;
        // Use this for initialization
        void Awake()
        {

        }
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
        //----------为了SlotsMaina 中update UI而定义的函数。--------------
        public void updateSlotsNumber() {
            m_SlotsNumberJackPotValue.Update();
        }
        public void InitFarmTestVideo() {
            //--------视频测试关卡-----没有底部栏和顶部栏------
            string strTopUI = "UICanvas/GameUI/Top";
            string strBottomUI = "UICanvas/GameUI/Bottom";
            // GameObject.Find only finds active objects, so both bars must be active when this
            // runs, or the SetActive calls below throw on null.
            m_goTopUI = GameObject.Find(strTopUI);
            m_goBottomUI = GameObject.Find(strBottomUI);
            m_goTopUI.SetActive(false);
            m_goBottomUI.SetActive(false);

            m_SlotsNumberJackPotValue = new SlotsNumber("N0", 0, 10000000000, 0, 0.01f);
            m_SlotsNumberJackPotValue.AddUIText(m_textJackPotValue);
            m_SlotsNumberJackPotValue.End(265839000);
            m_SlotsNumberJackPotValue.ChangeTo(900000000, 10000000);
            m_goBigWinEffect.SetActive(false);
            m_goHighLightAni.SetActive(false);
            SceneSlotGame.instance.m_nTotalBet = 1;
        }
        /// <summary>
        /// Starts three independent timers. With ftime 2, the highlight shows from 0 to 2 s and the
        /// big-win effect from 0.5 to 3.5 s; an ftime below 0.5 hides the highlight before the big
        /// win appears.
        /// </summary>
        public void playTestEffect(float ftime) {
            m_goHighLightAni.SetActive(true);
            LeanTween.delayedCall(0.5f, () => {
                OldLevelAudioManager.HandleAllReelStopAudioBaseGame(0.1f, false);
                m_goBigWinEffect.SetActive(true);
            });

            TestVideoFunc.PlayDeckSpineEffect();

            LeanTween.delayedCall(ftime, () => {
                TestVideoFunc.stopAllSpineEffect();
                m_goHighLightAni.SetActive(false);
            });
            LeanTween.delayedCall(3.5f, () => {
                m_goBigWinEffect.SetActive(false);
            });
        }

        /// <summary>
        /// Every cell gets the same ID, added reel by reel. From -1 the calls return all 5s, then
        /// all 0s, and so on; 5 reels of 3 rows give 15 entries.
        /// </summary>
        public List<int> GetDeck_TestVideo() {
            List<int> lstIndex = new List<int>();
            int nCurVal = m_nPreSymbolID;
            if (nCurVal == 5)
            {
                m_nPreSymbolID = 0;
            }
            else
            {
                m_nPreSymbolID = 5;
            }
            for (int i = 0; i < m_slotsGame.Reels.Count; i++)
            {
                for (int j = 0; j < m_slotsGame.RowCount; j++)
                {
                    if (nCurVal == 5)
                    {
                        lstIndex.Add(0);
                    }
                    else
                    {
                        lstIndex.Add(5);
                    }
                    
                }
            }
            return lstIndex;
        }
    }
}
