/*
 * Shows a paged pay-table panel through a static instance. Awake records the instance and hides
 * the panel and its pages. Show opens the panel on the first page and sets the scene's UI-state
 * flag. The previous and next buttons wrap around, and Hide clears the flag and hides every page
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DalnoTo
{
    public class UIPayTable : MonoBehaviour {
        /// <summary>
        /// Assigned in Awake; the static Show calls through it, so Awake must have run first.
        /// </summary>
        static public UIPayTable instance;
        
        public Button m_btnBackGame;
        public Button m_btnPrePage;
        public Button m_btnNextPage;
        /// <summary>
        /// Only the first m_nTotalPages entries are used by the loops and buttons, so m_nTotalPages
        /// must not exceed the array length.
        /// </summary>
        public GameObject[] m_goPages = new GameObject[8];
        int m_nCurPageIndex = 0;
        public int m_nTotalPages = 0;
        
        // Use this for initialization
        void Awake() {
    
            instance = this;
            gameObject.SetActive (false);
            m_nCurPageIndex = 0;
            // With m_nTotalPages at 0 no pages are hidden here, and the page buttons would still
            // index the array.
            for (int i = 0; i < m_nTotalPages; i++) {
                m_goPages [i].SetActive (false);
            }
        }
    
        void Start() {
                
            
        }
        
        // Update is called once per frame
        void Update()
        {
                
        }
            
        public void OnButtonPrev() {
                
            OldLevelAudioManager.PlayBtnSound();
            m_goPages [m_nCurPageIndex].SetActive (false);
            m_nCurPageIndex --;
            // Going back from the first page wraps to the last; with 5 pages, index -1 becomes 4.
            if (m_nCurPageIndex < 0) {
                m_nCurPageIndex = m_nTotalPages - 1;
            }
            m_goPages [m_nCurPageIndex].SetActive (true);
        }
        
        public void OnButtonNext() {
                
            OldLevelAudioManager.PlayBtnSound();
            m_goPages [m_nCurPageIndex].SetActive (false);
            m_nCurPageIndex ++;
            // Going past the last page wraps to index 0.
            if (m_nCurPageIndex > m_nTotalPages - 1) {
                m_nCurPageIndex = 0;
            }
            m_goPages [m_nCurPageIndex].SetActive (true);
        }
    
        public void OnButtonBackToGame(){

            OldLevelAudioManager.PlayBtnCloseSound ();
            Hide ();
        }
    
        public void Hide() {
            gameObject.SetActive(false);
            SceneSlotGame.m_bUIState = false;
            m_nCurPageIndex = 0;
            for (int i = 0; i < m_nTotalPages; i++) {
                m_goPages [i].SetActive (false);
            }
        }
        
        /// <summary>
        /// Always opens on page 0; only that page is activated, since Awake and Hide leave the
        /// others inactive.
        /// </summary>
        void _Show() {
           
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.SetActive(true);
            SceneSlotGame.m_bUIState = true;
            m_nCurPageIndex = 0;
            m_goPages [0].SetActive (true);
        }
    
        static public void Show() {
            
            instance._Show();
        }
    }
}
