using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace DalnoTo
{
    /// <summary>
    /// The Ocean pick, opened by the bonus symbols: each pick turns over a jackpot, and the first
    /// one found three times is won. The won type is drawn when the game opens.
    /// </summary>
    public class OceanBonusGame : MonoBehaviour
    {
        // The items, each Button's onClick wired to OnItemClick(index), and their labels.
        public Button[] m_btnItems;
        public TextMeshProUGUI[] m_textItems;
        public TextMeshProUGUI m_textTip;

        private List<int> m_listPicks = new List<int>();
        private int m_nPickNum = 0;
        private OceanBonusType m_enumWinType = OceanBonusType.enumOceanBonusType_Mini;

        // Weights of Mini, Minor, Major and Grand, out of 100.
        public static int[] BONUSTYPE_WEIGHTS = { 60, 28, 10, 2 };
        static string[] BONUSTYPE_NAMES = { "MINI", "MINOR", "MAJOR", "GRAND" };

        public void initBonusParams()
        {
            int nRandom = Random.Range(0, 100);
            int nWinType = 0;
            while (nRandom >= BONUSTYPE_WEIGHTS[nWinType])
            {
                nRandom -= BONUSTYPE_WEIGHTS[nWinType];
                nWinType++;
            }
            m_enumWinType = (OceanBonusType)nWinType;
            m_listPicks = ArabBonusGame.getPickList(nWinType, new int[] { 0, 1, 2, 3 });
            m_nPickNum = 0;

            for (int i = 0; i < m_btnItems.Length; i++)
            {
                m_btnItems[i].interactable = true;
                m_textItems[i].text = string.Empty;
            }
            m_textTip.text = "PICK SHELLS";
        }

        public void OnItemClick(int nIndex)
        {
            if (m_nPickNum >= m_listPicks.Count || !m_btnItems[nIndex].interactable)
            {
                return;
            }
            m_btnItems[nIndex].interactable = false;
            m_textItems[nIndex].text = BONUSTYPE_NAMES[m_listPicks[m_nPickNum]];
            m_nPickNum++;
            OldLevelAudioManager.PlayBonusGamePickItem();

            if (m_nPickNum < m_listPicks.Count)
            {
                return;
            }

            // The third of a kind ends the game: the won type is shown, then the level UI pays it.
            for (int i = 0; i < m_btnItems.Length; i++)
            {
                m_btnItems[i].interactable = false;
            }
            m_textTip.text = BONUSTYPE_NAMES[(int)m_enumWinType] + " WON";
            OldLevelAudioManager.PlayBonusGameEnd();
            LeanTween.delayedCall(2.0f, () =>
            {
                this.gameObject.SetActive(false);
                SceneSlotGame.instance.m_uiOceanLevel.m_OceanBonusGameEndCallback.Invoke((int)m_enumWinType);
            });
        }
    }
}
