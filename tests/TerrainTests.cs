/*
 * Drives the Terrain level with the mouse and fire button: a click adds a path point that the dots
 * and box collider follow, the Toss body lands turned to the surface and jumps on a swipe, and the
 * camera, tumbleweeds and crate are checked over frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TerrainTests
{
    static void Load()
    {
        // Placed before the load, so the first frame reads it.
        Input.mousePosition = new Vector3(400, 240, 0);
        Scene.Load("Terrain");
        Scene.Frames(1);
    }

    [Fact]
    public void AClickAddsATerrainPointAndTheDotsFollowThePath()
    {
        Load();
        Ferr2D_Path path = Scene.Get<Ferr2D_Path>("Terrain");
        Scene.Near(new Vector3(-4, -1, 0), Scene.Find("Vert1").transform.position);
        // A click at (692, 191) adds a sixth point, near (9, 0.49) as checked below.
        Input.mousePosition = new Vector3(692, 191, 0);
        Scene.Tap("Fire1");
        Assert.Equal(6, path.Count);
        // A dot deleted in the editor is replaced when the sync toggle is set.
        FerrDotAnim dots = Scene.Get<FerrDotAnim>("Terrain");
        Object.DestroyImmediate(Scene.Find("Vert3"));
        dots.syncChildren = true;
        Scene.Frames(1);
        // With sync set, one frame restores a dot for each of the six points.
        Assert.Equal(6, dots.dotsForAnimation.Count(dot => dot != null));
        Scene.Near(new Vector3(9, 0.49f, 0), path.pathVerts[5]);
        BoxCollider2D box = Scene.Get<BoxCollider2D>("Terrain");
        // Center 0.5 and width 17 put the box from x -8 to 9, reaching the new point.
        Scene.Near(new Vector3(0.5f, 0.5f, 0), box.center);
        Scene.Near(new Vector3(17, 1, 0), box.size);
        // With this set, moving dot Vert1 moves path point 1 on the next frame.
        dots.UpdateFromAnimation = true;
        Scene.Find("Vert1").transform.localPosition = new Vector3(-4, 3, 0);
        Scene.Frames(1);
        Scene.Near(new Vector3(-4, 3, 0), path.pathVerts[1]);
    }

    [Fact]
    public void TossFliesLandsTurnedToTheSurfaceAndJumpsOnASwipe()
    {
        Load();
        Ferr2D_Animator animator = Scene.Get<Ferr2D_Animator>("Visual");
        Transform visual = Scene.Find("Visual").transform;
        Rigidbody2D body = Scene.Get<Rigidbody2D>("Toss");
        // Nine frames in, the visual shows frame 0 or 1 turned 180 degrees; 60 frames later it has
        // landed on frame 5 with no gravity, upright at (0, -0.75).
        Scene.Frames(9);
        Assert.Contains(animator.currentFrame, new[] { 0, 1 });
        Assert.Equal(180, visual.eulerAngles.z, 1.0);
        Scene.Frames(60);
        Assert.Equal(5, animator.currentFrame);
        Assert.Equal(0, body.gravityScale);
        Assert.True(visual.eulerAngles.z < 1 || visual.eulerAngles.z > 359);
        Scene.Near(new Vector3(0, -0.75f, 0), body.transform.position);
        // A press, one frame, then a release 50 px right and 240 px up make the swipe, after which
        // gravity returns and the body rises faster than 5.
        Input.mousePosition = new Vector3(692, 191, 0);
        Input.Hold("Fire1", true);
        Scene.Frames(1);
        Input.mousePosition = new Vector3(742, 431, 0);
        Input.Hold("Fire1", false);
        Scene.Frames(2);
        Assert.Contains(animator.currentFrame, new[] { 2, 3 });
        Assert.Equal(1, body.gravityScale);
        Assert.True(body.velocity.y > 5);
        Scene.Frames(15);
        Assert.Contains(animator.currentFrame, new[] { 0, 1 });
    }

    [Fact]
    public void CameraFollowsTheMouseWeedsBlowAwayAndTheCrateTurns2D()
    {
        // A fixed seed keeps the tumbleweed spawns the same on each run.
        UnityEngine.Random.seed = 2;
        Load();
        Input.mousePosition = new Vector3(600, 340, 0);
        Scene.Frames(1);
        // 200 and 100 px from the load position move the camera 2 and 1 units.
        Scene.Near(new Vector3(2, 1, -10), Camera.main.transform.position);
        GameObject crate = Scene.Find("Crate");
        // The crate has no 3D body or colliders, only a fixed-angle 2D body with continuous
        // collision.
        Assert.Null(crate.GetComponent<Rigidbody>());
        Assert.Null(crate.GetComponent<BoxCollider>());
        Assert.Null(crate.GetComponent<AutoBoxCollider>());
        Rigidbody2D body = crate.GetComponent<Rigidbody2D>();
        Assert.True(body.fixedAngle);
        Assert.Equal(CollisionDetectionMode2D.Continuous, body.collisionDetectionMode);
        GameObject weed = Scene.Find("Tumbleweed(Clone)");
        // The weed starts near x -10, passes 0 within 100 frames and is destroyed 100 frames
        // later, and no weed remains past x 30.5.
        Scene.Near(new Vector3(-10, 0, 0), weed.transform.position, 0.5f);
        Scene.Frames(100);
        Assert.True(weed.transform.position.x > 0);
        Scene.Near(new Vector3(3, -0.5f, 0), crate.transform.position);
        Scene.Frames(100);
        Assert.True(weed == null);
        Assert.True(Object.FindObjectsOfType<TumbleweedMotion>().All(w => w.transform.position.x <= 30.5f));
    }
}
