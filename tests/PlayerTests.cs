using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void J12_RunIsCappedOnGroundAndStopsOnRelease()
    {
        Play.Scene();
        var rb = GameScenes.Player.GetComponent<Rigidbody2D>();
        Host.Press(KeyCode.LeftArrow);
        Host.Step(10);
        Assert.Equal(-4f, rb.velocity.x, 3);
        Host.Step(20);
        Assert.Equal(-5f, rb.velocity.x, 3);
        Assert.True(GameScenes.MainCamera.GetComponent<CameraFollow>().zoomOut);
        Host.Release(KeyCode.LeftArrow);
        Host.Step(2);
        Assert.Equal(0f, rb.velocity.x);
    }
}
