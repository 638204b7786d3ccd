/*
 * Makes up to three sprite highlights blink by tweening their alpha with LeanTween, with one
 * coroutine loop per index from 0 to 2. Start hides all three by zeroing their alpha.
 * PlayHighLightAnimation starts a loop for an index unless that index is already active.
 * StopActiveAnimation only raises a flag. The running loop sees the flag after its current pass
 * and calls StopAniFunc, which clears every index, cancels the tweens and hides all three. Reset
 * stops everything immediately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HighLightEffect : MonoBehaviour {

    public SpriteRenderer m_HighlightSpriteRender1;
    public SpriteRenderer m_HighlightSpriteRender2;
    public SpriteRenderer m_HighlightSpriteRender3;

    /// <summary>
    /// Holds only the most recently started loop, so StopCoroutine ends only that one; the other
    /// loops exit on their own because StopAniFunc clears their index flags.
    /// </summary>
    private IEnumerator m_coroutine;

    bool m_bNeedStopAniFlag = false;
    public bool m_bIsPlayingFlag = false;

    /// <summary>
    /// One flag per highlight index; an index outside 0 to 2 throws IndexOutOfRangeException in
    /// PlayHighLightAnimation.
    /// </summary>
    bool[] m_bActiveAnimations = new bool[3];

    void Start () {
        if (m_HighlightSpriteRender1 != null)
        {
            Color color = m_HighlightSpriteRender1.color;
            m_HighlightSpriteRender1.color = new Color(color.r, color.g, color.b, 0f);
        }
        
        if (m_HighlightSpriteRender2 != null)
        {
            Color color = m_HighlightSpriteRender2.color;
            m_HighlightSpriteRender2.color = new Color(color.r, color.g, color.b, 0f);
        }
        
        if (m_HighlightSpriteRender3 != null)
        {
            Color color = m_HighlightSpriteRender3.color;
            m_HighlightSpriteRender3.color = new Color(color.r, color.g, color.b, 0f);
        }
    }


    void Update () {
        
    }

    public void PlayHighLightAnimation(int nIndex)
    {
        if (m_bActiveAnimations[nIndex] == true)
            return;

        m_bIsPlayingFlag = true;

        m_bActiveAnimations[nIndex] = true;
        
        // The first renderer is required even for index 1 or 2, because every tween targets its
        // object; without it the index is marked active, nothing blinks and later calls for that
        // index return early.
        if (m_HighlightSpriteRender1 != null)
        {
            m_coroutine = BlinkHighlight(nIndex);
            StartCoroutine(m_coroutine);
        }
    }

    public void StopActiveAnimation()
    {
        m_bNeedStopAniFlag = true;
    }

    void StopAniFunc()
    {
        m_bNeedStopAniFlag = false;
        m_bIsPlayingFlag = false;

        m_bActiveAnimations[0] = false;
        m_bActiveAnimations[1] = false;
        m_bActiveAnimations[2] = false;

        if (m_HighlightSpriteRender1 != null)
        {
            if (m_coroutine != null)
            {
                StopCoroutine(m_coroutine);
            }
            // All tweens are attached to the first renderer's object, so this single cancel stops
            // them for every index; the cancels for the other two renderers find nothing of their
            // own.
            LeanTween.cancel(m_HighlightSpriteRender1.gameObject);
            Color color = m_HighlightSpriteRender1.color;
            m_HighlightSpriteRender1.color = new Color(color.r, color.g, color.b, 0);
        }
        
        if (m_HighlightSpriteRender2 != null)
        {
            if (m_coroutine != null)
            {
                StopCoroutine(m_coroutine);
            }
            LeanTween.cancel(m_HighlightSpriteRender2.gameObject);
            Color color = m_HighlightSpriteRender2.color;
            m_HighlightSpriteRender2.color = new Color(color.r, color.g, color.b, 0);
        }
        
        if (m_HighlightSpriteRender3 != null)
        {
            if (m_coroutine != null)
            {
                StopCoroutine(m_coroutine);
            }
            LeanTween.cancel(m_HighlightSpriteRender3.gameObject);
            Color color = m_HighlightSpriteRender3.color;
            m_HighlightSpriteRender3.color = new Color(color.r, color.g, color.b, 0);
        }
    }

    public void Reset()
    {
        StopAniFunc();
    }

    IEnumerator BlinkHighlight(int nIndex) {

        // The loop exits once StopAniFunc clears this index, at the latest after the wait of the
        // current pass.
        while (m_bActiveAnimations[nIndex] == true)
        {
            float ftime = 0.5f;

            // The value climbs to 1.5 in 0.5 s, but alpha is clamped at 1. The highlight stays
            // fully lit during the last third of the rise (about 0.17 s) and the same span on the
            // way back. It targets the first renderer's object, so StopAniFunc's cancel stops it.
            LTDescr ltd = LeanTween.value(m_HighlightSpriteRender1.gameObject, 0, 1.5f, ftime)
                .setLoopPingPong(1)
                .setOnUpdate((float value) =>
                {
                    float alpha = value;
                    if (alpha > 1)
                    {
                        alpha = 1;
                    }

                    if (nIndex == 0 && m_HighlightSpriteRender1 != null)
                    {
                        Color color = m_HighlightSpriteRender1.color;
                        m_HighlightSpriteRender1.color = new Color(color.r, color.g, color.b, alpha);
                    }
                    if (nIndex == 1 && m_HighlightSpriteRender2 != null)
                    {
                        Color color = m_HighlightSpriteRender2.color;
                        m_HighlightSpriteRender2.color = new Color(color.r, color.g, color.b, alpha);
                    }
                    if (nIndex == 2 && m_HighlightSpriteRender3 != null)
                    {
                        Color color = m_HighlightSpriteRender3.color;
                        m_HighlightSpriteRender3.color = new Color(color.r, color.g, color.b, alpha);
                    }
                });


            // One rise and fall take 2 × 0.5 = 1.0 s, and the wait is 2.667 × 0.5 ≈ 1.33 s, so
            // each blink is followed by about 0.33 s at zero alpha before the next starts.
            float fdelayTime = 2.667f * ftime;

            yield return DalnoTo.YieldCache.Wait(fdelayTime);

            // The stop request is checked only here, so it takes effect up to about 1.33 s after
            // StopActiveAnimation, and all indices stop together.
            if (m_bNeedStopAniFlag)
            {
                StopAniFunc();
            }

        }
    }
}
