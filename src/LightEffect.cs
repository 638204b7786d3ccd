using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Makes the Image children blink in two alternating groups. Awake collects every Image on this
/// object and its children once, in hierarchy order. OnEnable starts two endless ping-pong alpha
/// tweens, one for even positions and one for odd positions, with the second delayed 0.5 s so the
/// groups alternate. OnDisable cancels both tweens, because both are attached to this object.
/// </summary>
public class LightEffect : MonoBehaviour
{
    private List<Image> m_lightList = new List<Image>();
    private void Awake()
    {
        Image[] list = GetComponentsInChildren<Image>();
        for (var i = 0; i < list.Length; i++)
        {
            m_lightList.Add(list[i]);
        }
    }

    private void OnEnable()
    {
        float fuTime = 0.5f;

        LTDescr ltd = LeanTween.value(gameObject, 0f, 1f, fuTime)
            .setLoopPingPong(-1)
            .setOnUpdate((float value) => {
                for (var i = 0; i < m_lightList.Count; i = i + 2)
                {
                    Color color = m_lightList[i].color;
                    color.a = value;
                    m_lightList[i].color = color;
                }
            });

        // With a 0.5 s delay, odd lights rise while even lights fall.
        LTDescr ltd1 = LeanTween.value(gameObject, 0f, 1f, fuTime)
            .setLoopPingPong(-1)
            .setDelay(fuTime)
            .setOnUpdate((float value) => {
                for (var i = 1; i < m_lightList.Count; i = i + 2)
                {
                    Color color = m_lightList[i].color;
                    color.a = value;
                    m_lightList[i].color = color;
                }
            });
    }

    private void OnDisable()
    {
        LeanTween.cancel(gameObject);
    }
}
