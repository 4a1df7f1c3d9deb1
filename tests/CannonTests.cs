using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CannonTests
{
    [Fact]
    public void BallEnteringCannonShowsItsButtonAndLaunchSpawnsPushedBall()
    {
        Engine.Reset();
        var prefab = new GameObject("Ball") { isPrefab = true, tag = "ball" };
        prefab.AddComponent<Ball>().ball = prefab.AddComponent<Rigidbody2D>();
        var canonObject = new GameObject("Canon") { tag = "canon" };
        var canon = canonObject.AddComponent<CanonScript>();
        canon.canonNumber = 1;
        canon.ball = prefab;
        canon.btnShoot = new GameObject("Shoot");
        canon.launchPlace = new GameObject("LaunchPlace");
        canon.sound = new GameObject("Sound");
        var ball = UnityEngine.Object.Instantiate(prefab);
        Engine.Frame(0.1f);

        Engine.Send(ball.GetComponent<Ball>(), "OnTriggerEnter2D", canonObject.AddComponent<Collider2D>());
        Engine.Frame(0.1f);
        Assert.True(canon.btnShoot.activeSelf);

        canon.Launch();
        Engine.Frame(0.1f);
        var launched = Engine.All<Ball>().Single();
        Assert.NotSame(ball, launched.gameObject);
        Assert.Equal(new Vector3(1500, 0).ToString(), launched.ball.totalForce.ToString());
        Assert.False(canon.btnShoot.activeSelf);
    }
}
