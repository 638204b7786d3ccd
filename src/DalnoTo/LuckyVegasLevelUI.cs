/*
 * Runs ten progressive jackpot pools for the level: it holds the working pool amounts, grows them
 * on each spin and on symbol wins, checks pay lines for a same-symbol jackpot hit, and shows the
 * results through SlotsNumber counters, text fields and cached animator effects.
 * InitLuckyVegasJackpotParam must run first, because it loads the persisted record, creates the
 * counters and fills the effect map that the other methods index by slot 0..9. Outside simulation,
 * the add methods and setJackpotEndInfo copy their changes into LuckyVegasFunc.m_luckyVegasData
 * and save at once. Simulation calls only touch m_fJackPotValues and the GameResult.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DalnoTo {

    /*
    ** 记录相关jackpot flow参数 主要是一次性全部缓存起来 避免游戏中因为查找导致非必要耗费
    */
    public class JackPotEffectParam
    {
        /// <summary>
        /// One per jackpot slot: the ANI1 object and animator used when a pool grows, the ANI2 pair
        /// used on a jackpot hit, and each controller's first clip name, which playJackpotEffect
        /// replays from its start.
        /// </summary>
        public GameObject   m_goEffectAddValue = null;
        public Animator     m_animatorAddValue = null;
        public GameObject   m_goEffectRewardJackpot = null;
        public Animator     m_animatorRewardJackpot = null;

        public string       m_strDefaultStateNameAddValue = string.Empty;
        public string       m_strDefaultStateNameRewardJackpot = string.Empty;
    }

    public class LuckyVegasLevelUI : MonoBehaviour
    {
//        倍率值
	    public static float[] MULTI_VALUES = {30f, 15f, 10f, 8f, 6f, 5f, 4f, 3f, 2f, 1f};
//        LuckyVegas 上升值系数
        public static float SPIN_COEF = 0.008f;
//        LuckyVegas 奖池值系数
        public static float WINBONUS_COEF = 0.005f;

        /// <summary>
        /// Keyed by slot 0..9, which is also the child index under m_goJackpotEffectsDir and the
        /// symbol index callers pass in.
        /// </summary>
        private Dictionary<int, JackPotEffectParam> m_mapEffectParams = new Dictionary<int, JackPotEffectParam>();
        public SlotsGame    m_slotsGame;     
        public GameObject   m_goJackpotEffectsDir = null;
        
//        jackpot值文本显示容器
        public TMPro.TextMeshPro[]  m_textJackPotValues = new TMPro.TextMeshPro[10];

        public SlotsNumber[] m_SlotsNumberJackPotValues = new SlotsNumber[10];
        /// <summary>
        /// Simulation changes these working amounts without touching the shared record, so they can
        /// differ from it until a non-simulation add reloads them.
        /// </summary>
        [HideInInspector]
        public double[] m_fJackPotValues=new double[10];
        //jackpotID 列表
        public  List<int> m_listJackpot5SymbolID = new List<int>();  
        void Awake()
        {
        	
        }
        
        // Use this for initialization
        void Start()
        {
        
        }     
        
        void OnDestroy()
        {
        	// Writes the shared record when the object is destroyed, so pool amounts outlive the
        	// scene.
        	LuckyVegasFunc.SaveLuckyVegasData();
        }

        // Update is called once per frame
        void Update()
        {	
        	
        }     
        
//        更新显示每个jackpot值
        public void updateSlotsNumber()
        {
        	int nSlotsNumberLen = m_SlotsNumberJackPotValues.Length;
        	for(int i=0; i<nSlotsNumberLen; i++)
        	{
        		// Every entry must already have been created by InitLuckyVegasJackpotParam, or
        		// this throws on null.
        		m_SlotsNumberJackPotValues[i].Update();
        	}
        }
        
//		播放jackpot特效
        public void  playJackpotEffect(int  nSymbolID,  int  nAniIndex)
        {
            // Slots that InitLuckyVegasJackpotParam did not set up are ignored.
            bool bContain = m_mapEffectParams.ContainsKey(nSymbolID);
            if (!bContain)
                return;

            JackPotEffectParam param = m_mapEffectParams[nSymbolID];
	        // Index 0 shows ANI1 at 0.8 s and hides it at 0.8 + 1.2 = 2.0 s. Index 1 shows ANI2 at
	        // 0.2 s and hides it at 4.0 s. Any other index does nothing. Play with time 0 restarts
	        // the clip even if the animator is already in that state.
	        if (0 == nAniIndex)
	        {
                float fDelay1 = 0.8f;
                LeanTween.delayedCall(fDelay1, () =>
                {
                    param.m_goEffectAddValue.SetActive(true);
                    string strStateName = param.m_strDefaultStateNameAddValue;
                    param.m_animatorAddValue.Play(strStateName, -1, 0f);
                });

                float fDelay2 = fDelay1 + 1.2f;
                LeanTween.delayedCall(fDelay2, () =>
                {
                    param.m_goEffectAddValue.SetActive(false);
                });
	        }
	        else if (1 == nAniIndex)
	        {
                float fDelay3 = 0.2f;
                LeanTween.delayedCall(fDelay3, () =>
                {
                    param.m_goEffectRewardJackpot.SetActive(true);
                    string strStateName = param.m_strDefaultStateNameRewardJackpot;
                    param.m_animatorRewardJackpot.Play(strStateName, -1, 0f);
                });

                float fDelay4 = fDelay3 + 3.8f;
                LeanTween.delayedCall(fDelay4, () =>
                {
                    param.m_goEffectRewardJackpot.SetActive(false);
                });
	        }
	        else
	        {
	        }
        }

//		初始化相关jackpot数据
	    public void  InitLuckyVegasJackpotParam()
        {
		    // Loads the file into the shared record first, so
		    // modifyLuckyVegasValueByTotalBet(true) below copies the persisted pools; after a
		    // failed read the record keeps its earlier values.
		    bool bReadResult = LuckyVegasFunc.ReadLuckyVegasData();
		    //动态数值定义
		    int nSlotsNumberLen = m_SlotsNumberJackPotValues.Length;
		    for(int i=0; i<nSlotsNumberLen; i++)
		    {
		    	//动态数值设置
		    	m_SlotsNumberJackPotValues[i]=new SlotsNumber("N0",0, 100000000000, 0, 0.01f);
		    	m_SlotsNumberJackPotValues[i].AddUIText(m_textJackPotValues[i]);
		    	
		    	// Child i of the effects container must exist and hold children named ANI1 and
		    	// ANI2 with Animators, otherwise Find or GetComponent yields null and this throws.
		    	Transform oneEffectTrans=m_goJackpotEffectsDir.transform.GetChild(i);
		    	
			    GameObject goEffect1 = oneEffectTrans.Find("ANI1").gameObject;
			    GameObject goEffect2 = oneEffectTrans.Find("ANI2").gameObject;

			    Animator anime1 = goEffect1.GetComponent<Animator>();
			    Animator anime2 = goEffect2.GetComponent<Animator>();

                // Each controller needs at least one clip, and that clip's name is used as the
                // state to replay.
                string strDefaultStateName1 = anime1.runtimeAnimatorController.animationClips[0].name;
                string strDefaultStateName2 = anime2.runtimeAnimatorController.animationClips[0].name;

                JackPotEffectParam param = new JackPotEffectParam();
                param.m_goEffectAddValue = goEffect1;
                param.m_animatorAddValue = anime1;
                param.m_goEffectRewardJackpot = goEffect2;
                param.m_animatorRewardJackpot = anime2;
                param.m_strDefaultStateNameAddValue = strDefaultStateName1;
                param.m_strDefaultStateNameRewardJackpot = strDefaultStateName2;

			    // Both effects start hidden; playJackpotEffect turns them on and off with timers.
			    goEffect1.SetActive(false);
			    goEffect2.SetActive(false);

                // Dictionary.Add throws on a key that already exists, so this method must run only
                // once per instance.
                m_mapEffectParams.Add(i, param);    
		    }			
            modifyLuckyVegasValueByTotalBet(true);
        }
//        totalbet倍率修改 ,修改jackpot初始值
        public void  modifyLuckyVegasValueByTotalBet(bool bReadDB)
        {		        	
        	int nJackPotLen = m_fJackPotValues.Length;
		    // With bReadDB the working pools are reset to the persisted amounts; otherwise the
		    // current working amounts are kept.
		    if (bReadDB)
		    {
		        for (int i = 0; i < nJackPotLen; i++)
		        {
			        m_fJackPotValues[i] = LuckyVegasFunc.m_luckyVegasData.fJackPotValues[i];
		        }
		    }
					
		    int nTotalBet = SceneSlotGame.instance.m_nTotalBet;
		    //设置jackpot界面显示
		    for (int i = 0; i < nJackPotLen; i++)
		    {
		        // The base prize is total bet times the slot multiplier, e.g. a bet of 50 at slot
		        // 0 gives 50 * 30 = 1500. The counter gets that base through End and the pool
		        // amount through ChangeDelta.
		        double fValue = nTotalBet * MULTI_VALUES[i];
		        string strValue = fValue.ToString("N0");
		        m_textJackPotValues[i].text = strValue;
		        m_SlotsNumberJackPotValues[i].End(fValue);
		        m_SlotsNumberJackPotValues[i].ChangeDelta(m_fJackPotValues[i], 0);
		    }
		}
		
		
//		增加系统池子里jackpot值
		public void  addLuckyVegasValues(bool bSimulationFlag)
		{
			int nJackPotLen = m_fJackPotValues.Length;
		    // Outside simulation the working pools are first refreshed from the shared record,
		    // which drops any growth added by simulation.
		    if (!bSimulationFlag)
		    {
		        for (int i = 0; i < nJackPotLen; i++)
		        {
			        m_fJackPotValues[i] = LuckyVegasFunc.m_luckyVegasData.fJackPotValues[i];
		        }
		    }

		    int nTotalBet = SceneSlotGame.instance.m_nTotalBet;
		    // Every pool grows by the same amount, e.g. a bet of 100 gives 100 * 0.008 = 0.8 per
		    // slot.
		    double fAddValue = nTotalBet * SPIN_COEF;
		    for (int i = 0; i < nJackPotLen; i++)
		    {
			    m_fJackPotValues[i] += fAddValue;
		    }

		    if (!bSimulationFlag)
		    {
			    //设置数据
			    for (int i = 0; i < nJackPotLen; i++)
			    {
				    LuckyVegasFunc.m_luckyVegasData.fJackPotValues[i] = m_fJackPotValues[i];
				    // The record takes the new total while the counter is given only the
				    // increment.
				    m_SlotsNumberJackPotValues[i].ChangeDelta(fAddValue, 0);
			    }
			    LuckyVegasFunc.SaveLuckyVegasData();//数据保存
            }
        }
        
        public void  addSymbolJackPotValueByTotalWin(float fSymbolWin, int nSymbolID, bool bSimulationFlag)
        {
            int nJackPotLen = m_fJackPotValues.Length;
		    // Only the winning symbol's pool grows, by 0.8 % of that symbol's win, so a win of 500
		    // adds 4.0; nSymbolID must be 0..9.
		    double fAddSymbolValue = fSymbolWin * SPIN_COEF;
		    m_fJackPotValues[nSymbolID] += fAddSymbolValue;

		    if (!bSimulationFlag)
		    {
			    LuckyVegasFunc.m_luckyVegasData.fJackPotValues[nSymbolID] = m_fJackPotValues[nSymbolID];
			    //播放数字变化动态效果
			    m_SlotsNumberJackPotValues[nSymbolID].ChangeDelta(fAddSymbolValue, 0);
			    LuckyVegasFunc.SaveLuckyVegasData();//数据保存
			    // Index 0 plays the pool-increase effect for this slot.
			    playJackpotEffect(nSymbolID, 0);
		    }	
        }

//		// 检查是否命中jackpot
	    public  bool  CheckJackPotLine(int  nLineIndex, int  SymbolIdx, ref List<int> deck, ref GameResult result, bool bSimulationFlag)
        {		
		    bool bInFreeSpin = result.InFreeSpin();
		    Line line = m_slotsGame.GetLine(nLineIndex);
		    int nCurSymbolIdx = -1;
		    bool wildIn = false;
		    for (int i = 0; i < m_slotsGame.Reels.Count; i++)
		    {		   	
			    // The deck is reel-major, so reel i's cell on this line sits at RowCount * i plus
			    // the line's row for that reel.
			    int symbolIdx = deck[m_slotsGame.RowCount * i + line.Slots[i]];
			    bool bWildSymbol = m_slotsGame.GetSymbol(symbolIdx).IsWild();
			    //luckyvegas有 freespin wild替代规则
			    if (bWildSymbol && !bInFreeSpin)
			    {	//  不支持中间开出Wild  
				    // Outside free spins any Wild on the line rules out a jackpot; during free
				    // spins Wilds are skipped and match any symbol.
				    return false;
			    }
			    else if (!bWildSymbol)
			    {
				    // The first non-Wild symbol fixes the value every later non-Wild must equal;
				    // any different symbol ends the check.
				    if (nCurSymbolIdx == -1)
				    {
					    nCurSymbolIdx = symbolIdx;
				    }
				    else if (nCurSymbolIdx != symbolIdx)
				    {
					    wildIn = true;
					    return false;
				    }
			    }
		    }
		
		    // A line of wilds alone names no jackpot symbol.
		    if (nCurSymbolIdx == -1)
		    {
			    return false;
		    }

		    int nTotalBet = SceneSlotGame.instance.m_nTotalBet;
		    // The symbol index doubles as the jackpot slot, so it must be 0..9. The win is pool
		    // plus base prize: pool 12.5, bet 100 and slot 2 give 12.5 + 100 * 10 = 1012.5.
		    double fJackPotMultiValue = MULTI_VALUES[nCurSymbolIdx];
		    double fWinBonus = nTotalBet * fJackPotMultiValue;

		    double fJackPotValue = m_fJackPotValues[nCurSymbolIdx];
		    // The jackpot type and the test-item key are offset by 11 from the slot, so slot 2
		    // maps to 13.
		    int nJackPotIndex = 11 + nCurSymbolIdx;
		    result.m_enumJackpotType = (enumJackpotTYPE)nJackPotIndex;
		    double fTotalWin = (fJackPotValue + fWinBonus);
		    result.m_fJackPotBonusWin += fTotalWin;
		    result.GameWin += (float)fTotalWin;

		    // When test items are present the pool is zeroed at once and the hit is recorded under
		    // the offset key, which must exist in that collection.
		    if (result.m_TestJackPotBonusItems.Count != 0)
		    {
                m_fJackPotValues[nCurSymbolIdx] = 0;
                result.m_TestJackPotBonusItems[nJackPotIndex].Hit++;
            	result.m_TestJackPotBonusItems[nJackPotIndex].WinGold += (float)fTotalWin;
		    }
		    
		    if (!bSimulationFlag)
		    {
		    	//规则是中5同样的jackpot 只叠加 
                if (!m_listJackpot5SymbolID.Contains(nCurSymbolIdx))
		    	{
		   			// Each symbol is listed once even if several lines hit it, so
		   			// setJackpotEndInfo shows and resets each slot only once.
		   			m_listJackpot5SymbolID.Add(nCurSymbolIdx);
		    	}
		    	//非测试环境 播放jackpot时的特效
			    playJackpotEffect(nCurSymbolIdx, 1);
		    }		
		    return true;
        }
        
        public  void  setJackpotEndInfo(GameObject go)
        {
        	// Filled by CheckJackPotLine and cleared at the end, so the next round starts empty.
        	int  jackpotCount=m_listJackpot5SymbolID.Count;
        	int  nCheckCount=0;

            // Child i under this path is the panel for slot i: panels of hit slots are shown and
            // the rest are hidden.
            Transform  goMiddle = go.transform.Find("jackpotAni/neirong");
            for(int i=0, nLen = goMiddle.childCount; i<nLen; i++)
            {
            	if (m_listJackpot5SymbolID.Contains(i))
            	{
            		//显示动态jackpot到面板上，并调整位置，使转入轨道居中
            		goMiddle.GetChild(i).gameObject.SetActive(true);
            		Vector3 vOrgLocalPosition=goMiddle.GetChild(i).localPosition;
            		// x is set by hit order: one hit goes to 0; two go to -150 and 150; three go
            		// to 0, -200 and 200; with four or more each panel keeps its original x.
            		float fNewPosX=vOrgLocalPosition.x;
            		//按开出 jackpot 的个数初始化位置
            		if (jackpotCount == 1)
            		{            			         			
            			fNewPosX=0;
            		}
            		else if (jackpotCount == 2)
            		{
            			if (nCheckCount == 0)
            			{
            				fNewPosX =-150;
            			}
            			else if (nCheckCount == 1)
            			{
            				fNewPosX = 150;
            			}
            		}
            		else if (jackpotCount == 3)
            		{
            			if (nCheckCount == 0)
            			{
            				fNewPosX =0;
            			}
            			else if (nCheckCount == 1)
            			{
            				fNewPosX = -200;
            			}
            			else if (nCheckCount == 2)
            			{
            				fNewPosX = 200;
            			}
            		}
            		goMiddle.GetChild(i).localPosition=new Vector3(fNewPosX, vOrgLocalPosition.y, vOrgLocalPosition.z);
            		nCheckCount++;
            		
            		int nTotalbet = SceneSlotGame.instance.m_nTotalBet;
            		double fJackPotValue=nTotalbet*MULTI_VALUES[i];
            		// For example, a bet of 100 at slot 1 ends that counter at 100 * 15 = 1500,
            		// and the zeroed pool is saved at once, once per hit slot.
            		m_fJackPotValues[i]=0;                  //将生成记录的结果jackpot的值重置为0             	            	
                    m_SlotsNumberJackPotValues[i].End(fJackPotValue);//jackpot待重置
                    
                    LuckyVegasFunc.m_luckyVegasData.fJackPotValues[i] = m_fJackPotValues[i];
                    LuckyVegasFunc.SaveLuckyVegasData();
            	}
            	else
            	{
            		goMiddle.GetChild(i).gameObject.SetActive(false);
            	}
            }           
            m_listJackpot5SymbolID.Clear();
        }

//		重置所有jackpot值
        public void  resetLuckyVegasValues()
        {
        	// Only the working pools are cleared; the shared record and the counters keep their
        	// values, so a later non-simulation add reloads the saved amounts.
        	for(int i=0, nLen=m_fJackPotValues.Length; i<nLen; i++)
        		m_fJackPotValues[i] = 0;
        }
    }
}
