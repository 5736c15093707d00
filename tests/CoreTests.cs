/*
 * Checks two small helpers: Mathf2.MapValue maps a value linearly from one range to another
 * without clamping, and DelayShow hides its target at once and shows it again after the delay.
 */
using UnityEngine;
using Xunit;

public class CoreTests : GameTest
{
    [Fact]
    public void MapValueRemapsLinearlyWithoutClamping()
    {
        // 5 is halfway from 0 to 10, so the result is 100 + 0.5 × 100 = 150; 20 is twice the
        // range, which gives 300.
        Assert.Equal(150f, Mathf2.MapValue(5, 0, 10, 100, 200));
        Assert.Equal(300f, Mathf2.MapValue(20, 0, 10, 100, 200));
    }

    [Fact]
    public void DelayShowHidesAndShowsAgainAfterItsTime()
    {
        var shower = new GameObject("DelayShow").AddComponent<DelayShow>();
        var target = new GameObject("target");
        shower.ShowDelay(target, 1f);
        Assert.False(target.activeSelf);
        Engine.Wait(0.9f);
        Assert.False(target.activeSelf);
        Engine.Wait(0.2f);
        Assert.True(target.activeSelf);
    }
}
