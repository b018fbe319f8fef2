using UnityEngine;
using Xunit;

public class CameraTests
{
    [Fact]
    public void HoldingLeftMovesTheCameraAndStopsPastTheBound()
    {
        var cam = new GameObject("Main Camera").AddComponent<CamMovement>();
        Engine.Hold("left", true);
        for (int i = 0; i < 10; i++) Engine.Frame();
        Assert.Equal(-3f, cam.transform.position.x, 3);
        for (int i = 0; i < 190; i++) Engine.Frame();
        Engine.Hold("left", false);
        Assert.InRange(cam.transform.position.x, -33.31f, -33f);
    }
}
