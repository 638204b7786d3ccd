/*
 * Unity component that shows, on a wild symbol, the gem and coin value rolled by its ArabGemData.
 * getArabGemInfo fills the data, and ShowGemInfo turns on the matching gem object and coin label.
 * setSemitransparentGem dims all gem sprites. resetGemInfo puts the data, objects, label and
 * colours back to one silver gem with no coin.
 */
using UnityEngine;
using TMPro;

namespace DalnoTo
{
    public class ArabGemWildSymbolInfo : MonoBehaviour
    {
        #region props
        public GameObject m_goGem1;
        public GameObject m_goGem2;
        public GameObject m_goGem3;

        public TextMeshPro m_textCoinValue;
        public GameObject m_goCoinValue;

        public ArabGemData m_gemData = new ArabGemData();

        public SymbolType m_symbolType = SymbolType.Wild;

        #endregion

        #region unity callbacks

        void Start()
        {
            // Rebuilds the shared static coefficient list. Because the list is cleared first,
            // every instance's Start leaves the same 210 entries.
            m_gemData.initCoinValueCoef();
        }

        #endregion

        #region private funcs

        public void getArabGemInfo(int nReelID)
        {
            m_gemData.getArabGemInfo(nReelID);
        }


        public void ShowGemInfo()
        {
            // Flags are checked in the order Gem1, Gem2, Gem3, and the first one set wins; with
            // none set, the gem objects are left as they were.
            if (m_gemData.m_bGem1Flag)
            {
                m_goGem1.SetActive(true);
                m_goGem2.SetActive(false);
                m_goGem3.SetActive(false);
            }
            else if (m_gemData.m_bGem2Flag)
            {
                m_goGem1.SetActive(false);
                m_goGem2.SetActive(true);
                m_goGem3.SetActive(false);
            }
            else if (m_gemData.m_bGem3Flag)
            {
                m_goGem1.SetActive(false);
                m_goGem2.SetActive(false);
                m_goGem3.SetActive(true);
            }

            // A zero value leaves the coin label in its previous state, so it is resetGemInfo that
            // hides it.
            if (m_gemData.m_nCoinValue > 0)
            {
                m_textCoinValue.text = Util.CoinsToString(m_gemData.m_nCoinValue);
                m_goCoinValue.SetActive(true);
            }

        }


        public void setSemitransparentGem()
        {
            SpriteRenderer m_SpriteRendererGem1 = m_goGem1.GetComponent<SpriteRenderer>();
            SpriteRenderer m_SpriteRendererGem2 = m_goGem2.GetComponent<SpriteRenderer>();
            SpriteRenderer m_SpriteRendererGem3 = m_goGem3.GetComponent<SpriteRenderer>();

            // Applies the same grey-tinted, half-transparent colour to all three sprites, skipping
            // any object without a renderer; resetGemInfo restores white.
            Color ccColor = new Color(0.8f, 0.8f, 0.8f, 0.5f);

            if (m_SpriteRendererGem1 != null)
            {
                m_SpriteRendererGem1.color = ccColor;
            }

            if (m_SpriteRendererGem2 != null)
            {
                m_SpriteRendererGem2.color = ccColor;
            }

            if (m_SpriteRendererGem3 != null)
            {
                m_SpriteRendererGem3.color = ccColor;
            }

        }


        public void resetGemInfo()
        {
            // Matches ArabGemData's defaults, so a reused symbol starts from the same state as a
            // new one.
            m_gemData.m_bGem1Flag = true;
            m_gemData.m_bGem2Flag = false;
            m_gemData.m_bGem3Flag = false;

            m_goGem1.SetActive(true);
            m_goGem2.SetActive(false);
            m_goGem3.SetActive(false);

            m_gemData.m_nGemNum = 1;
            m_gemData.m_nCoinValue = 0;
            m_textCoinValue.text = string.Empty;
            m_goCoinValue.SetActive(false);

            SpriteRenderer m_SpriteRendererGem1 = m_goGem1.GetComponent<SpriteRenderer>();
            SpriteRenderer m_SpriteRendererGem2 = m_goGem2.GetComponent<SpriteRenderer>();
            SpriteRenderer m_SpriteRendererGem3 = m_goGem3.GetComponent<SpriteRenderer>();

            if (m_SpriteRendererGem1 != null)
            {
                m_SpriteRendererGem1.color = Color.white;
            }

            if (m_SpriteRendererGem2 != null)
            {
                m_SpriteRendererGem2.color = Color.white;
            }

            if (m_SpriteRendererGem3 != null)
            {
                m_SpriteRendererGem3.color = Color.white;
            }
        }


        #endregion
    }
}
