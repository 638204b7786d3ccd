// Stand-in for LeanTween's LTDescr: one tween (or delayed call) with its ease, loops, delay and callbacks.
using System;
using UnityEngine;

public class LTDescr
{
    internal enum Kind
    {
        Value,
        DelayedCall,
        Move,
        Move2D,
        MoveLocalY,
        Rotate,
        Scale,
    }

    // Float time steps don't add up exactly; a pass ends this close to its length.
    private const float EPSILON = 1e-4f;
    private static int m_nNextId;

    public int id = m_nNextId++;

    internal GameObject m_goTarget;
    internal bool m_bEnded;
    private Kind m_kind;
    private bool m_bHasTarget;
    private bool m_bStarted;
    private bool m_bPaused;
    private bool m_bHasInitialized;

    private float m_fTime;
    private float m_fPassed;
    private float m_fDelay;
    private float m_fSpeed = -1f;
    private Vector3 m_vecFrom;
    private Vector3 m_vecTo;
    private Vector3 m_vecDiff;
    private bool m_bUseDiff;
    private Transform m_trTo;
    private Color m_colorFrom = Color.white;
    private Color m_colorTo = Color.white;

    private LeanTweenType m_easeType = LeanTweenType.linear;
    private AnimationCurve m_curveEase;
    private float m_fOvershoot = 1.70158f;
    private float m_fPeriod = 0.3f;

    private LeanTweenType m_loopType = LeanTweenType.once;
    private int m_nLoopCount = 1;
    private int m_nLoopsDone;
    private int m_nDirection = 1;

    private Action m_onComplete;
    private Action<object> m_onCompleteObject;
    private object m_objOnCompleteParam;
    private Action m_onStart;
    private Action<float> m_onUpdateFloat;
    private Action<float, object> m_onUpdateFloatObject;
    private Action<float, float> m_onUpdateRatio;
    private Action<Vector2> m_onUpdateVector2;
    private Action<Vector3> m_onUpdateVector3;
    private Action<Vector3, object> m_onUpdateVector3Object;
    private Action<Color> m_onUpdateColor;
    private Action<Color, object> m_onUpdateColorObject;
    private object m_objOnUpdateParam;

    private bool m_bDestroyOnComplete;
    private bool m_bOnCompleteOnRepeat;
    private bool m_bOnCompleteOnStart;
    private bool m_bUseFrames;

    // Kept only; headless has nothing to do with them.
    private bool m_bUseEstimatedTime;
    private bool m_bIgnoreTimeScale;
    private bool m_bUseManualTime;
    private bool m_bOrientToPath;
    private bool m_bOrientToPath2d;
    private Vector3 m_vecAxis;
    private Vector3 m_vecPoint;
    private LTRect m_ltRect;
    private Rect m_rect;
    private RectTransform m_rectTransform;
    private LTBezierPath m_path;
    private object m_objAudio;
    private Sprite[] m_arrSprites;
    private float m_fFrameRate;

    public LTDescr()
    {
    }

    internal LTDescr(Kind kind, GameObject goTarget, float fTime)
    {
        m_kind = kind;
        m_goTarget = goTarget;
        m_bHasTarget = (object)goTarget != null;
        m_fTime = fTime;
    }

    // One step of dt seconds; true once the tween has ended.
    internal bool Advance(float dt)
    {
        if (m_bHasTarget && m_goTarget == null)
        {
            return true;
        }
        if (m_bPaused)
        {
            return false;
        }
        if (m_bUseFrames)
        {
            dt = 1f;
        }
        if (m_fDelay > 0f)
        {
            m_fDelay -= dt;
            if (m_fDelay > EPSILON)
            {
                return false;
            }
            dt = Math.Max(-m_fDelay, 0f);
            m_fDelay = 0f;
        }
        if (!m_bStarted)
        {
            Begin();
            if (m_bEnded)
            {
                return true;
            }
        }

        m_fPassed += dt;
        bool bPassEnd = m_fPassed >= m_fTime - EPSILON;
        float fRatio = bPassEnd ? 1f : m_fPassed / m_fTime;
        ApplyRatio(m_nDirection > 0 ? fRatio : 1f - fRatio);
        if (m_bEnded || !bPassEnd)
        {
            return m_bEnded;
        }

        bool bLast = true;
        if (m_loopType == LeanTweenType.pingPong)
        {
            m_nDirection = -m_nDirection;
            bLast = m_nDirection > 0 && m_nLoopCount >= 0 && ++m_nLoopsDone >= m_nLoopCount;
        }
        else if (m_loopType == LeanTweenType.clamp)
        {
            bLast = m_nLoopCount >= 0 && ++m_nLoopsDone >= m_nLoopCount;
        }

        if (!bLast)
        {
            m_fPassed = Math.Max(m_fPassed - m_fTime, 0f);
            if (m_bOnCompleteOnRepeat)
            {
                callOnCompletes();
            }
            return m_bEnded;
        }
        m_bEnded = true;
        if (!m_bOnCompleteOnStart)
        {
            callOnCompletes();
        }
        if (m_bDestroyOnComplete && m_goTarget != null)
        {
            UnityEngine.Object.Destroy(m_goTarget);
        }
        return true;
    }

    private void Begin()
    {
        m_bStarted = true;
        if (!m_bHasInitialized)
        {
            m_vecFrom = Current();
            m_bHasInitialized = true;
        }
        if (m_kind == Kind.Move2D)
        {
            m_vecTo.z = m_vecFrom.z;
        }
        ApplySpeed();
        if (m_onStart != null)
        {
            m_onStart();
        }
        if (m_bOnCompleteOnStart)
        {
            callOnCompletes();
        }
    }

    private Vector3 Current()
    {
        switch (m_kind)
        {
            case Kind.Move:
            case Kind.Move2D:
                return m_goTarget.transform.position;
            case Kind.MoveLocalY:
                return new Vector3(m_goTarget.transform.localPosition.y, 0f, 0f);
            case Kind.Rotate:
                return m_goTarget.transform.eulerAngles;
            case Kind.Scale:
                return m_goTarget.transform.localScale;
        }
        return m_vecFrom;
    }

    private Vector3 Target()
    {
        if (m_trTo != null)
        {
            return m_trTo.position;
        }
        return m_bUseDiff ? m_vecFrom + m_vecDiff : m_vecTo;
    }

    private void ApplySpeed()
    {
        if (m_fSpeed > 0f && m_bHasInitialized)
        {
            Vector3 vecDist = Target() - m_vecFrom;
            m_fTime = (float)Math.Sqrt(vecDist.x * vecDist.x + vecDist.y * vecDist.y + vecDist.z * vecDist.z) / m_fSpeed;
        }
    }

    private void ApplyRatio(float fRatio)
    {
        float fEased = Ease(fRatio);
        Vector3 vec = m_vecFrom + (Target() - m_vecFrom) * fEased;
        switch (m_kind)
        {
            case Kind.Move:
            case Kind.Move2D:
                m_goTarget.transform.position = vec;
                break;
            case Kind.MoveLocalY:
                Vector3 vecLocal = m_goTarget.transform.localPosition;
                vecLocal.y = vec.x;
                m_goTarget.transform.localPosition = vecLocal;
                break;
            case Kind.Rotate:
                m_goTarget.transform.eulerAngles = vec;
                break;
            case Kind.Scale:
                m_goTarget.transform.localScale = vec;
                break;
        }

        float fValue = m_kind == Kind.Value ? vec.x : fEased;
        Color color = new Color(
            m_colorFrom.r + (m_colorTo.r - m_colorFrom.r) * fEased,
            m_colorFrom.g + (m_colorTo.g - m_colorFrom.g) * fEased,
            m_colorFrom.b + (m_colorTo.b - m_colorFrom.b) * fEased,
            m_colorFrom.a + (m_colorTo.a - m_colorFrom.a) * fEased);
        m_onUpdateFloat?.Invoke(fValue);
        m_onUpdateFloatObject?.Invoke(fValue, m_objOnUpdateParam);
        m_onUpdateRatio?.Invoke(fValue, fRatio);
        m_onUpdateVector2?.Invoke(new Vector2(vec.x, vec.y));
        m_onUpdateVector3?.Invoke(vec);
        m_onUpdateVector3Object?.Invoke(vec, m_objOnUpdateParam);
        m_onUpdateColor?.Invoke(color);
        m_onUpdateColorObject?.Invoke(color, m_objOnUpdateParam);
    }

    private float Ease(float t)
    {
        switch (m_easeType)
        {
            case LeanTweenType.easeInQuad: case LeanTweenType.easeInCubic: case LeanTweenType.easeInQuart:
            case LeanTweenType.easeInQuint: case LeanTweenType.easeInSine: case LeanTweenType.easeInExpo:
            case LeanTweenType.easeInCirc: case LeanTweenType.easeInBounce: case LeanTweenType.easeInBack:
            case LeanTweenType.easeInElastic:
                return EaseIn(m_easeType, t);
            case LeanTweenType.easeOutQuad: case LeanTweenType.easeOutCubic: case LeanTweenType.easeOutQuart:
            case LeanTweenType.easeOutQuint: case LeanTweenType.easeOutSine: case LeanTweenType.easeOutExpo:
            case LeanTweenType.easeOutCirc: case LeanTweenType.easeOutBounce: case LeanTweenType.easeOutBack:
            case LeanTweenType.easeOutElastic:
                return 1f - EaseIn(m_easeType - 1, 1f - t);
            case LeanTweenType.easeInOutQuad: case LeanTweenType.easeInOutCubic: case LeanTweenType.easeInOutQuart:
            case LeanTweenType.easeInOutQuint: case LeanTweenType.easeInOutSine: case LeanTweenType.easeInOutExpo:
            case LeanTweenType.easeInOutCirc: case LeanTweenType.easeInOutBounce: case LeanTweenType.easeInOutBack:
            case LeanTweenType.easeInOutElastic:
                return t < 0.5f ? EaseIn(m_easeType - 2, 2f * t) * 0.5f : 1f - EaseIn(m_easeType - 2, 2f - 2f * t) * 0.5f;
            case LeanTweenType.easeSpring:
                return 1f - (float)(Math.Cos(t * Math.PI * 4.5) * Math.Exp(-6.0 * t)) * (1f - t);
            case LeanTweenType.punch:
                return (float)Math.Sin(t * Math.PI * 3.0) * (1f - t);
            case LeanTweenType.easeShake:
                return (float)Math.Sin(t * Math.PI * 8.0) * (1f - t);
            case LeanTweenType.animationCurve:
                return m_curveEase != null ? m_curveEase.Evaluate(t) : t;
        }
        return t;
    }

    // The ease-in curve of a family; the out and in-out curves are built from it.
    private float EaseIn(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeInQuad:
                return t * t;
            case LeanTweenType.easeInCubic:
                return t * t * t;
            case LeanTweenType.easeInQuart:
                return t * t * t * t;
            case LeanTweenType.easeInQuint:
                return t * t * t * t * t;
            case LeanTweenType.easeInSine:
                return 1f - (float)Math.Cos(t * Math.PI * 0.5);
            case LeanTweenType.easeInExpo:
                return t <= 0f ? 0f : (float)Math.Pow(2.0, 10.0 * (t - 1f));
            case LeanTweenType.easeInCirc:
                return 1f - (float)Math.Sqrt(Math.Max(1f - t * t, 0f));
            case LeanTweenType.easeInBack:
                return t * t * ((m_fOvershoot + 1f) * t - m_fOvershoot);
            case LeanTweenType.easeInElastic:
                if (t <= 0f || t >= 1f)
                {
                    return t;
                }
                return -(float)(Math.Pow(2.0, 10.0 * (t - 1f)) * Math.Sin((t - 1f - m_fPeriod / 4f) * 2.0 * Math.PI / m_fPeriod));
            case LeanTweenType.easeInBounce:
                return 1f - BounceOut(1f - t);
        }
        return t;
    }

    private static float BounceOut(float t)
    {
        if (t < 1f / 2.75f)
        {
            return 7.5625f * t * t;
        }
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    public LTDescr updateNow()
    {
        if (!m_bEnded && Advance(0f))
        {
            LeanTween.Remove(this);
        }
        return this;
    }

    public bool updateInternal()
    {
        bool bFinished = m_bEnded || Advance(Time.deltaTime);
        if (bFinished)
        {
            LeanTween.Remove(this);
        }
        return bFinished;
    }

    public void callOnCompletes()
    {
        m_onComplete?.Invoke();
        m_onCompleteObject?.Invoke(m_objOnCompleteParam);
    }

    public LTDescr pause()
    {
        m_bPaused = true;
        return this;
    }

    public LTDescr resume()
    {
        m_bPaused = false;
        return this;
    }

    public LTDescr setId(uint _id, uint _global_counter)
    {
        id = (int)(_id | (_global_counter << 16));
        return this;
    }

    public LTDescr setTime(float time)
    {
        m_fTime = time;
        return this;
    }

    // The time already run, in seconds.
    public LTDescr setPassed(float passed)
    {
        m_fPassed = passed;
        return this;
    }

    // Units per second; the length follows from the distance when the tween starts.
    public LTDescr setSpeed(float speed)
    {
        m_fSpeed = speed;
        ApplySpeed();
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        m_fDelay = delay;
        return this;
    }

    public LTDescr setFrom(float from)
    {
        return setFrom(new Vector3(from, 0f, 0f));
    }

    public LTDescr setFrom(Vector3 from)
    {
        m_vecFrom = from;
        m_bHasInitialized = true;
        return this;
    }

    public LTDescr setFromColor(Color col)
    {
        m_colorFrom = col;
        return this;
    }

    public LTDescr setTo(Vector3 to)
    {
        m_vecTo = to;
        m_trTo = null;
        m_bUseDiff = false;
        return this;
    }

    public LTDescr setTo(Transform to)
    {
        m_trTo = to;
        return this;
    }

    public LTDescr setDiff(Vector3 diff)
    {
        m_vecDiff = diff;
        m_bUseDiff = true;
        return this;
    }

    public LTDescr setHasInitialized(bool has)
    {
        m_bHasInitialized = has;
        return this;
    }

    /// <summary>
    /// Real LeanTween uses this axis for rotateAround tweens. Here it is only stored, and no tween
    /// turns about it.
    /// </summary>
    public LTDescr setAxis(Vector3 axis)
    {
        m_vecAxis = axis;
        return this;
    }

    public LTDescr setPoint(Vector3 point)
    {
        m_vecPoint = point;
        return this;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        m_easeType = easeType;
        return this;
    }

    public LTDescr setEase(AnimationCurve easeCurve)
    {
        m_curveEase = easeCurve;
        m_easeType = LeanTweenType.animationCurve;
        return this;
    }

    public LTDescr setEaseLinear() { return setEase(LeanTweenType.linear); }
    public LTDescr setEaseSpring() { return setEase(LeanTweenType.easeSpring); }
    public LTDescr setEasePunch() { return setEase(LeanTweenType.punch); }
    public LTDescr setEaseShake() { return setEase(LeanTweenType.easeShake); }
    public LTDescr setEaseInQuad() { return setEase(LeanTweenType.easeInQuad); }
    public LTDescr setEaseOutQuad() { return setEase(LeanTweenType.easeOutQuad); }
    public LTDescr setEaseInOutQuad() { return setEase(LeanTweenType.easeInOutQuad); }
    public LTDescr setEaseInCubic() { return setEase(LeanTweenType.easeInCubic); }
    public LTDescr setEaseOutCubic() { return setEase(LeanTweenType.easeOutCubic); }
    public LTDescr setEaseInOutCubic() { return setEase(LeanTweenType.easeInOutCubic); }
    public LTDescr setEaseInQuart() { return setEase(LeanTweenType.easeInQuart); }
    public LTDescr setEaseOutQuart() { return setEase(LeanTweenType.easeOutQuart); }
    public LTDescr setEaseInOutQuart() { return setEase(LeanTweenType.easeInOutQuart); }
    public LTDescr setEaseInQuint() { return setEase(LeanTweenType.easeInQuint); }
    public LTDescr setEaseOutQuint() { return setEase(LeanTweenType.easeOutQuint); }
    public LTDescr setEaseInOutQuint() { return setEase(LeanTweenType.easeInOutQuint); }
    public LTDescr setEaseInSine() { return setEase(LeanTweenType.easeInSine); }
    public LTDescr setEaseOutSine() { return setEase(LeanTweenType.easeOutSine); }
    public LTDescr setEaseInOutSine() { return setEase(LeanTweenType.easeInOutSine); }
    public LTDescr setEaseInExpo() { return setEase(LeanTweenType.easeInExpo); }
    public LTDescr setEaseOutExpo() { return setEase(LeanTweenType.easeOutExpo); }
    public LTDescr setEaseInOutExpo() { return setEase(LeanTweenType.easeInOutExpo); }
    public LTDescr setEaseInCirc() { return setEase(LeanTweenType.easeInCirc); }
    public LTDescr setEaseOutCirc() { return setEase(LeanTweenType.easeOutCirc); }
    public LTDescr setEaseInOutCirc() { return setEase(LeanTweenType.easeInOutCirc); }
    public LTDescr setEaseInBounce() { return setEase(LeanTweenType.easeInBounce); }
    public LTDescr setEaseOutBounce() { return setEase(LeanTweenType.easeOutBounce); }
    public LTDescr setEaseInOutBounce() { return setEase(LeanTweenType.easeInOutBounce); }
    public LTDescr setEaseInBack() { return setEase(LeanTweenType.easeInBack); }
    public LTDescr setEaseOutBack() { return setEase(LeanTweenType.easeOutBack); }
    public LTDescr setEaseInOutBack() { return setEase(LeanTweenType.easeInOutBack); }
    public LTDescr setEaseInElastic() { return setEase(LeanTweenType.easeInElastic); }
    public LTDescr setEaseOutElastic() { return setEase(LeanTweenType.easeOutElastic); }
    public LTDescr setEaseInOutElastic() { return setEase(LeanTweenType.easeInOutElastic); }

    // The back curves' overshoot.
    public LTDescr setOvershoot(float overshoot)
    {
        m_fOvershoot = overshoot;
        return this;
    }

    // The elastic curves' period.
    public LTDescr setPeriod(float period)
    {
        m_fPeriod = period;
        return this;
    }

    public LTDescr setLoopType(LeanTweenType loopType)
    {
        m_loopType = loopType;
        return this;
    }

    // Passes to run (a ping-pong counts there and back as one); -1 runs forever.
    public LTDescr setLoopCount(int loopCount)
    {
        if (m_loopType == LeanTweenType.once)
        {
            m_loopType = LeanTweenType.clamp;
        }
        m_nLoopCount = loopCount;
        return this;
    }

    public LTDescr setRepeat(int repeat)
    {
        return setLoopCount(repeat);
    }

    public LTDescr setLoopOnce()
    {
        m_loopType = LeanTweenType.once;
        return this;
    }

    public LTDescr setLoopClamp()
    {
        return setLoopClamp(-1);
    }

    public LTDescr setLoopClamp(int loops)
    {
        m_loopType = LeanTweenType.clamp;
        m_nLoopCount = loops;
        return this;
    }

    public LTDescr setLoopPingPong()
    {
        return setLoopPingPong(-1);
    }

    public LTDescr setLoopPingPong(int loops)
    {
        m_loopType = LeanTweenType.pingPong;
        m_nLoopCount = loops;
        return this;
    }

    /// <summary>
    /// Real LeanTween then times the tween by its own estimate of real time. Here the flag is only
    /// stored.
    /// </summary>
    public LTDescr setUseEstimatedTime(bool useEstimatedTime)
    {
        m_bUseEstimatedTime = useEstimatedTime;
        return this;
    }

    /// <summary>
    /// Real LeanTween steps such a tween by unscaled time, so it keeps running while Time.timeScale
    /// is 0. This stub only stores the flag, and updateInternal always steps by Time.deltaTime.
    /// </summary>
    public LTDescr setIgnoreTimeScale(bool useUnScaledTime)
    {
        m_bIgnoreTimeScale = useUnScaledTime;
        return this;
    }

    // Counts frames instead of seconds.
    public LTDescr setUseFrames(bool useFrames)
    {
        m_bUseFrames = useFrames;
        return this;
    }

    /// <summary>
    /// Real LeanTween then steps the tween by LeanTween.dtManual. This stub only stores the flag,
    /// and updateInternal still uses Time.deltaTime.
    /// </summary>
    public LTDescr setUseManualTime(bool useManualTime)
    {
        m_bUseManualTime = useManualTime;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        m_onComplete = onComplete;
        return this;
    }

    public LTDescr setOnComplete(Action<object> onComplete)
    {
        m_onCompleteObject = onComplete;
        return this;
    }

    public LTDescr setOnComplete(Action<object> onComplete, object onCompleteParam)
    {
        m_objOnCompleteParam = onCompleteParam;
        return setOnComplete(onComplete);
    }

    public LTDescr setOnCompleteParam(object onCompleteParam)
    {
        m_objOnCompleteParam = onCompleteParam;
        return this;
    }

    public LTDescr setOnCompleteOnRepeat(bool isOn)
    {
        m_bOnCompleteOnRepeat = isOn;
        return this;
    }

    public LTDescr setOnCompleteOnStart(bool isOn)
    {
        m_bOnCompleteOnStart = isOn;
        return this;
    }

    public LTDescr setDestroyOnComplete(bool doesDestroy)
    {
        m_bDestroyOnComplete = doesDestroy;
        return this;
    }

    public LTDescr setOnStart(Action onStart)
    {
        m_onStart = onStart;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        m_onUpdateFloat = onUpdate;
        return this;
    }

    public LTDescr setOnUpdate(Action<Color> onUpdate)
    {
        return setOnUpdateColor(onUpdate);
    }

    public LTDescr setOnUpdate(Action<Color, object> onUpdate)
    {
        return setOnUpdateColor(onUpdate);
    }

    public LTDescr setOnUpdate(Action<float, object> onUpdate, object onUpdateParam = null)
    {
        m_onUpdateFloatObject = onUpdate;
        return SetUpdateParam(onUpdateParam);
    }

    public LTDescr setOnUpdate(Action<Vector3, object> onUpdate, object onUpdateParam = null)
    {
        m_onUpdateVector3Object = onUpdate;
        return SetUpdateParam(onUpdateParam);
    }

    public LTDescr setOnUpdate(Action<Vector2> onUpdate, object onUpdateParam = null)
    {
        m_onUpdateVector2 = onUpdate;
        return SetUpdateParam(onUpdateParam);
    }

    public LTDescr setOnUpdate(Action<Vector3> onUpdate, object onUpdateParam = null)
    {
        m_onUpdateVector3 = onUpdate;
        return SetUpdateParam(onUpdateParam);
    }

    private LTDescr SetUpdateParam(object onUpdateParam)
    {
        if (onUpdateParam != null)
        {
            m_objOnUpdateParam = onUpdateParam;
        }
        return this;
    }

    // Called with the value and the time ratio of the pass.
    public LTDescr setOnUpdateRatio(Action<float, float> onUpdate)
    {
        m_onUpdateRatio = onUpdate;
        return this;
    }

    public LTDescr setOnUpdateObject(Action<float, object> onUpdate)
    {
        m_onUpdateFloatObject = onUpdate;
        return this;
    }

    public LTDescr setOnUpdateVector2(Action<Vector2> onUpdate)
    {
        m_onUpdateVector2 = onUpdate;
        return this;
    }

    public LTDescr setOnUpdateVector3(Action<Vector3> onUpdate)
    {
        m_onUpdateVector3 = onUpdate;
        return this;
    }

    // Colors run from setFromColor's color to white.
    public LTDescr setOnUpdateColor(Action<Color> onUpdate)
    {
        m_onUpdateColor = onUpdate;
        return this;
    }

    public LTDescr setOnUpdateColor(Action<Color, object> onUpdate)
    {
        m_onUpdateColorObject = onUpdate;
        return this;
    }

    public LTDescr setOnUpdateParam(object onUpdateParam)
    {
        m_objOnUpdateParam = onUpdateParam;
        return this;
    }

    /// <summary>
    /// Real LeanTween turns the object to face along its path as it moves. This stub only stores
    /// the flag; a move sets position alone and never rotates the object.
    /// </summary>
    public LTDescr setOrientToPath(bool doesOrient)
    {
        m_bOrientToPath = doesOrient;
        return this;
    }

    public LTDescr setOrientToPath2d(bool doesOrient2d)
    {
        m_bOrientToPath2d = doesOrient2d;
        return this;
    }

    public LTDescr setRect(LTRect rect)
    {
        m_ltRect = rect;
        return this;
    }

    public LTDescr setRect(Rect rect)
    {
        m_rect = rect;
        return this;
    }

    /// <summary>
    /// Real LeanTween moves or resizes this RectTransform in its UI tweens. Here it is only stored.
    /// </summary>
    public LTDescr setRect(RectTransform rectTransform)
    {
        m_rectTransform = rectTransform;
        return this;
    }

    /// <summary>
    /// Real LeanTween moves along the given bezier path. Here the path is only stored, and a move
    /// still goes in a straight line from m_vecFrom to its target.
    /// </summary>
    public LTDescr setPath(LTBezierPath path)
    {
        m_path = path;
        return this;
    }

    public LTDescr setAudio(object audio)
    {
        m_objAudio = audio;
        return this;
    }

    /// <summary>
    /// Real LeanTween shows these sprites one after another on the target. This stub never changes
    /// a sprite and keeps the array only so setFrameRate can work out the length.
    /// </summary>
    public LTDescr setSprites(Sprite[] sprites)
    {
        m_arrSprites = sprites;
        return this;
    }

    // With sprites set, the tween lasts one frame per sprite.
    public LTDescr setFrameRate(float frameRate)
    {
        m_fFrameRate = frameRate;
        if (m_arrSprites != null && frameRate > 0f)
        {
            m_fTime = m_arrSprites.Length / frameRate;
        }
        return this;
    }
}
