using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace DalnoTo
{
    /// <summary>
    /// The Arab jackpot pick, opened by a full gem meter: each pick turns over a gem, and the first
    /// gem found three times wins its jackpot. The won type is drawn when the game opens.
    /// </summary>
    public class ArabBonusGame : MonoBehaviour
    {
        // The items, each Button's onClick wired to OnItemClick(index), and their labels.
        public Button[] m_btnItems;
        public TextMeshProUGUI[] m_textItems;
        public TextMeshProUGUI m_textTip;

        private List<int> m_listPicks = new List<int>();
        private int m_nPickNum = 0;
        private ArabBonusType m_enumWinType = ArabBonusType.enumArabBonusType_Minor;

        // Weights of Minor, Major and Grand, out of 100.
        public static int[] BONUSTYPE_WEIGHTS = { 80, 17, 3 };

        /// <summary>
        /// Draws the won type. win is that jackpot in simulation units: the simulation plays a bet
        /// of 1 in the Low bet tier, which takes the bet as a tenth of the max bet.
        /// </summary>
        public static ArabBonusType getArabBonusValueType(out float win)
        {
            int nRandom = Random.Range(0, 100);
            if (nRandom < BONUSTYPE_WEIGHTS[0])
            {
                win = 10 * ArabLevelUI.m_fMinorCoef;
                return ArabBonusType.enumArabBonusType_Minor;
            }
            if (nRandom < BONUSTYPE_WEIGHTS[0] + BONUSTYPE_WEIGHTS[1])
            {
                win = 10 * ArabLevelUI.m_fMajorCoef;
                return ArabBonusType.enumArabBonusType_Major;
            }
            win = 10 * ArabLevelUI.m_fGrandCoef;
            return ArabBonusType.enumArabBonusType_Grand;
        }

        /// <summary>
        /// The order the picks turn over, whichever items are clicked: every other type at most
        /// twice and the won type twice, shuffled, then the won type a third time.
        /// </summary>
        public static List<int> getPickList(int nWinType, int[] arrTypes)
        {
            List<int> listPicks = new List<int>();
            foreach (int nType in arrTypes)
            {
                int nNum = nType == nWinType ? 2 : Random.Range(0, 3);
                for (int i = 0; i < nNum; i++)
                {
                    listPicks.Add(nType);
                }
            }
            for (int i = listPicks.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                int nTemp = listPicks[i];
                listPicks[i] = listPicks[j];
                listPicks[j] = nTemp;
            }
            listPicks.Add(nWinType);
            return listPicks;
        }

        public void initBonusParams()
        {
            float fWin;
            m_enumWinType = getArabBonusValueType(out fWin);
            int[] arrTypes = { (int)ArabBonusType.enumArabBonusType_Minor, (int)ArabBonusType.enumArabBonusType_Major,
                (int)ArabBonusType.enumArabBonusType_Grand };
            m_listPicks = getPickList((int)m_enumWinType, arrTypes);
            m_nPickNum = 0;

            for (int i = 0; i < m_btnItems.Length; i++)
            {
                m_btnItems[i].interactable = true;
                m_textItems[i].text = string.Empty;
            }
            m_textTip.text = "PICK GEMS";
        }

        public void OnItemClick(int nIndex)
        {
            if (m_nPickNum >= m_listPicks.Count || !m_btnItems[nIndex].interactable)
            {
                return;
            }
            m_btnItems[nIndex].interactable = false;

            ArabBonusType enumType = (ArabBonusType)m_listPicks[m_nPickNum];
            m_nPickNum++;
            m_textItems[nIndex].text = getTypeName(enumType);

            OldLevelAudioManager.PlayBonusGamePickItem();
            Vector2 vecPos = m_btnItems[nIndex].transform.localPosition;
            EffectObj effectClick = EffectObj.CreateAndShow(vecPos, enumEffectType.EnumEffectType_ArabBonusGameGemClick);
            effectClick.delayRemoveEffect(1.0f);
            enumEffectType effectType = enumEffectType.EnumEffectType_ArabMinorGem;
            if (enumType == ArabBonusType.enumArabBonusType_Grand)
            {
                effectType = enumEffectType.EnumEffectType_ArabGrandGem;
            }
            else if (enumType == ArabBonusType.enumArabBonusType_Major)
            {
                effectType = enumEffectType.EnumEffectType_ArabMajorGem;
            }
            EffectObj effectGem = EffectObj.CreateAndShow(vecPos, effectType);
            effectGem.delayRemoveEffect(2.0f);

            if (m_nPickNum < m_listPicks.Count)
            {
                return;
            }

            // The third gem of a kind ends the game: the won type is shown, then the level UI pays it.
            for (int i = 0; i < m_btnItems.Length; i++)
            {
                m_btnItems[i].interactable = false;
            }
            m_textTip.text = getTypeName(m_enumWinType) + " WON";
            OldLevelAudioManager.PlayBonusGameEnd();
            LeanTween.delayedCall(2.0f, () =>
            {
                this.gameObject.SetActive(false);
                SceneSlotGame.instance.m_uiArabLevel.m_ArabBonusGameEndCallback.Invoke((int)m_enumWinType);
            });
        }

        string getTypeName(ArabBonusType enumType)
        {
            if (enumType == ArabBonusType.enumArabBonusType_Grand)
            {
                return "GRAND";
            }
            if (enumType == ArabBonusType.enumArabBonusType_Major)
            {
                return "MAJOR";
            }
            return "MINOR";
        }
    }
}
