/*
 * Keeps a clamped double that, when given a new target, moves from its current value toward it
 * over a set time and writes each step to every registered text. ChangeTo and ChangeDelta start a
 * roll, Update advances it by the frame time, and End snaps to a value and stops. Texts are
 * written only by End or by Update while rolling, so a newly added text keeps its own content
 * until one of them runs.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using TMPro;

namespace DalnoTo
{
    /// <summary>
    /// A number that rolls to its target over a time and is shown on its texts with m_strFormat.
    /// It moves only when its owner calls Update, once per frame. Values are clamped to
    /// [m_dMin, m_dMax]; a time of 0 or less jumps.
    /// </summary>
    public class SlotsNumber
    {
        string m_strFormat;
        double m_dMin;
        double m_dMax;
        float m_fDefaultTime;

        double m_dCurValue;
        double m_dStartValue;
        double m_dTargetValue;
        float m_fTime;
        float m_fElapsed;
        bool m_bRolling = false;
        // With it the roll is linear, so it keeps pace with its time; without it the roll eases out.
        bool m_bTimeEndFlag = false;

        List<TMP_Text> m_listTexts = new List<TMP_Text>();

        public SlotsNumber(string strFormat, double dMin, double dMax, double dStart, float fDefaultTime)
        {
            m_strFormat = strFormat;
            m_dMin = dMin;
            m_dMax = dMax;
            m_fDefaultTime = fDefaultTime;
            m_dCurValue = Clamp(dStart);
            m_dStartValue = m_dCurValue;
            m_dTargetValue = m_dCurValue;
        }

        public void AddUIText(TextMeshPro text)
        {
            m_listTexts.Add(text);
        }

        public void AddUIText(TextMeshProUGUI text)
        {
            m_listTexts.Add(text);
        }

        public void SetTimeEndFlag(bool bFlag)
        {
            m_bTimeEndFlag = bFlag;
        }

        public void ChangeTo(double dValue)
        {
            ChangeTo(dValue, m_fDefaultTime);
        }

        public void ChangeTo(double dValue, float fTime)
        {
            m_dTargetValue = Clamp(dValue);
            if (fTime <= 0)
            {
                End(m_dTargetValue);
                return;
            }
            // Starting from the current shown value lets a retarget mid-roll carry on from where
            // the number is, without jumping back to the old start.
            m_dStartValue = m_dCurValue;
            m_fTime = fTime;
            m_fElapsed = 0;
            m_bRolling = true;
        }

        public void ChangeDelta(double dDelta)
        {
            // The delta is added to the target, not the shown value: two quick +10 calls from 0
            // aim at 20 even if the first roll is unfinished.
            ChangeTo(m_dTargetValue + dDelta, m_fDefaultTime);
        }

        public void ChangeDelta(double dDelta, float fTime)
        {
            ChangeTo(m_dTargetValue + dDelta, fTime);
        }

        public void End(double dValue)
        {
            m_dCurValue = Clamp(dValue);
            m_dStartValue = m_dCurValue;
            m_dTargetValue = m_dCurValue;
            m_bRolling = false;
            ShowValue();
        }

        public void Update()
        {
            if (!m_bRolling)
            {
                return;
            }
            m_fElapsed += Time.deltaTime;
            // Finishing through End lands exactly on the target and keeps the rate from passing 1.
            if (m_fElapsed >= m_fTime)
            {
                End(m_dTargetValue);
                return;
            }
            double dRate = m_fElapsed / m_fTime;
            if (!m_bTimeEndFlag)
            {
                // Ease-out curve: at half time the rate 0.5 becomes 1 - 0.25 = 0.75, so a roll
                // from 0 to 100 shows 75.
                dRate = 1 - (1 - dRate) * (1 - dRate);
            }
            m_dCurValue = m_dStartValue + (m_dTargetValue - m_dStartValue) * dRate;
            ShowValue();
        }

        double Clamp(double dValue)
        {
            if (dValue < m_dMin)
            {
                return m_dMin;
            }
            if (dValue > m_dMax)
            {
                return m_dMax;
            }
            return dValue;
        }

        void ShowValue()
        {
            // The invariant culture keeps the decimal separator the same on every device locale.
            string strValue = m_dCurValue.ToString(m_strFormat, CultureInfo.InvariantCulture);
            for (int i = 0; i < m_listTexts.Count; i++)
            {
                // Skips entries that are null or, by Unity's equality, destroyed.
                if (m_listTexts[i] != null)
                {
                    m_listTexts[i].text = strValue;
                }
            }
        }
    }
}
