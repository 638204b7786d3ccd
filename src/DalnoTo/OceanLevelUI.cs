/*
 * Drives the four-tier progressive display for the ocean level. InitOceanBonusGameParam creates
 * one formatted counter per tier, and modifyOceanBonusGameValueByTotalBet shows each tier as total
 * bet times a fixed multiplier plus an accumulated amount. addOceanBonusGameValues grows those
 * amounts by total bet times a per-tier coefficient, reading and writing them through
 * OldLevelCommonFunc unless simulating. Start loads and hides the bonus game prefab.
 * OnOceanBonusGameEnd, registered on m_OceanBonusGameEndCallback, adds the bonus result to the
 * current spin's win and signals spin end.
 */
using UnityEngine;
using TMPro;
using Spine.Unity;
using UnityEngine.Events;

namespace DalnoTo
{
/// <summary>
/// The counters are created in InitOceanBonusGameParam, not in Awake or Start, so that method must
/// run before updateSlotsNumber, modifyOceanBonusGameValueByTotalBet or addOceanBonusGameValues.
/// </summary>
public class OceanLevelUI : MonoBehaviour
{
	
    /// <summary>
    /// OnOceanBonusGameEnd and resetOceanBonusGameValues read and change this game's result, level
    /// type, splash state and SpinEndCallback.
    /// </summary>
    public SlotsGame m_slotsGame;

	#region fields
	/// <summary>
	/// Invoking this with an int bonus type runs OnOceanBonusGameEnd once for each time
	/// InitOceanBonusGameParam has added it as a listener.
	/// </summary>
	[HideInInspector]
	public IntEvent m_OceanBonusGameEndCallback;
	
	//UI
    public TextMeshPro m_textOceanMiniValue;
    public TextMeshPro m_textOceanMinorValue;
    public TextMeshPro m_textOceanMajorValue;
    public TextMeshPro m_textOceanGrandValue;
	
    /// <summary>
    /// Each counter is bound to the matching text field by AddUIText, and updateSlotsNumber
    /// advances all four.
    /// </summary>
    public SlotsNumber m_SlotsNumberOceanMiniValue;
	public SlotsNumber m_SlotsNumberOceanMinorValue;
	public SlotsNumber m_SlotsNumberOceanMajorValue;
	public SlotsNumber m_SlotsNumberOceanGrandValue;

	/// <summary>
	/// These accumulated amounts sit on top of total bet times the tier multiplier. Every read
	/// through OldLevelCommonFunc overwrites them.
	/// </summary>
	[HideInInspector]
    public double m_fOceanMiniValue;
	[HideInInspector]
    public double m_fOceanMinorValue;
	[HideInInspector]
    public double m_fOceanMajorValue;
	[HideInInspector]
    public double m_fOceanGrandValue;

    public GameObject 	m_goOceanBonusGame;

	
	#endregion
	
    #region system methods and events
	
    //Unity MonoBehaviour method, used for initialization related
    void Awake()
	{
	
	}
	
	// Use this for initialization
	void Start()
	{
		string strLoadPath;
		strLoadPath = OldLevelCommonFunc.m_strThemeKey;
		strLoadPath = OldLevelCommonFunc.GetLevelPathByName(strLoadPath);
		// No separator is inserted between the level path and bonusgame, so the level path has to
		// supply its own trailing one.
		string strLoadPrefabPath = "Assets/" + strLoadPath + "bonusgame" + "." + "prefab";
		GameObject goPrefab = OldLevelCommonFunc.CallLuaLoadAssetFromAssetBundle(strLoadPrefabPath);
		m_goOceanBonusGame = GameObject.Instantiate(goPrefab) as GameObject;
		// Passing false keeps the prefab's local position, rotation and scale under the pay table
		// node.
		m_goOceanBonusGame.transform.SetParent(SceneSlotGame.instance.m_trPayTableNodeParent, false);
		// Renaming drops the (Clone) suffix that Instantiate adds.
		m_goOceanBonusGame.name = "bonusgame";
		m_goOceanBonusGame.SetActive(false);

	}
	
	// Update is called once per frame
	void Update()
	{

		
	}
	#endregion
	
	#region non-system methods
	public void updateSlotsNumber()
	{
		// These are SlotsNumber's own Update methods. This class's Unity Update is empty, so the
		// counters advance only when something outside calls updateSlotsNumber.
		m_SlotsNumberOceanMiniValue.Update();
		m_SlotsNumberOceanMinorValue.Update();
		m_SlotsNumberOceanMajorValue.Update();
		m_SlotsNumberOceanGrandValue.Update();
    }

	//use 5 / 20 / 100 / 1000 as 4 levels value show in level UI
    public void InitOceanBonusGameParam()
	{
        if(m_OceanBonusGameEndCallback == null)
        {
            m_OceanBonusGameEndCallback = new IntEvent();
        }
        // Each call adds another listener, so calling this method twice makes one Invoke run
        // OnOceanBonusGameEnd twice.
        m_OceanBonusGameEndCallback.AddListener(OnOceanBonusGameEnd);
		//slotsNumber init for all four level values
        m_SlotsNumberOceanMiniValue = new SlotsNumber("N0", 0, 1e10, 0, 0.001f);
        m_SlotsNumberOceanMiniValue.AddUIText(m_textOceanMiniValue);
        m_SlotsNumberOceanMinorValue = new SlotsNumber("N0", 0, 1e10, 0, 0.001f);
        m_SlotsNumberOceanMinorValue.AddUIText(m_textOceanMinorValue);
        m_SlotsNumberOceanMajorValue = new SlotsNumber("N0", 0, 1e10, 0, 0.001f);
        m_SlotsNumberOceanMajorValue.AddUIText(m_textOceanMajorValue);
        m_SlotsNumberOceanGrandValue = new SlotsNumber("N0", 0, 1e10, 0, 0.001f);
        m_SlotsNumberOceanGrandValue.AddUIText(m_textOceanGrandValue);
		// Passing true loads the stored accumulated amounts before the display is first set.
		modifyOceanBonusGameValueByTotalBet(true);

	}
	
	/// <summary>
	/// These multipliers give the base shown per tier. With a total bet of 100 the tiers show 500,
	/// 2,000, 10,000 and 100,000. They are static and not readonly, so a change affects every
	/// instance.
	/// </summary>
	public static double MINI_MULTI = 5;
	public static double MINOR_MULTI = 20;
	public static double MAJOR_MULTI = 100;
	public static double GRAND_MULTI = 1000;
	
	// coefficient
	public static double MINI_COEF = 0.02;
	/// <summary>
	/// Together with MINI_COEF, these are the shares of total bet added per addOceanBonusGameValues
	/// call. A bet of 100 grows the tiers by 2, 3, 4 and 5.
	/// </summary>
	public static double MINOR_COEF = 0.03;
	public static double MAJOR_COEF = 0.04;
	public static double GRAND_COEF = 0.05;
	
	/// <summary>
	/// Pass false to keep in-memory amounts, such as those grown during simulation. For each tier
	/// the text is set to the base value, the counter is ended at that base, and then ChangeDelta
	/// is given the accumulated amount. The same locals are reused for all four tiers.
	/// </summary>
	public  void modifyOceanBonusGameValueByTotalBet(bool bReadDB)
	{
		//read all the 4 levels value into variables
		if (bReadDB)
		{
			m_fOceanMiniValue = OldLevelCommonFunc.GetMiniValue();
			m_fOceanMinorValue = OldLevelCommonFunc.GetMinorValue();
			m_fOceanMajorValue = OldLevelCommonFunc.GetMajorValue();
			m_fOceanGrandValue = OldLevelCommonFunc.GetGrandValue();
		}
        // The bet is read at call time, so calling this after a bet change rebases every tier on
        // the new bet.
        int nTotalBet = SceneSlotGame.instance.m_nTotalBet;
        //mini
        double miniValue = nTotalBet * MINI_MULTI;
        // N0 drops fraction digits and adds the current culture's group separators.
        string miniText = miniValue.ToString("N0");
        m_textOceanMiniValue.text = miniText;
        m_SlotsNumberOceanMiniValue.End(miniValue);
        m_SlotsNumberOceanMiniValue.ChangeDelta(m_fOceanMiniValue, 0);
        //minor
        miniValue = nTotalBet * MINOR_MULTI;
        miniText = miniValue.ToString("N0");
        m_textOceanMinorValue.text = miniText;
        m_SlotsNumberOceanMinorValue.End(miniValue);
        m_SlotsNumberOceanMinorValue.ChangeDelta(m_fOceanMinorValue, 0);
        //major
        miniValue = nTotalBet * MAJOR_MULTI;
        miniText = miniValue.ToString("N0");
        m_textOceanMajorValue.text = miniText;
        m_SlotsNumberOceanMajorValue.End(miniValue);
        m_SlotsNumberOceanMajorValue.ChangeDelta(m_fOceanMajorValue, 0);
        //grand
        miniValue = nTotalBet * GRAND_MULTI;

        miniText = miniValue.ToString("N0");

        m_textOceanGrandValue.text = miniText;
        m_SlotsNumberOceanGrandValue.End(miniValue);
        m_SlotsNumberOceanGrandValue.ChangeDelta(m_fOceanGrandValue, 0);

	}
			
	public void addOceanBonusGameValues(bool bSimulationFlag)
	{
		
        // Reloading first adds the increment to the stored total rather than to a possibly stale
        // in-memory value.
        if(bSimulationFlag == false)
		{
			//read all the 4 levels value into variables
		    m_fOceanMiniValue = OldLevelCommonFunc.GetMiniValue();
		    m_fOceanMinorValue = OldLevelCommonFunc.GetMinorValue();
		    m_fOceanMajorValue = OldLevelCommonFunc.GetMajorValue();
		    m_fOceanGrandValue = OldLevelCommonFunc.GetGrandValue();
		}

		// total bet * coefficient
        int nTotalBet = SceneSlotGame.instance.m_nTotalBet;

        //caculate the 4 levels value 
        m_fOceanMiniValue += nTotalBet * MINI_COEF;
        m_fOceanMinorValue += nTotalBet * MINOR_COEF;
        m_fOceanMajorValue += nTotalBet * MAJOR_COEF;       
		m_fOceanGrandValue += nTotalBet * GRAND_COEF;

        // In simulation only the in-memory amounts grow; nothing is stored and the counters are
        // not moved.
        if(bSimulationFlag == false)
        {
			//save to db
			OldLevelCommonFunc.SetMiniValue(m_fOceanMiniValue);
			OldLevelCommonFunc.SetMinorValue(m_fOceanMinorValue);
			OldLevelCommonFunc.SetMajorValue(m_fOceanMajorValue);
			OldLevelCommonFunc.SetGrandValue(m_fOceanGrandValue);
			
					//turn them into slotsnumber
			double dMiniTmp = nTotalBet * MINI_MULTI + m_fOceanMiniValue;
			// Each target is base plus accumulated amount. For example, a bet of 100 with a stored
			// minor amount of 60 grows that amount to 63, so the minor target is 2,000 + 63 =
			// 2,063.
			double dMinorTmp = nTotalBet * MINOR_MULTI + m_fOceanMinorValue;
			double dMajorTmp = nTotalBet * MAJOR_MULTI + m_fOceanMajorValue;
			double dGrandTmp = nTotalBet * GRAND_MULTI + m_fOceanGrandValue;
			m_SlotsNumberOceanMiniValue.ChangeTo(dMiniTmp, 0);
			m_SlotsNumberOceanMinorValue.ChangeTo(dMinorTmp, 0);
			m_SlotsNumberOceanMajorValue.ChangeTo(dMajorTmp, 0);
			m_SlotsNumberOceanGrandValue.ChangeTo(dGrandTmp, 0);
        }

		return;
		
	}

	// reset ocean level values when in the ocean level
	public void resetOceanBonusGameValues()
	{
		// The reset touches only these fields, not the stored values or the counters. A later
		// addOceanBonusGameValues(false) reloads the stored amounts over these zeros.
		if(m_slotsGame.m_enumLevelType != enumLEVELTYPE.enumLevelType_Ocean)
		{
			return;
		}
		//reset
        m_fOceanMiniValue = 0;
        m_fOceanMinorValue = 0;
        m_fOceanMajorValue = 0;
        m_fOceanGrandValue = 0;
	}

    public void OnOceanBonusGameEnd(int nBonusType)
    {
      
        // The cast has no range check, so an int with no matching member still becomes an
        // OceanBonusType value.
        OceanBonusType oceanBonusType = (OceanBonusType)nBonusType;

        Debug.Log("----OnOceanBonusGameEnd----BonusType: " + oceanBonusType.ToString());

        // gameResult is passed by ref, and m_fJackPotBonusWin is read after this call, so any
        // change the call makes counts toward the win.
        OceanFunc.getBonusGameResultInfo(ref this.m_slotsGame.gameResult, oceanBonusType, false);

        int nCurLevelID = (int)m_slotsGame.m_enumLevelType;
        OldLevelCommonFunc.setBonusGameFlag(false);

        m_slotsGame.SplashCount[8] = 1;
        m_slotsGame.InResult = true;
        m_slotsGame.SplashActive = 0;

        // The bonus win is added to the current spin's win rather than replacing it.
        SceneSlotGame.instance.m_fCurSpinWinCoins += m_slotsGame.gameResult.m_fJackPotBonusWin;

        // Spin end is signalled last, after the win is added, so the handler sees the updated
        // total. Nothing is signalled when no callback is set.
        if (m_slotsGame.SpinEndCallback != null)
        {
            m_slotsGame.SpinEndCallback.Invoke();
        }

    }
	#endregion

}
}
