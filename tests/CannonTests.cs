/*
 * Tests the cannon components in a new scene. Each test feeds in trigger entries, direct Launch
 * calls and timed frames, then checks which buttons show, what gets cloned and what force is
 * applied. Every CanonScript comes from the Canon factory, which suffixes its children with the
 * cannon number. NeutralCanon and IdeCanon are wired by hand.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CannonTests
{
    /// <summary>
    /// The tag, canonNumber and the Shoot, LaunchPlace and Sound children all carry the same
    /// number, so cannon 2 owns Shoot2. Either the ball or the rock prefab may be null when a test
    /// uses only the other.
    /// </summary>
    static CanonScript Canon(int number, string tag, GameObject ball, GameObject rock)
    {
        var canon = Play.Add<CanonScript>("Canon" + number);
        canon.gameObject.tag = tag;
        canon.canonNumber = number;
        canon.ball = ball;
        canon.projectile = rock;
        canon.btnShoot = Play.Obj("Shoot" + number);
        canon.launchPlace = Play.Obj("LaunchPlace" + number);
        canon.sound = Play.Obj("Sound" + number);
        return canon;
    }

    [Fact]
    public void BallEnteringACannonShowsOnlyItsButtonAndLaunchSpawnsAPushedBall()
    {
        Play.Fresh();
        var prefab = Play.Prefab("Ball");
        prefab.AddComponent<Ball>().ball = prefab.AddComponent<Rigidbody2D>();
        var canons = new[] { Canon(1, "canon", prefab, null), Canon(2, "canon2", prefab, null), Canon(3, "canon3", prefab, null) };
        var ball = Object.Instantiate(prefab);
        Host.Frames(0);

        Play.Enter(ball.GetComponent<Ball>(), "canon2");
        Host.Frames(0);
        Assert.Equal(new[] { false, true, false }, canons.Select(c => c.btnShoot.activeSelf));

        canons[1].Launch();
        Host.Frames(0);
        // Single proves the entering ball is gone and exactly one new Ball exists. Vectors are
        // compared in printed form, which rounds each component.
        var launched = Engine.All<Ball>().Single();
        Assert.NotSame(ball, launched.gameObject);
        Assert.Equal(new Vector3(1500, 0).ToString(), launched.ball.totalForce.ToString());
        Assert.False(canons[1].btnShoot.activeSelf);
    }

    [Fact]
    public void RockLoadsEveryCannonAndLaunchFiresIt()
    {
        Play.Fresh();
        var rock = Play.Prefab("Rock");
        var canons = new[] { Canon(1, "canon", null, rock), Canon(2, "canon2", null, rock) };
        var entering = Play.Obj("Rock", "rock");
        // A rock entering any one cannon is expected to load them all: every Shoot button appears
        // and the rock itself is removed.
        Engine.Send(canons[0], "OnTriggerEnter2D", entering.AddComponent<Collider2D>());
        Host.Frames(0);
        Assert.True(canons.All(c => c.btnShoot.activeSelf));
        Assert.Null(Engine.Named("Rock"));

        canons[1].Launch();
        Host.Frames(0);
        Assert.NotNull(Engine.Named("Rock(Clone)"));
        Assert.DoesNotContain(canons, c => c.btnShoot.activeSelf);
        // Launching from cannon 2 clears every button and turns on cannon 2's own sound.
        Assert.True(canons[1].sound.activeSelf);
    }

    [Fact]
    public void NeutralCanonTakesARockAndFiresOneShot()
    {
        Play.Fresh();
        var canon = Play.Add<NeutralCanon>();
        canon.rock = Play.Prefab("Rock");
        canon.button = Play.Obj("Button");
        canon.button.SetActive(false);
        canon.LaunchPoint = Play.Obj("LaunchPoint");
        Play.Enter(canon, "ball");
        Assert.False(canon.button.activeSelf);
        Play.Enter(canon, "rock");
        Host.Frames(0);
        Assert.True(canon.button.activeSelf);
        Assert.Null(Engine.Named("rock"));
        canon.LaunchProjectile();
        Assert.False(canon.button.activeSelf);
        Assert.NotNull(Engine.Named("Rock(Clone)"));
    }

    [Fact]
    public void IdeCanonFiresARockEveryThreeSeconds()
    {
        Play.Fresh();
        var canon = Play.Add<IdeCanon>();
        canon.rock = Play.Prefab("Rock");
        canon.launchPlace = Play.Obj("LaunchPlace");
        // Time adds up within the test. By 2.9 s nothing has fired, and by 6.1 s the shots at 3 s
        // and 6 s give two clones.
        Host.Frames(2.9f);
        Assert.Equal(0, Play.Count("Rock(Clone)"));
        Host.Frames(3.2f);
        Assert.Equal(2, Play.Count("Rock(Clone)"));
    }
}
