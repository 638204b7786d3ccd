/*
 * Drives a child Animator through its integer nPlayMode parameter, switching an effect between a
 * default, an animating and a change clip. Awake caches the Animator and sets mode 0.
 * playMultiClipEffect maps each effect type to a mode and to m_bIsPlaying, pushes the mode, then
 * restarts a state through playAni. resetEffectType, called directly or after a delay by
 * coroutine, returns the effect to a default type and mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DalnoTo;




public class MultiClipEffectObj : MonoBehaviour
{
	
    /// <summary>
    /// Last requested type. playMultiClipEffect ignores a request equal to it, so a repeated
    /// request does not restart the clip.
    /// </summary>
    enumMultiClipEffectType m_enumEffectType;
	
    Animator m_animator;
	
    int m_nPlayMode;
	
	public bool m_bIsPlaying;
	
	/// <summary>
	/// Animator state that playAni restarts; it is kept between calls.
	/// </summary>
	private string m_strDefaultStateName = string.Empty;
	
	
	
    string m_strGameObjectTag = string.Empty;
		
    public static MultiClipEffectObj CreateAndShow( Vector2 effectPos )
    {
      

        return null;
    }

    void Start()
    {

    }

    // Update is called once per frame

    void Update()
    {

    }

    void Init()
    {
        m_strGameObjectTag=this.gameObject.name;

        m_nPlayMode = 0;
        m_animator = this.GetComponentInChildren<Animator>();
        m_animator.SetInteger("nPlayMode", m_nPlayMode);
    }

    void Awake()
    {
        Init();
    }
	//播放多片段效果
    public void playMultiClipEffect(enumMultiClipEffectType effectType)
    {
        

        if (m_enumEffectType == effectType)
        {
            return;
        }
        m_enumEffectType = effectType;
        if (effectType == enumMultiClipEffectType.EnumPixieScatter_Stop || effectType == enumMultiClipEffectType.EnumMardigrasLampEffect_Stop || effectType == enumMultiClipEffectType.EnumClipEffectDefaultClip)
        {
            m_nPlayMode = (int)EnumMultiClipPlayMode.EnumPlayModeDefault;
			
			m_bIsPlaying=false;
        }
        else if (effectType == enumMultiClipEffectType.EnumPixieScatter_Ani || effectType == enumMultiClipEffectType.EnumMardigrasLampEffect_Ani || effectType == enumMultiClipEffectType.EnumClipEffectAniClip)
        {
            m_nPlayMode = (int)EnumMultiClipPlayMode.EnumPlayModeAni;
			
			m_bIsPlaying=true;
        }
        else if (effectType == enumMultiClipEffectType.EnumChangeEffectClip)
        {
            m_nPlayMode = (int)EnumMultiClipPlayMode.EnumPlayModeChange;
			
			m_bIsPlaying=true;
        }
        else
        {
        }
		
		
        // For a type matched by none of the groups, m_nPlayMode and m_bIsPlaying keep their
        // previous values, yet the type is still stored and the state still replays.
        m_animator.SetInteger("nPlayMode", m_nPlayMode);
		
		
		if(effectType==enumMultiClipEffectType.EnumPixieScatter_Ani){
			
			// Only the pixie-scatter animation schedules its own return to a stop state, half a
			// second later, through a coroutine.
			delayResetEffectType(0.5f);
		}
		
		
		playAni();
		
    }

    public void removeEffect()
    {
       
    }
    public IEnumerator delayDelEffect(float ftime)
    {
        yield return new WaitForSeconds(ftime);
        removeEffect();
    }
    public void delayRemoveEffect(float ftime)
    {
        StartCoroutine(delayDelEffect(ftime));
    }

    public void resetEffectType()
    {
       
        // Types that are already at default return here without touching the animator.
        if (m_enumEffectType == enumMultiClipEffectType.EnumPixieScatter_Stop || m_enumEffectType == enumMultiClipEffectType.EnumClipEffectDefaultClip)
        {
            return;
        }

        // Ani and change clips fall back to the generic default; every other type becomes the
        // pixie-scatter stop.
        if (m_enumEffectType == enumMultiClipEffectType.EnumClipEffectAniClip || m_enumEffectType == enumMultiClipEffectType.EnumChangeEffectClip)
        {
            m_enumEffectType = enumMultiClipEffectType.EnumClipEffectDefaultClip;
        }
        else
        {
            m_enumEffectType = enumMultiClipEffectType.EnumPixieScatter_Stop;
        }

        m_nPlayMode = (int)EnumMultiClipPlayMode.EnumPlayModeDefault;
		
		m_bIsPlaying=false;
		
        m_animator.SetInteger("nPlayMode", m_nPlayMode);
    }
    public IEnumerator delayResetEffect(float ftime)
    {
        yield return new WaitForSeconds(ftime);
        resetEffectType();
    }
    public void delayResetEffectType(float ftime = 0.5f)
    {
        StartCoroutine(delayResetEffect(ftime));
    }
	
	
	  private void playAni(){

     if(m_animator==null){
	     m_animator = this.GetComponentInChildren<Animator>();
	  
	  
	  }
		
			SlotsGame sg = SlotsGame.instance;
			
			bool isTroy=false;
			
			if(sg.m_enumLevelType==enumLEVELTYPE.enumLevelType_Troy){
				
				isTroy=true;
			}
			
			// On the Troy level, an object whose name contains NormalWild_1 gets a fixed state
			// name per mode, which replaces the stored name on every call.
			if(isTroy&&m_strGameObjectTag.Contains("NormalWild_1"))
			{
				
			if(m_nPlayMode==(int)EnumMultiClipPlayMode.EnumPlayModeChange){
				
						m_strDefaultStateName="gongzhuwildTX";
				
						
			}else if(m_nPlayMode==(int)EnumMultiClipPlayMode.EnumPlayModeAni)
			{
				
						m_strDefaultStateName="zhongjiangAni";
			}
			else{
				
						m_strDefaultStateName="changtxjingzhen";
				
				
				
				}
				
			}
			
		  // Elsewhere the controller's first clip name is used, and once it is stored, later calls
		  // reuse it whatever the mode.
		  if(m_animator!=null && m_strDefaultStateName==string.Empty)
	      {
	      m_strDefaultStateName=m_animator.runtimeAnimatorController.animationClips[0].name;
		  
		  }

     if(m_animator!=null){
	  // With layer -1, Animator.Play picks the first layer holding that state.
	  m_animator.Play(m_strDefaultStateName, -1,0); //从头播放
	  
	  }


  }
	
}
