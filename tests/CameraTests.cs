/*
 * Exercises the camera code: BoundsCheck turning a point's position on a rectangle into edge
 * flags, CameraFlash fading an Image out and then deactivating its owner, and CameraFollow2D,
 * which sizes the orthographic camera from Screen on load, follows an attached target only once it
 * passes the child borders, and fades a BlurOptimized effect in and out along animCurve. Follow
 * builds that camera with fields set by name. Each follow test sets the screen size and calls
 * Host.Load before reading the size or attaching a target. Times are traced at 0.02 s a frame.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class CameraTests : SceneTest {
    /// <summary>
    /// A camera at the origin with borders 2 above and below it, as its children, and a still target.
    /// </summary>
    CameraFollow2D Follow(int width, int height, out Rigidbody2D target) {
        // The screen is set before the rig is built because the orthographic size the tests expect
        // after Load differs by screen shape.
        Screen.width = width;
        Screen.height = height;
        GameObject owner = new GameObject("Camera");
        owner.AddComponent<Camera>();
        owner.AddComponent<BlurOptimized>().enabled = false;
        GameObject upper = Child(owner, "Upper");
        upper.transform.localPosition = new Vector3(0, 2, 0);
        GameObject lower = Child(owner, "Lower");
        lower.transform.localPosition = new Vector3(0, -2, 0);
        // gravityScale 0 keeps the target where each test puts it.
        target = Add<Rigidbody2D>(new GameObject("Target"), "gravityScale", 0f);
        // animCurve is linear from (0, 0) to (1, 1), so the blur grows in proportion to elapsed
        // time: 1 s fades up to a size of 5.
        return Add<CameraFollow2D>(owner, "upperBorder", upper.transform, "lowwerBorder", lower.transform,
            "animCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)), "blurStartTime", 1f, "blurCloseTime", 1f, "blurMaxValue", 5f);
    }

    [Fact]
    public void BoundsMask() {
        // The rectangle spans x 0 to 4 and y 0 to 2; x 0 is the left edge, x 4 the right edge, y 0
        // the top edge and y 2 the bottom edge.
        Rect bounds = new Rect(0, 0, 4, 2);
        Assert.Equal(BoundsCheck.LEFT, BoundsCheck.Check(new Vector2(0, 1), bounds));
        Assert.Equal(BoundsCheck.RIGHT, BoundsCheck.Check(new Vector2(4, 1), bounds));
        Assert.Equal(BoundsCheck.TOP, BoundsCheck.Check(new Vector2(2, 0), bounds));
        Assert.Equal(BoundsCheck.BOTTOM, BoundsCheck.Check(new Vector2(2, 2), bounds));
        Assert.Equal(0, BoundsCheck.Check(new Vector2(2, 1), bounds));
        // A point beyond the left and bottom edges is flagged the same as one on them.
        Assert.Equal(BoundsCheck.LEFT | BoundsCheck.BOTTOM, BoundsCheck.Check(new Vector2(-1, 3), bounds));
    }

    [Fact]
    public void BoundsCornersCombineTwoFlags() {
        Rect bounds = new Rect(0, 0, 4, 2);
        // Each corner is expected as the sum of its two edge flags; for example, (0, 0) lies on
        // the left and top edges and gives 5.
        Assert.Equal(5, BoundsCheck.Check(new Vector2(0, 0), bounds));
        Assert.Equal(9, BoundsCheck.Check(new Vector2(4, 0), bounds));
        Assert.Equal(6, BoundsCheck.Check(new Vector2(0, 2), bounds));
        Assert.Equal(10, BoundsCheck.Check(new Vector2(4, 2), bounds));
    }

    [Fact]
    public void CameraFlash() {
        GameObject owner = new GameObject("Flash");
        owner.SetActive(false);
        Image image = owner.AddComponent<Image>();
        CameraFlash flash = Add<CameraFlash>(owner, "cameraFlash", image);
        // Full alpha at the start makes the fade easy to trace: 25 frames (0.5 s) leave alpha 0.5,
        // so the fade is linear over about a second, and by 1.02 s the owner is inactive again.
        flash.currentColor = new Color(1, 1, 1, 1);
        Host.Load();
        flash.Flash();
        Host.Frame(25);
        Assert.Equal(0.5f, image.color.a, 2);
        Assert.True(owner.activeSelf);
        Host.Frame(26);
        Assert.False(owner.activeSelf);
    }

    [Fact]
    public void CameraFollowAndBlur() {
        CameraFollow2D follow = Follow(1080, 2220, out Rigidbody2D target);
        BlurOptimized blur = follow.GetComponent<BlurOptimized>();
        Host.Load();
        // A 1080 × 2220 screen is expected to give size 12, against 5 for 1080 × 1920.
        Assert.Equal(12, follow.GetComponent<Camera>().orthographicSize);
        follow.AttachTarget(target, new Vector3(0, 0, -10));
        // The target moves above the upper border at y 2. After 0.6 s the camera is only part of
        // the way there, between 0.5 and 1, rather than jumping.
        target.transform.position = new Vector3(0, 3, 0);
        Host.Frame(30);
        Assert.InRange(follow.transform.position.y, 0.5f, 1f);

        follow.StartBlur();
        Assert.True(blur.enabled);
        Host.Frame(25);
        // 0.5 s into the 1 s fade the blur is near half of 5; by 1.1 s it holds at the maximum.
        Assert.InRange(blur.blurSize, 2f, 3f);
        Host.Frame(30);
        Assert.Equal(5, blur.blurSize);
        follow.StopBlur();
        Host.Frame(60);
        // After the 1.2 s fade-out, the size is 0 and the effect is disabled again.
        Assert.Equal(0, blur.blurSize);
        Assert.False(blur.enabled);

        // Half-second fades reach their ends, and a start during the fade-out keeps the blur on.
        Host.Set(follow, "blurStartTime", 0.5f);
        Host.Set(follow, "blurCloseTime", 0.5f);
        follow.StartBlur();
        Host.Frame(30);
        // With 0.5 s fades, 30 frames (0.6 s) are enough to reach 5.
        Assert.Equal(5, blur.blurSize);
        follow.StopBlur();
        Host.Frame(10);
        // The restart comes 0.2 s into the fade-out; the blur stays enabled and climbs back to 5.
        follow.StartBlur();
        Host.Frame(60);
        Assert.True(blur.enabled);
        Assert.Equal(5, blur.blurSize);

        follow.DetachTarget(new Vector3(0, 0, -10));
        Host.Frame();
        // One frame after DetachTarget, the camera sits exactly at the given position.
        Assert.Equal(new Vector3(0, 0, -10), follow.transform.position);
    }

    [Fact]
    public void TheCameraFollowsOnlyBeyondItsBorders() {
        CameraFollow2D follow = Follow(1080, 1920, out Rigidbody2D target);
        Host.Load();
        follow.AttachTarget(target, new Vector3(0, 0, -10));
        target.transform.position = new Vector3(0, 1.9f, 0);
        Host.Frame(10);
        // y 1.9 is still inside the upper border at 2, so the camera does not move at all.
        Assert.Equal(0, follow.transform.position.y);
        target.transform.position = new Vector3(0, -3, 0);
        Host.Frame(10);
        // y -3 is past the lower border at -2, so the camera moves down.
        Assert.True(follow.transform.position.y < -0.2f);
    }

    [Fact]
    public void OrthographicSizeByAspectAndForTheNotchedSize() {
        CameraFollow2D follow = Follow(1080, 1920, out _);
        Host.Load();
        Assert.Equal(5, follow.GetComponent<Camera>().orthographicSize);
        Host.Reset();
        follow = Follow(1125, 2436, out _);
        Host.Load();
        // A 1125 × 2436 screen, taller in proportion, is expected to give 13; Host.Reset runs
        // between the two rigs.
        Assert.Equal(13, follow.GetComponent<Camera>().orthographicSize);
    }
}
