/*
 * Lets the player choose the sticky wild symbol type before free spins, and records the choice in
 * a static field that PixieFunc reads. Show swaps this selector in for the SlotsDataInfo panel and
 * sets the UI-busy flag. A button press stores one of four types and calls Hide. Hide restores the
 * panel, switches to free-game music, opens the free-spin UI and moves the splash sequence on to
 * its next step. initWildPixieSymbolType picks a type at random instead of waiting for the player.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DalnoTo
{
    public class FreeSpinWildSel : MonoBehaviour
    {
        public static FreeSpinWildSel instance;
        public GameObject m_goSlotsDataInfo;

        private SlotsGame m_slotsGame;

        /// <summary>
        /// Static, so the last selection persists across instances and is shared with PixieFunc.
        /// NullType means nothing has been chosen yet.
        /// </summary>
        public static SymbolType m_sCurSelWildSymType = SymbolType.NullType;

        /// <summary>
        /// Range(0, 4) on ints returns 0 to 3, so every case of the switch overwrites the Big4A_1
        /// preset. Each of the four types has an equal one-in-four chance.
        /// </summary>
        public static SymbolType initWildPixieSymbolType()
        {
            m_sCurSelWildSymType = SymbolType.Big4A_1;
            int nValue = UnityEngine.Random.Range(0, 4);
            switch (nValue)
            {
                case 0:
                    m_sCurSelWildSymType = SymbolType.Big4C_1;
                    break;
                case 1:
                    m_sCurSelWildSymType = SymbolType.Big4D_1;
                    break;
                case 2:
                    m_sCurSelWildSymType = SymbolType.Big4B_1;
                    break;
                case 3:
                    m_sCurSelWildSymType = SymbolType.Big4A_1;
                    break;
            }
            return m_sCurSelWildSymType;
        }

        void Awake()
        {
            instance = this;
            this.gameObject.SetActive(true);
            // Falls back to a scene-wide lookup by name when the inspector leaves the field
            // unassigned.
            if(m_goSlotsDataInfo == null)
            {
                m_goSlotsDataInfo = GameObject.Find("SlotsDataInfo");
            }
        }

        // Use this for initialization
        void Start()
        {
            // The data panel stays hidden while the selector is showing. Hide turns it back on.
            m_goSlotsDataInfo.SetActive(false);
        }
	
        // Update is called once per frame
        void Update()
        {	
	
        }
        public void Hide()
        {
            this.gameObject.SetActive(false);
            m_goSlotsDataInfo.SetActive(true);
            SceneSlotGame.m_bUIState = false;
            SlotsGame.instance.m_bInSplashShowAllWinLines = false;
            OldLevelAudioManager.LoadFreeGameMusic();
            SceneSlotGame.instance.ShowFreeSpinUI(true);            
            // Clears the counter of the splash step that just finished, then advances SplashActive
            // so the next step runs.
            SlotsGame.instance.SplashCount[SlotsGame.instance.SplashActive] = 0;
            SlotsGame.instance.SplashActive++;
            SlotsGame.instance.InSplashShow = false;
        }
        public void Show()
        {
            this.gameObject.SetActive(true);
            m_goSlotsDataInfo.SetActive(false);
            SceneSlotGame.m_bUIState = true;
        }

        /// <summary>
        /// Uses the same index-to-type mapping as initWildPixieSymbolType. An index outside 0 to 3
        /// keeps the previous selection but still closes the panel.
        /// </summary>
        public void OnButtonPixieSel(int nIndex)
        {
            switch (nIndex)
            {
                case 0:
                    m_sCurSelWildSymType = SymbolType.Big4C_1;
                    break;
                case 1:
                    m_sCurSelWildSymType = SymbolType.Big4D_1;
                    break;
                case 2:
                    m_sCurSelWildSymType = SymbolType.Big4B_1;
                    break;
                case 3:
                    m_sCurSelWildSymType = SymbolType.Big4A_1;
                    break;
            }
            Hide();
        }
    }
}
