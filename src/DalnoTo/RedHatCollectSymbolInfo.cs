/*
 * Rolls and displays a random bonus of extra free spins on a collect symbol. CollectSymbolData
 * holds the roll. The component applies the roll at most once until it is reset, then shows "+N"
 * only when N is greater than zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Spine;
using Spine.Unity;

namespace DalnoTo
{
    public class CollectSymbolData
    {
        public int m_nExtraFreeSpins = 0;
        public int m_nValue = 1;

        /// <summary>
        /// 则有0.5%的概率额外3 FS，
        /// 有1%的概率额外2 FS，
        /// 有1.5%的概率额外1FS，概率池是100（非结果牌面为10）。
        /// </summary>
        public int initExtraFreeSpins(bool bResultDeck)
        {
            // Each call clears the previous result before rolling again.
            m_nExtraFreeSpins = 0;
            float nPoll = 100f;
            if (!bResultDeck)
            {
                nPoll = 10f;
            }
            // The thresholds are 0.5, 1.5 and 3. On the 100 pool that gives 0.5%, 1% and 1.5%
            // chances, and on the 10 pool 5%, 10% and 15%. For example, a roll of 1.2 gives 2
            // extra spins.
            float nRand = UnityEngine.Random.Range(0f, nPoll);
            if (nRand < 0.5f)
            {
                m_nExtraFreeSpins = 3;
            }
            else if (nRand < 1.5f)
            {
                m_nExtraFreeSpins = 2;
            }
            else if (nRand < 3)
            {
                m_nExtraFreeSpins = 1;
            }
            return m_nExtraFreeSpins;
        }

		/// <summary>
		/// Always rolls with the result-deck odds.
		/// </summary>
		public int getExtraFreeSpins_simulFunc()
		{
			return initExtraFreeSpins(true);
		}
    }
    
    public class RedHatCollectSymbolInfo : MonoBehaviour
    {
        public CollectSymbolData m_Data = new CollectSymbolData();

        public TextMeshPro m_textExtraFreeSpins;
        public GameObject m_goExtraFreeSpins;

        public GameObject m_goCollectSymbol;
        [HideInInspector]
        public bool m_bHasInitParam = false;

        void Awake()
        {
        }

        void Start()
        {
            m_goExtraFreeSpins.SetActive(false);
        }

        /// <summary>
        /// The first call rolls and displays the result. Later calls return early until
        /// resetCollectSymbolInfo clears the flag.
        /// </summary>
        public void initCollectSymbolParam(bool bResultDeck = false)
        {
            if (m_bHasInitParam)
            {
                return;
            }
            m_bHasInitParam = true;
            m_Data.initExtraFreeSpins(bResultDeck);
            ShowCollectSymbolInfo();
        }

        public void ShowCollectSymbolInfo()
        {
            m_goExtraFreeSpins.SetActive(false);
            if (m_Data.m_nExtraFreeSpins > 0)
            {
                m_textExtraFreeSpins.text = "+" + m_Data.m_nExtraFreeSpins.ToString();
                m_goExtraFreeSpins.SetActive(true);
            }
        }

        /// <summary>
        /// Halves the alpha of the first Spine skeleton found under the collect symbol, if there is
        /// one.
        /// </summary>
        public void setSemitransparentCollectSymbol()
        {
            SkeletonAnimation skeletonAni = m_goCollectSymbol.GetComponentInChildren<SkeletonAnimation>();
            if (skeletonAni != null)
            {
                Skeleton skeleton = skeletonAni.Skeleton;
                skeleton.a = 0.5f;
            }
        }

        public void resetCollectSymbolInfo()
        {
            m_bHasInitParam = false;
            m_Data.m_nExtraFreeSpins = 0;
            m_textExtraFreeSpins.text = string.Empty;
            m_goExtraFreeSpins.SetActive(false);
        }

    }
}
