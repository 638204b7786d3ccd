/*
 * Checks that the Host's frame stepping fires a LeanTween delayed call and a one-second move on
 * the frames their times fall on, and only once each.
 */
using System.IO;
using Player;
using UnityEngine;

public class TweenTimingTests
{
    [Fact]
    public void DelayedCallAndTweenFireOnTheirFrames()
    {
        Host host = new Host(Host.FindProjectRoot(), Path.Combine(Path.GetTempPath(), "TweenTimingTests"));
        GameObject go = new GameObject("Mover");
        int nCalls = 0;
        int nEnds = 0;
        LeanTween.delayedCall(0.5f, () => nCalls++);
        LeanTween.moveLocalY(go, 10f, 1f).setOnComplete(() => nEnds++);

        // 0.48 seconds is just short of the 0.5-second delay; one more frame crosses it.
        host.Wait(0.48f);
        Assert.Equal(0, nCalls);
        host.Wait(Host.FrameTime);
        Assert.Equal(1, nCalls);
        // Halfway through its second, the move sits strictly between 0 and 10.
        Assert.True(go.transform.localPosition.y > 0f && go.transform.localPosition.y < 10f);
        Assert.Equal(0, nEnds);

        host.Wait(0.5f);
        Assert.Equal(1, nEnds);
        Assert.Equal(10f, go.transform.localPosition.y, 3);
        // A further second shows that neither callback fires again.
        host.Wait(1f);
        Assert.Equal(1, nCalls);
        Assert.Equal(1, nEnds);
    }
}
