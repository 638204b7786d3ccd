// Stand-in for the LeanTween library: tweens and delayed calls, advanced by a ticker object in the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tweens sit in an unbounded list that a hidden ticker object advances once a frame, and the list
/// is emptied once that ticker is gone. LeanTween itself keeps a fixed pool of tweens, 400 by
/// default, and logs an error when the pool is full.
/// </summary>
public static class LeanTween
{
    private static GameObject m_goTicker;
    private static List<LTDescr> m_listTweens = new List<LTDescr>();

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        LTDescr ltd = Add(new LTDescr(LTDescr.Kind.DelayedCall, null, delayTime));
        return ltd.setOnComplete(callback);
    }

    public static LTDescr value(float from, float to, float time)
    {
        return value(null, from, to, time);
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr ltd = new LTDescr(LTDescr.Kind.Value, gameObject, time);
        ltd.setFrom(from);
        ltd.setTo(new Vector3(to, 0f, 0f));
        return Add(ltd);
    }

    public static LTDescr move(GameObject gameObject, Vector2 to, float time)
    {
        LTDescr ltd = new LTDescr(LTDescr.Kind.Move2D, gameObject, time);
        ltd.setTo(new Vector3(to.x, to.y, 0f));
        return Add(ltd);
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.Move, gameObject, time).setTo(to));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.MoveLocalY, gameObject, time).setTo(new Vector3(to, 0f, 0f)));
    }

    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.Rotate, gameObject, time).setTo(to));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.Scale, gameObject, time).setTo(to));
    }

    public static void cancel(int id)
    {
        if (id < 0)
        {
            return;
        }
        DropIfReset();
        for (int i = 0; i < m_listTweens.Count; ++i)
        {
            if (m_listTweens[i].id == id)
            {
                Remove(m_listTweens[i]);
                return;
            }
        }
    }

    public static void cancel(GameObject gameObject)
    {
        if ((object)gameObject == null)
        {
            return;
        }
        DropIfReset();
        foreach (LTDescr ltd in m_listTweens.ToArray())
        {
            if (ReferenceEquals(ltd.m_goTarget, gameObject))
            {
                Remove(ltd);
            }
        }
    }

    public static bool isTweening(int id)
    {
        if (id < 0)
        {
            return false;
        }
        DropIfReset();
        return m_listTweens.Exists(ltd => ltd.id == id);
    }

    // One frame of every tween; tweens added during it start on the next one.
    internal static void Tick(float dt)
    {
        foreach (LTDescr ltd in m_listTweens.ToArray())
        {
            if (ltd.m_bEnded)
            {
                continue;
            }
            bool bFinished;
            try
            {
                bFinished = ltd.Advance(dt);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                bFinished = true;
            }
            if (bFinished)
            {
                Remove(ltd);
            }
        }
    }

    private static LTDescr Add(LTDescr ltd)
    {
        DropIfReset();
        if (m_goTicker == null)
        {
            m_goTicker = new GameObject("~LeanTween");
            m_goTicker.AddComponent<LeanTweenTicker>();
            UnityEngine.Object.DontDestroyOnLoad(m_goTicker);
        }
        m_listTweens.Add(ltd);
        return ltd;
    }

    internal static void Remove(LTDescr ltd)
    {
        ltd.m_bEnded = true;
        m_listTweens.Remove(ltd);
    }

    // The ticker dies with Engine.Reset; its tweens go with it.
    private static void DropIfReset()
    {
        if (m_goTicker == null)
        {
            foreach (LTDescr ltd in m_listTweens)
            {
                ltd.m_bEnded = true;
            }
            m_listTweens.Clear();
        }
    }
}

internal class LeanTweenTicker : MonoBehaviour
{
    private void Update()
    {
        LeanTween.Tick(Time.deltaTime);
    }
}
