/*
 * Checks the helper types one at a time without a host: GameResult's free-spin counting,
 * SlotsNumber's rolling text, SymbolObjectPool's reuse, EffectCache's reuse and Rc4Helper's round
 * trip. Tests that make game objects call Engine.Reset first and advance time with Engine.Step.
 */
using DalnoTo;
using TMPro;
using UnityEngine;

// The rules of the game's helper types that the jobs rest on.
public class CoreRulesTests
{
    // GameResult: a free-spin session is counted by the spin button and closed by the next Spin.
    [Fact]
    public void FreeSpinSessionClosesOnTheSpinAfterTheLastFreeSpin()
    {
        GameResult result = new GameResult();
        result.FreeSpinTotalCount = 2;
        Assert.True(result.HasFreeSpin());
        // Free spins are granted but none has been counted yet, so the session is not running.
        Assert.False(result.InFreeSpin());

        for (int i = 0; i < 2; i++)
        {
            // Spin gives false while the session goes on; the test counts each free spin itself.
            Assert.False(result.Spin());
            result.FreeSpinCount++;
            Assert.True(result.InFreeSpin());
        }
        Assert.False(result.HasFreeSpin());

        // Trace: the count goes 0, 1, 2 of a total of 2, so this Spin comes after the last free
        // spin, returns true and clears the total.
        Assert.True(result.Spin());
        Assert.False(result.InFreeSpin());
        Assert.False(result.HasFreeSpin());
        Assert.Equal(0, result.FreeSpinTotalCount);
    }

    [Fact]
    public void GameWinAddsUpInASessionAndStartsAgainOutsideOne()
    {
        GameResult result = new GameResult();
        result.FreeSpinTotalCount = 1;
        result.FreeSpinCount = 1;
        result.GameWin = 30;
        result.FreeSpinTotalWins = 30;
        result.m_fWinMultiple = 3;

        // Closing the session clears the session wins and sets the multiplier back to 1.
        Assert.True(result.Spin());
        Assert.Equal(0, result.GameWin);
        Assert.Equal(0, result.FreeSpinTotalWins);
        Assert.Equal(1f, result.m_fWinMultiple);

        result.GameWin = 5;
        result.ReSpinTotalCount = 3;
        // With respins pending, Spin returns false and GameWin keeps what it had.
        Assert.False(result.Spin());
        Assert.Equal(5, result.GameWin);
    }

    // SlotsNumber: the rolling number on a text, moved by its owner's Update.
    [Fact]
    public void SlotsNumberReachesItsTargetWhenItsTimeEnds()
    {
        Engine.Reset();
        TextMeshProUGUI text = new GameObject("Win").AddComponent<TextMeshProUGUI>();
        // The N0 format shows whole numbers with group separators, so 1000 prints as "1,000".
        SlotsNumber number = new SlotsNumber("N0", 0, 1e9, 0, 1f);
        number.AddUIText(text);
        number.SetTimeEndFlag(true);

        number.ChangeTo(1000, 1f);
        Engine.Step(0.5f);
        number.Update();
        // The value moves linearly over the 1 s given: at half the time it shows half of 1000.
        Assert.Equal("500", text.text);
        Engine.Step(0.5f);
        number.Update();
        Assert.Equal("1,000", text.text);
    }

    [Fact]
    public void SlotsNumberJumpsOnATimeOfZero()
    {
        Engine.Reset();
        TextMeshPro text = new GameObject("Jackpot").AddComponent<TextMeshPro>();
        SlotsNumber number = new SlotsNumber("N0", 0, 1e9, 0, 0.01f);
        number.AddUIText(text);

        number.End(200);
        // A time of 0 sets 200 + 50 at once, with no Update call.
        number.ChangeDelta(50, 0);
        Assert.Equal("250", text.text);
    }

    [Fact]
    public void SlotsNumberKeepsItsValueWithinItsBounds()
    {
        Engine.Reset();
        TextMeshProUGUI text = new GameObject("Win").AddComponent<TextMeshProUGUI>();
        SlotsNumber number = new SlotsNumber("N0", 0, 1000, 0, 1f);
        number.AddUIText(text);

        // The upper bound of 1000 from the constructor clamps 5000; further down, the lower bound
        // of 0 clamps -5.
        number.ChangeTo(5000, 0);
        Assert.Equal("1,000", text.text);
        number.End(-5);
        Assert.Equal("0", text.text);
    }

    // SymbolObjectPool: symbols are reused per prefab; foreign objects are destroyed.
    [Fact]
    public void PoolHandsOutAnUnspawnedObjectAgain()
    {
        Engine.Reset();
        GameObject prefab = new GameObject("Symbol");
        SymbolObjectPool.AddPoolItem(prefab, 1);

        GameObject go = SymbolObjectPool.Spawn(prefab);
        Assert.True(go.activeSelf);
        SymbolObjectPool.Unspawn(go);
        Assert.False(go.activeSelf);

        GameObject goAgain = SymbolObjectPool.Spawn(prefab);
        Assert.Same(go, goAgain);
        Assert.True(goAgain.activeSelf);
        // While the pooled object is out, a second Spawn makes a new one.
        Assert.NotSame(go, SymbolObjectPool.Spawn(prefab));
    }

    [Fact]
    public void PoolDestroysAnUnspawnedObjectItDidNotMake()
    {
        Engine.Reset();
        GameObject prefab = new GameObject("Symbol");
        GameObject goCopy = Object.Instantiate(prefab);

        SymbolObjectPool.Unspawn(goCopy);
        // One step lets the destruction take effect; Unity's == null is then true for the
        // destroyed object.
        Engine.Step(0.02f);
        Assert.True(goCopy == null);
    }

    // EffectCache: a world-space particle effect is cleared before it is handed out again.
    [Fact]
    public void ACachedWorldSpaceParticleEffectIsClearedBeforeReuse()
    {
        Engine.Reset();
        new GameObject("LevelInfo");
        GameObject go = new GameObject("target_collect_ice");
        ParticleSystem ps = new GameObject("Particle System").AddComponent<ParticleSystem>();
        ps.transform.SetParent(go.transform);
        EffectObj effectObj = go.AddComponent<EffectObj>();
        effectObj.m_effectGo = go;
        string strKey = "Assets/Themes/Witch/SpecialEffectAnimation/target_collect_ice.prefab";
        EffectCache.addCacheEffect(strKey, effectObj);
        // This marks the cached effect as free, so getCacheEffect may hand it out again.
        effectObj.m_bUsed = false;

        Assert.Same(effectObj, EffectCache.getCacheEffect(strKey));
        // The clearing shows through the child particle system's startDelay, which is set to 0.05.
        Assert.Equal(0.05f, ps.startDelay);
    }

    // Rc4Helper: what it encodes it decodes.
    [Fact]
    public void Rc4RoundTrip()
    {
        string strText = "Spin 25 lines, bet 5000";
        string strHex = Rc4Helper.EncodeRC4(strText);
        // The hex output differs from the text, and decoding gives the text back unchanged.
        Assert.NotEqual(strText, strHex);
        Assert.Equal(strText, Rc4Helper.DecodeRC4(strHex));
    }
}
