/*
 * Tests the energy refill and the small prototype scripts, each on an object tree built by hand in
 * the Empty scene. Add builds each tree from slash-separated paths and reuses children that
 * already exist. Host.Wait steps the scene forward, by single frames or by seconds, before each
 * check.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Energy over time; the prototype scripts, each on a small tree in the Empty scene.</summary>
public class PrototypeTests : GameTest
{
    static GameObject Add(GameObject parent, string path, float x = 0, float y = 0)
    {
        // Walks the path one name at a time and makes any missing child at its parent's origin, so
        // "Door/DoorLeft" and "Door/DoorRight" share one Door. Only the last object gets the x, y
        // position.
        foreach (string name in path.Split('/'))
        {
            Transform t = parent.transform.FindChild(name);
            if (t == null) { t = new GameObject(name).transform; t.parent = parent.transform; t.localPosition = Vector3.zero; }
            parent = t.gameObject;
        }
        parent.transform.localPosition = new Vector3(x, y, 0);
        return parent;
    }

    static void StoreLastAddEnergy(int minutesAgo)
    {
        // Writes a time minutesAgo in the past, in the format the energy check parses back.
        PlayerPrefs.SetString("LastAddEnergy", DateTime.Now.AddMinutes(-minutesAgo).ToString("yyyy-MM-dd HH:mm:ss"));
    }

    [Fact]
    public void CanAddEnergyGivesFiveAMinuteOnWholeTenMinutesUpTo150()
    {
        // The first call stores the current time and leaves the starting energy of 50.
        Data.CanAddEnergy();
        DateTime stored = DateTime.ParseExact(PlayerPrefs.GetString("LastAddEnergy"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        Assert.InRange((DateTime.Now - stored).TotalSeconds, 0, 5);
        Assert.Equal(50, Data.GetEnergy());

        // Ten minutes add 50, five per minute. An immediate second call adds nothing, because the
        // stored time was reset.
        StoreLastAddEnergy(10);
        Data.CanAddEnergy();
        Assert.Equal(100, Data.GetEnergy());
        Data.CanAddEnergy();
        Assert.Equal(100, Data.GetEnergy());
        // After fifteen minutes the energy stays at 100; after twenty minutes it ends at 150.
        StoreLastAddEnergy(15);
        Data.CanAddEnergy();
        Assert.Equal(100, Data.GetEnergy());
        StoreLastAddEnergy(20);
        Data.CanAddEnergy();
        Assert.Equal(150, Data.GetEnergy());
    }

    [Fact]
    public void TestShootOpensItsDoorsAndShootsABulletIntoBulletList()
    {
        Engine.Start("Empty");
        GameObject shooter = new GameObject("Shoot");
        // Both doors tween their sprite width from 10 to 200 over one second. Halfway, the width
        // lies in between; after 1.5 seconds it is 200.
        TweenWidth[] doors = { Add(shooter, "Door/DoorLeft").AddComponent<TweenWidth>(), Add(shooter, "Door/DoorRight").AddComponent<TweenWidth>() };
        foreach (TweenWidth door in doors)
        {
            door.gameObject.AddComponent<UISprite>().width = 10;
            (door.from, door.to, door.duration) = (10, 200, 1);
        }
        Add(shooter, "BulletList");
        TestShoot shoot = shooter.AddComponent<TestShoot>();

        Host.Wait(0.5f);
        Assert.All(doors, d => Assert.InRange(d.GetComponent<UISprite>().width, 11, 199));
        Host.Wait(1);
        Assert.All(doors, d => Assert.Equal(200, d.GetComponent<UISprite>().width));

        // The shot clones a bullet into BulletList at (1, 1, 1), and three frames later the bullet
        // has moved 0.003 up.
        shoot.StartShoot();
        Transform bullet = shooter.transform.FindChild("BulletList/Bullet(Clone)/Sprite");
        Assert.Equal(Vector3.one, bullet.position);
        Host.Wait(Host.FrameTime * 3);
        Assert.Equal((1f, 1.003f, 1f), (bullet.position.x, (float)Math.Round(bullet.position.y, 4), bullet.position.z));
    }

    [Fact]
    public void TestBulletMovesAgainstItsDecayByTheParentsAngle()
    {
        Engine.Start("Empty");
        // Each bullet starts at its parent's origin with speed 1. After three frames it has gone 3
        // units along the parent's rotated up direction, so 90 degrees sends it to -x and -90 to
        // +x.
        var expected = new Dictionary<float, Vector3> { { 0, new Vector3(0, 3) }, { 90, new Vector3(-3, 0) }, { 180, new Vector3(0, -3) }, { -90, new Vector3(3, 0) }, { 45, Vector3.zero } };
        var bullets = expected.Keys.ToDictionary(a => a, a =>
        {
            GameObject parent = new GameObject("Shooter" + a);
            parent.transform.localRotation = Quaternion.Euler(0, 0, a);
            TestBullet b = Add(parent, "Sprite").AddComponent<TestBullet>();
            b.speed = 1;
            return b;
        });
        // The MoveToBall bullet heads for the ball at (5, -5) instead, and after three frames it
        // stands at (3, -3).
        TestBullet chaser = Add(new GameObject("Chaser"), "Sprite").AddComponent<TestBullet>();
        (chaser.type, chaser.speed, chaser.Ball) = (TestBullet.MoveType.MoveToBall, 1, new GameObject("Ball"));
        chaser.Ball.transform.position = new Vector3(5, -5, 0);
        Host.Wait(Host.FrameTime * 3);
        foreach (float a in expected.Keys) Assert.Equal(expected[a], bullets[a].transform.position);
        Assert.Equal(new Vector3(3, -3), chaser.transform.position);
    }

    [Fact]
    public void TestCollidorTiltsInsideItsBoxAndLosesLivesOnTriggers()
    {
        Engine.Start("Empty");
        GameObject root = new GameObject("Arena");
        // The corner spheres at (-2, 2) and (2, -2) bound the ball; the X label shows the lives
        // left, starting at 3.
        Add(root, "Background/TopLeft/Sphere", -2, 2);
        Add(root, "Background/BotRight/Sphere", 2, -2);
        UILabel lives = Add(root, "Background/GameObject/X").AddComponent<UILabel>();
        Add(root, "Background/GameObject/S").AddComponent<UILabel>();
        GameObject ball = Add(root, "Stage/Ball");
        UISprite face = ball.AddComponent<UISprite>();
        ball.AddComponent<SphereCollider>();
        ball.AddComponent<TestCollidor>();
        Transform hit = new GameObject("Hit").transform;
        hit.gameObject.AddComponent<SphereCollider>();
        hit.position = new Vector3(10, 10, 0);
        Data.TopScores = 1;

        // A full tilt right moves the ball 0.275 in ten frames, and it then stops at the right
        // edge, x 2. A tilt up and left carries it to the (-2, 2) corner.
        Input.acceleration = new Vector3(1, 0, 0);
        Host.Wait(Host.FrameTime * 10);
        Assert.Equal("3", lives.text);
        Assert.Equal(new Vector3(0.275f, 0), ball.transform.position);
        Host.Wait(2);
        Assert.Equal(new Vector3(2, 0), ball.transform.position);
        Input.acceleration = new Vector3(-1, 1, 0);
        Host.Wait(3);
        Assert.Equal(new Vector3(-2, 2), ball.transform.position);

        // Each time the hit collider is moved onto the ball, the face turns to "cry" and one life
        // is lost. Moving the collider away brings back "normal". Three hits take the lives from 3
        // to 0.
        for (int life = 2; life >= 0; life--)
        {
            hit.position = ball.transform.position;
            Host.Wait(Host.FrameTime);
            Assert.Equal(("cry", life.ToString()), (face.spriteName, lives.text));
            hit.position = new Vector3(10, 10, 0);
            Host.Wait(Host.FrameTime);
            Assert.Equal("normal", face.spriteName);
        }
        // The waits add up to just over five seconds plus sixteen frames, and TopScores must end
        // between 5 and 6.
        Assert.InRange(Data.TopScores, 5, 6);
    }

    [Fact]
    public void ColorChangePulsesTheSpritesAlpha()
    {
        Engine.Start("Empty");
        UISprite sprite = new GameObject("Glow").AddComponent<UISprite>();
        sprite.gameObject.AddComponent<ColorChange>();
        List<float> alphas = new List<float>();
        for (int i = 0; i < 70; i++)
        {
            Host.Wait(Host.FrameTime);
            alphas.Add(sprite.alpha);
        }
        // On its first frame alpha equals sin(0.1). It then nears 1 at its peak, touches 0, and on
        // the last frame sits above 0 but below its value on frame 16.
        Assert.Equal(Math.Sin(0.1), alphas[0], 3);
        Assert.InRange(alphas.Max(), 0.99f, 1);
        Assert.Contains(0f, alphas);
        Assert.True(alphas[69] > 0 && alphas[69] < alphas[15]);
    }

    [Fact]
    public void DestroySelfRemovesItsObjectAtTheEndOfTheFrame()
    {
        Engine.Start("Empty");
        GameObject go = new GameObject("Effect");
        // The object still exists right after the call and is gone one frame later;
        // UnityEngine.Object's == reports a destroyed object as null.
        go.AddComponent<DestroySelf>().DestroyItSelf();
        Assert.True(go != null);
        Host.Wait(Host.FrameTime);
        Assert.True(go == null);
    }

    [Fact]
    public void UIViewportFitsItsCameraBetweenTheTwoPoints()
    {
        Engine.Start("Empty");
        Camera source = new GameObject("Source").AddComponent<Camera>();
        source.orthographicSize = 3.6f; // 6.4 wide on a 1280x720 screen
        GameObject go = new GameObject("Viewport");
        Camera cam = go.AddComponent<Camera>();
        UIViewport viewport = go.AddComponent<UIViewport>();
        viewport.sourceCamera = source;
        viewport.topLeft = Add(go, "TL", -3.2f, 1.8f).transform;
        viewport.bottomRight = Add(go, "BR", 3.2f, -1.8f).transform;

        Func<double[]> view = () => new[] { cam.rect.x, cam.rect.y, cam.rect.width, cam.rect.height, cam.orthographicSize }.Select(v => Math.Round(v, 4)).ToArray();
        Host.Wait(Host.FrameTime);
        // The points sit at ±3.2 and ±1.8 in a 12.8 by 7.2 view, so the rect covers the middle
        // half: x = (-3.2 + 6.4) / 12.8 = 0.25, width 0.5. The size equals the rect height here.
        Assert.Equal(new[] { 0.25, 0.25, 0.5, 0.5, 0.5 }, view());
        // Moving the bottom right to (6.4, 0) stretches x to 1, giving width 0.75. The rect's y
        // then runs from 0.5 to 0.75, giving height 0.25.
        viewport.bottomRight.localPosition = new Vector3(6.4f, 0, 0);
        Host.Wait(Host.FrameTime);
        Assert.Equal(new[] { 0.25, 0.5, 0.75, 0.25, 0.25 }, view());
    }

    [Fact]
    public void BeginShowPlaysTheMovieThenCallsDescriptFinish()
    {
        Engine.Start("Empty");
        BeginShow show = new GameObject("Show").AddComponent<BeginShow>();
        int finished = 0;
        show.descriptFinish = () => finished++;
        // Play logs the guide movie once and calls descriptFinish only on the next frame.
        show.Play();
        Assert.Equal((1, 0), (log.Count(l => l == "movie: Guide.mp4"), finished));
        Host.Wait(Host.FrameTime);
        Assert.Equal(1, finished);
    }
}
