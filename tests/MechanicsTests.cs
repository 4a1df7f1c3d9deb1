/*
 * Tests level-specific components one at a time in a new scene, with their fields wired by hand.
 * Trigger entries, direct calls and timed frames drive each one. Play.Enter is used for an object
 * with the given tag entering a trigger, and Play.Anim gives an animator whose fired triggers can
 * be read back. Host.Frames is used with seconds that add up within a test. Static fields such as
 * boxLvl9.isTriggered and Level49.pushedButtons are shared between components, so tests set them
 * directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MechanicsTests
{
    [Fact]
    public void Level9CupsAndBox()
    {
        Play.Fresh();
        var cup = Play.Add<kubekLvl9>();
        cup.anim = Play.Anim(cup);
        var fake = Play.Add<fakeKubekLvl9>();
        fake.anim = Play.Anim(fake);
        var box = Play.Add<boxLvl9>();
        box.anim = Play.Anim(box);
        // The flag is set before the first frame, yet the box must show no trigger until the real
        // cup is hit.
        boxLvl9.isTriggered = true;
        Host.Frames(0);
        Assert.Empty(box.anim.triggers);

        // Each ball in the fake cup fires fakeKubek again, and a rock in the real cup does
        // nothing.
        Play.Enter(fake, "ball");
        Play.Enter(fake, "ball");
        Play.Enter(cup, "rock");
        Assert.Equal(new[] { "fakeKubek", "fakeKubek" }, fake.anim.triggers);
        Assert.Empty(cup.anim.triggers);
        Play.Enter(cup, "ball");
        // The box is checked a frame after the real cup fires kubek.
        Host.Frames(0);
        Assert.Equal(new[] { "kubek" }, cup.anim.triggers);
        Assert.Contains("box", box.anim.triggers);
    }

    [Fact]
    public void Level10RockSoundPlaysUnlessMuted()
    {
        Play.Fresh();
        var level = Play.Add<Lvl10>();
        level.rocks = Play.Obj("Rocks");
        // Start hides the rocks. PlayRockSound then shows them only while music is not set to 1.
        Host.Frames(0);
        Assert.False(level.rocks.activeSelf);
        level.PlayRockSound();
        Assert.True(level.rocks.activeSelf);
        level.rocks.SetActive(false);
        PlayerPrefs.SetInt("music", 1);
        level.PlayRockSound();
        Assert.False(level.rocks.activeSelf);
    }

    [Fact]
    public void Level11BallShowsTheTab()
    {
        Play.Fresh();
        var blocks = Play.Add<BlocksLvl11>();
        blocks.tab = Play.Obj("Tab");
        blocks.tab.SetActive(false);
        Play.Enter(blocks, "rock");
        Assert.False(blocks.tab.activeSelf);
        Play.Enter(blocks, "ball");
        Assert.True(blocks.tab.activeSelf);
    }

    [Fact]
    public void Level12FinishFreezesBelowTheLine()
    {
        Play.Fresh();
        // Level 12 is stored first so the finish runs its level-12 behaviour.
        PlayerPrefs.SetInt("level", 12);
        var finish = Play.Add<Finish>();
        finish.rb = finish.gameObject.AddComponent<Rigidbody2D>();
        finish.col = finish.gameObject.AddComponent<Collider2D>();
        finish.anim = Play.Anim(finish);
        finish.transform.position = new Vector3(0, -1.7f);
        Host.Frames(0);
        Assert.False(finish.anim.enabled);
        Assert.Equal(RigidbodyType2D.Dynamic, finish.rb.bodyType);
        // At y -1.7 the finish stays dynamic. At -1.9 it is past the line, so it turns static and
        // becomes a trigger.
        finish.transform.position = new Vector3(0, -1.9f);
        Host.Frames(0);
        Assert.Equal(RigidbodyType2D.Static, finish.rb.bodyType);
        Assert.True(finish.col.isTrigger);
    }

    [Fact]
    public void Level14CubesDropEveryFiveSeconds()
    {
        Play.Fresh();
        var cubes = Play.Add<Lvl14Cubes>();
        cubes.cubes = new[] { Play.Obj("Cube0"), Play.Obj("Cube1") };
        cubes.cubes[0].SetActive(false);
        cubes.cubes[1].SetActive(false);
        // At 4.9 s only the first cube has dropped; the second follows by 5.1 s.
        Host.Frames(4.9f);
        Assert.True(cubes.cubes[0].activeSelf);
        Assert.False(cubes.cubes[1].activeSelf);
        Host.Frames(0.2f);
        Assert.True(cubes.cubes[1].activeSelf);
    }

    [Fact]
    public void Level17CupAndThreeSecondToggle()
    {
        Play.Fresh();
        var level = Play.Add<lvl17>();
        level.anim = Play.Anim(level);
        level.go = Play.Obj("Blocker");
        // The blocker toggles every 3 s: off at 2.9 s, on at 3.1 s and off again at 6.1 s.
        Host.Frames(2.9f);
        Assert.False(level.go.activeSelf);
        Host.Frames(0.2f);
        Assert.True(level.go.activeSelf);
        Host.Frames(3);
        Assert.False(level.go.activeSelf);
        Play.Enter(level, "ball");
        Assert.Equal(new[] { "cup" }, level.anim.triggers);
    }

    [Fact]
    public void Level39BallTurnsItRed()
    {
        Play.Fresh();
        var red = Play.Add<lvl39Red>();
        red.anim = Play.Anim(red);
        Play.Enter(red, "rock");
        Play.Enter(red, "ball");
        Assert.Equal(new[] { "red" }, red.anim.triggers);
    }

    [Fact]
    public void Level42DrawnLinePressesTheButtonAndTheRotorDropsTheRock()
    {
        Play.Fresh();
        PlayerPrefs.SetInt("level", 42);
        // The button is named Button so the test can see it destroyed once pressed.
        var button = Play.Add<ButtonScript>("Button");
        button.pushedButton = Play.Prefab("Pushed");
        button.rb = Play.Obj("Rotor").AddComponent<Rigidbody2D>();
        button.rb.isKinematic = true;
        button.hj = button.rb.gameObject.AddComponent<HingeJoint2D>();
        var trigger = Play.Add<RotatingRockTrigger>();
        trigger.HingeJoint = button.hj;
        trigger.deathOb = Play.Obj("DeathOb").AddComponent<Rigidbody2D>();
        trigger.deathOb.gravityScale = 0;
        trigger.rock = Play.Obj("Rock").AddComponent<Rigidbody2D>();
        trigger.rock.isKinematic = true;
        trigger.Trap = Play.Obj("Trap");
        var line = Play.Obj("Line", "draw").AddComponent<Collider2D>();
        line.isTrigger = true;
        // A drawn line entering the button is made solid and the button is swapped for the pushed
        // prefab. The rotor is released with its motor on, while the rock and the death object
        // start falling.
        Engine.Send(button, "OnTriggerEnter2D", line);
        Host.Frames(0);
        Assert.False(line.isTrigger);
        Assert.Null(Engine.Named("Button"));
        Assert.NotNull(Engine.Named("Pushed(Clone)"));
        Assert.False(button.rb.isKinematic);
        Assert.True(button.hj.useMotor);
        Assert.False(trigger.rock.isKinematic);
        Assert.Equal(1, trigger.deathOb.gravityScale);
        // One second later the motor stops and the trap is gone.
        Host.Frames(1);
        Assert.False(button.hj.useMotor);
        Assert.Null(Engine.Named("Trap"));

        trigger.Trap = Play.Obj("Trap");
        // A rock entering the rotating trigger also removes a trap placed afterwards.
        Play.Enter(trigger, "rock");
        Host.Frames(0);
        Assert.Null(Engine.Named("Trap"));
    }

    [Fact]
    public void Levels45And48RockStartsTheFanAndTheBlockDrops()
    {
        Play.Fresh();
        var fan = Play.Add<Level48>();
        fan.anim = Play.Anim(fan);
        fan.fan = Play.Obj("Fan").AddComponent<Animator>();
        fan.fan.enabled = false;
        fan.wind = Play.Obj("Wind");
        fan.wind.SetActive(false);
        fan.button = Play.Obj("FanButton");
        fan.buttonPushed = Play.Prefab("FanButtonPushed");
        var level = Play.Add<Level45>();
        level.anim = Play.Anim(level);
        level.block = Play.Obj("Block");
        // A plain rock only plays the pushed animation. The rock45 tag starts the fan and wind and
        // replaces the fan button.
        Play.Enter(fan, "rock");
        Assert.Equal(new[] { "pushed" }, fan.anim.triggers);
        Play.Enter(fan, "rock45");
        Host.Frames(0);
        Assert.True(fan.fan.enabled && fan.wind.activeSelf);
        Assert.Null(Engine.Named("FanButton"));
        Assert.NotNull(Engine.Named("FanButtonPushed(Clone)"));
        // The block is still there at 2.9 s and gone by 3.1 s; spadek fires by 9.1 s.
        Host.Frames(2.9f);
        Assert.True(level.block.activeSelf);
        Host.Frames(0.2f);
        Assert.False(level.block.activeSelf);
        Host.Frames(6);
        Assert.Equal(new[] { "spadek" }, level.anim.triggers);
    }

    [Fact]
    public void Level49EachButtonHasItsEffect()
    {
        Play.Fresh();
        PlayerPrefs.SetInt("level", 49);
        var level = Play.Add<Level49>();
        level.anim = Play.Anim(level);
        level.leftAnim = Play.Obj("LeftFan").AddComponent<Animator>();
        level.lift = Play.Obj("Lift").AddComponent<Animator>();
        level.underTopWind = Play.Obj("UnderTopWind");
        level.platform = Play.Obj("Platform");
        level.rock = Play.Obj("Rock");
        level.leftWind = Play.Obj("LeftWind");
        level.podstawka = Play.Obj("Podstawka");
        level.cup = Play.Obj("Cup");
        level.spike = Play.Obj("Spike");
        level.spike.SetActive(false);
        level.bela = Play.Obj("Bela");
        Host.Frames(0);
        Assert.False(level.anim.enabled || level.lift.enabled || level.underTopWind.activeSelf || level.platform.activeSelf || level.rock.activeSelf);

        // Builds a named button with its number and the shared pushed prefab.
        ButtonScript Button(int number)
        {
            var button = Play.Add<ButtonScript>("Button" + number);
            button.baloonNum = number;
            button.pushedButton = Play.Prefab("Pushed");
            return button;
        }
        // Only one of the three entries presses its button, as the single Pushed clone shows, and
        // Button1 hit by a drawn line stays in place. The press turns on the fan animation, the
        // wind under the top, the lift and bela.
        Play.Enter(Button(2), "baloon");
        Play.Enter(Button(0), "rock");
        Play.Enter(Button(1), "draw");
        Host.Frames(0);
        Assert.Equal(1, Play.Count("Pushed(Clone)"));
        Assert.True(level.anim.enabled && level.underTopWind.activeSelf && level.lift.enabled);
        Assert.True(level.bela.activeSelf);
        Assert.NotNull(Engine.Named("Button1"));

        // Flags 1, 3, 4 and 5 together hide bela and the cup and show the spike at once. The
        // platform follows after 1 s and the rock 0.1 s later.
        Level49.pushedButtons[1] = Level49.pushedButtons[3] = Level49.pushedButtons[4] = Level49.pushedButtons[5] = true;
        Host.Frames(0);
        Assert.False(level.bela.activeSelf || level.cup.activeSelf);
        Assert.True(level.spike.activeSelf);
        Host.Frames(1);
        Assert.True(level.platform.activeSelf);
        Assert.False(level.rock.activeSelf);
        Host.Frames(0.1f);
        Assert.True(level.rock.activeSelf);

        // Flag 6 turns off the platform, rock, both winds, podstawka and both animations.
        Level49.pushedButtons[6] = true;
        Host.Frames(0);
        Assert.False(level.platform.activeSelf || level.rock.activeSelf || level.leftWind.activeSelf || level.podstawka.activeSelf || level.underTopWind.activeSelf);
        Assert.False(level.leftAnim.enabled || level.anim.enabled);
    }

    [Fact]
    public void Level50SpikesFallAfterFourSecondsAndTheWinPanelHides()
    {
        Play.Fresh();
        PlayerPrefs.SetInt("level", 50);
        var panel = Play.Add<PanelWinScript>();
        panel.WinPanel = Play.Obj("WinPanel");
        var spike = Play.Prefab("Spike").transform;
        // Three spike spawners numbered 1 to 3 share one prefab.
        foreach (var num in new[] { 1, 2, 3 })
        {
            var spikes = Play.Add<lvl50Spikes>("Spikes" + num);
            spikes.num = num;
            spikes.prefab = spike;
        }
        // Nothing falls before 4 s. By 4.1 s two spikes have dropped at fixed positions, and the
        // win panel stays hidden on level 50.
        Host.Frames(3.9f);
        Assert.False(panel.WinPanel.activeSelf);
        Assert.Equal(0, Play.Count("Spike(Clone)"));
        Host.Frames(0.2f);
        var fallen = Engine.All<Transform>().Where(t => t.gameObject.name == "Spike(Clone)").Select(t => t.position.ToString());
        Assert.Equal(new[] { "(1.14, -5.44, 0.00)", "(-2.96, 6.06, 0.00)" }, fallen);
        // A second later spawners 1 and 2 are removed, while spawner 3 and both spikes remain.
        Host.Frames(1);
        Assert.Null(Engine.Named("Spikes1"));
        Assert.Null(Engine.Named("Spikes2"));
        Assert.NotNull(Engine.Named("Spikes3"));
        Assert.Equal(2, Play.Count("Spike(Clone)"));
    }

    [Fact]
    public void ChainCutterReleasesTheHingeOnce()
    {
        Play.Fresh();
        var cutter = Play.Add<ChainCutter>();
        cutter.hj = Play.Obj("Chain").AddComponent<HingeJoint2D>();
        cutter.sound = Play.Obj("Snap");
        cutter.sound.SetActive(false);
        // A ball leaves the hinge alone. A drawn line disables it, plays the snap sound and
        // removes the cutter itself.
        Play.Enter(cutter, "ball");
        Assert.True(cutter.hj.enabled);
        Play.Enter(cutter, "draw");
        Host.Frames(0);
        Assert.False(cutter.hj.enabled);
        Assert.True(cutter.sound.activeSelf);
        Assert.Null(Engine.Named("ChainCutter"));
    }

    [Fact]
    public void ObstacleDisablerHidesItsObstacleForABall()
    {
        Play.Fresh();
        var disabler = Play.Add<ObstacleDisabler>();
        disabler.obstacle = Play.Obj("Obstacle");
        // Only a ball hides the obstacle; a rock leaves it shown.
        Play.Enter(disabler, "rock");
        Assert.True(disabler.obstacle.activeSelf);
        Play.Enter(disabler, "ball");
        Assert.False(disabler.obstacle.activeSelf);
    }

    [Fact]
    public void DrawingStoppGoesOnlyOnDeathWhenItIsABalloon()
    {
        Play.Fresh();
        var plain = Play.Add<DrawingStopp>("Plain");
        var balloon = Play.Add<DrawingStopp>("Balloon");
        // isBallon = 1 marks the balloon, which ignores a drawn line and is removed by death. The
        // plain one survives death.
        balloon.isBallon = 1;
        Play.Enter(plain, "death");
        Play.Enter(balloon, "draw");
        Host.Frames(0);
        Assert.NotNull(Engine.Named("Balloon"));
        Play.Enter(balloon, "death");
        Host.Frames(0);
        Assert.Null(Engine.Named("Balloon"));
        Assert.NotNull(Engine.Named("Plain"));
    }

    [Fact]
    public void TriggerFiresOncePerSignalFromTheBall()
    {
        Play.Fresh();
        var ball = Play.Add<Ball>();
        ball.ball = ball.gameObject.AddComponent<Rigidbody2D>();
        var first = Play.Add<TriggerScript>();
        first.animator = Play.Anim(first);
        var second = Play.Add<TriggerScript>();
        second.animator = Play.Anim(second);
        // One ball signal fires triger on just one of the two triggers within 0.2 s.
        Play.Enter(ball, "trigger");
        Host.Frames(0.2f);
        Assert.Equal(new[] { "triger" }, first.animator.triggers.Concat(second.animator.triggers));
    }

    [Fact]
    public void ActivateMusicHidesItselfWhenMuted()
    {
        Play.Fresh();
        var playing = Play.Add<ActivateMusic>("Playing");
        Host.Frames(0);
        // The music setting is checked as each object starts. The one added after muting hides
        // itself, while the earlier one stays.
        PlayerPrefs.SetInt("music", 1);
        var muted = Play.Add<ActivateMusic>("Muted");
        Host.Frames(0);
        Assert.True(playing.gameObject.activeSelf);
        Assert.False(muted.gameObject.activeSelf);
    }

    [Fact]
    public void DestoyEightSecodnsRemovesItsObjectAfterEightSeconds()
    {
        Play.Fresh();
        Play.Add<DestoyEightSecodns>();
        // The object is still there at 7.9 s and gone by 8.1 s.
        Host.Frames(7.9f);
        Assert.NotNull(Engine.Named("DestoyEightSecodns"));
        Host.Frames(0.2f);
        Assert.Null(Engine.Named("DestoyEightSecodns"));
    }

    [Fact]
    public void MenuAnimationSpawnsBallsAndLeavesATrail()
    {
        Play.Fresh();
        var anim = Play.Add<MenuAnimScript>();
        anim.rb = anim.gameObject.AddComponent<Rigidbody2D>();
        anim.ball = Play.Prefab("MenuBall");
        anim.placeOfRespawn = Play.Obj("Respawn");
        anim.child = Play.Obj("Child");
        anim.newParent = Play.Obj("Trail");
        anim.obj = Play.Obj("Dot");
        // The rigidbody is kinematic after start until ActivateRb releases it.
        Host.Frames(0);
        Assert.True(anim.rb.isKinematic);
        anim.ActivateRb();
        Assert.False(anim.rb.isKinematic);

        anim.InstantiateBall();
        Assert.Equal(1, Play.Count("MenuBall(Clone)"));
        // RainOfBalls is reached through Engine.Send, and its enumerator runs as a coroutine. With
        // one ball already spawned, 26 clones after 2.5 s means the rain adds 25.
        anim.StartCoroutine((System.Collections.IEnumerator)Engine.Send(anim, "RainOfBalls"));
        Host.Frames(2.5f);
        Assert.Equal(26, Play.Count("MenuBall(Clone)"));

        int Trail() => Engine.All<Transform>().Count(t => t.parent == anim.newParent.transform);
        // A move to x 0.03 leaves no trail dot, 0.05 leaves two and 0.1 adds a third, each
        // parented to Trail.
        anim.transform.position = new Vector3(0.03f, 0);
        Host.Frames(0);
        Assert.Equal(0, Trail());
        anim.transform.position = new Vector3(0.05f, 0);
        Host.Frames(0);
        Assert.Equal(2, Trail());
        anim.transform.position = new Vector3(0.1f, 0);
        Host.Frames(0);
        Assert.Equal(3, Trail());
        // The double Clone suffix shows that a later dot was copied from an earlier copy, not from
        // Dot itself.
        Assert.NotNull(Engine.Named("Dot(Clone)(Clone)"));
    }
}
