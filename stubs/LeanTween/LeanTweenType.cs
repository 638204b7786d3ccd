// Stand-in for LeanTween's LeanTweenType, LTRect and LTBezierPath: the ease and loop kinds, and the two types the LTDescr wraps name.

public enum LeanTweenType
{
    linear,
    easeInQuad,
    easeOutQuad,
    easeInOutQuad,
    easeInCubic,
    easeOutCubic,
    easeInOutCubic,
    easeInQuart,
    easeOutQuart,
    easeInOutQuart,
    easeInQuint,
    easeOutQuint,
    easeInOutQuint,
    easeInSine,
    easeOutSine,
    easeInOutSine,
    easeInExpo,
    easeOutExpo,
    easeInOutExpo,
    easeInCirc,
    easeOutCirc,
    easeInOutCirc,
    easeInBounce,
    easeOutBounce,
    easeInOutBounce,
    easeInBack,
    easeOutBack,
    easeInOutBack,
    easeInElastic,
    easeOutElastic,
    easeInOutElastic,
    easeSpring,
    easeShake,
    punch,
    animationCurve,
    once,
    clamp,
    pingPong,
}

// Only passed to LTDescr.setRect and kept there.
public class LTRect
{
}

// Only passed to LTDescr.setPath and kept there.
public class LTBezierPath
{
}
