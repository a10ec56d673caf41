/*
 * Checks, for both script sets, that the camera settles at x −6, pans with a one-finger drag,
 * zooms with a pinch and stops at its right bound.
 */
using UnityEngine;
using Xunit;

public class CameraTests
{
    [Theory]
    [InlineData("js")]
    [InlineData("cs")]
    public void TheCameraFollowsPansAndZoomsWithinItsBounds(string set)
    {
        Play.Start(set, 2);
        Play.Do("frames 150");
        Transform camera = Camera.main.transform;
        Assert.Equal(-6f, camera.position.x, 3);
        Play.Do("touch Began 900 500", "touch Moved 800 500", "frames 1");
        Assert.Equal(-1f, camera.position.x, 3);
        Play.Do("touch Began 400 360 880 360", "touch Moved 500 360 780 360", "touch Moved 600 360 680 360");
        Assert.Equal(8f, Camera.main.orthographicSize);
        Play.Do("touch Moved 300 360 980 360");
        Assert.Equal(4f, Camera.main.orthographicSize);
        Play.Do("touch Began 900 500", "touch Moved 0 500", "frames 1");
        float xDist = Camera.main.GetComponent<PsychoCameraJS>()?.xDist ?? Camera.main.GetComponent<PsychoCameraCS>().xDist;
        // At size 4 on a 1280 by 720 screen, half the view is 4 × 1280/720 ≈ 7.11 units wide, so
        // the camera is expected to stop at xDist − 7.11.
        Assert.Equal(xDist - 4f * 1280f / 720f, camera.position.x, 3);
    }
}
