// One short test for each job of the game.
using System;
using System.Linq;
using Fungus;
using UnityEngine;
using Xunit;
using static Session;

public class JobTests
{
    [Fact]
    public void GrappleHooksTheWallPullsThePlayerAndLetsGo()
    {
        Game.Start("OpeningScene");
        // "mouse 0 5" tilts the view, and "down space" holds jump through the one-second wait so
        // the hook stays out; by then the hook rests at z 20 on the wall and the player has been
        // pulled past z 3.
        Play("wait 0.1", "mouse 0 5", "down space", "wait 1");
        Assert.Equal(20f, Tagged("Hook").transform.position.z, 2);
        Assert.True(Tagged("Player").transform.position.z > 3);
        // Releasing jump takes the hook away, so Tagged("Hook") then finds nothing and returns
        // null.
        Play("up space");
        Assert.Null(Tagged("Hook"));
        // In the air, Vertical steers along the way the player faces, here turned to +x.
        float x = Tagged("Player").transform.position.x;
        // The mouse test shows 5 units of x turning the player 20 degrees, so 22.5 units give the
        // 90 degrees that face +x; forward input for 0.2 seconds must then carry x more than 0.1
        // past where it was.
        Play("mouse 22.5 0", "move 0 1", "wait 0.2");
        Assert.True(Tagged("Player").transform.position.x > x + 0.1f);
    }

    [Fact]
    public void HookRidesAnEnemyBulletAndGoesWithIt()
    {
        Game.Start("OpeningScene");
        Play("wait 0.1", "mouse 3.75 -0.7");
        // Waits, bounded by the second argument, for an enemy bullet that has come closer than z
        // 8, so a hook fired now can reach it.
        Until(() => Tagged("EnemyBullet") != null && Tagged("EnemyBullet").transform.position.z < 8, 30);
        Vector3 stand = Tagged("Player").transform.position;
        Play("down space", "wait 0.1");
        // Comparing the printed vectors checks equality at the rounding ToString uses, so the hook
        // must sit on the bullet, not merely near it.
        Assert.Equal(Tagged("EnemyBullet").transform.position.ToString(), Tagged("Hook").transform.position.ToString());
        Assert.Equal(40f, Part<BulletCode>("EnemyBullet").Speed);
        // Jump is still held, but a ride on an enemy bullet does not pull the player.
        Play("wait 0.5");
        Assert.Equal(stand.ToString(), Tagged("Player").transform.position.ToString());
        // Once the ridden bullet is gone, one short extra step is given before the hook must also
        // have vanished.
        Until(() => Tagged("EnemyBullet") == null, 30);
        Play("wait 0.02");
        Assert.Null(Tagged("Hook"));
    }

    [Fact]
    public void MouseTurnsThePlayerAndTiltsTheCameraWithinRange()
    {
        Game.Start("OpeningScene");
        // The -100 on y asks for far more tilt than allowed, so the camera stops at 80 degrees
        // below level instead of following the input.
        Play("wait 0.1", "mouse 5 -100");
        Assert.Equal(MathF.Sin(20 * Mathf.Deg2Rad), Tagged("Player").transform.forward.x, 3);
        Assert.Equal(-MathF.Sin(80 * Mathf.Deg2Rad), Camera.main.transform.forward.y, 3);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void TimeSlowsWhenIdleAndSpeedsUpWhileSwingingWithPitchFollowing()
    {
        Game.Start("OpeningScene");
        // Two idle seconds let the time scale settle at 0.065.
        Play("wait 2");
        var controller = Part<Controller>("Player");
        Assert.Equal(0.065f, Time.timeScale, 3);
        Assert.Equal(controller.SlowMo, Tagged("Player").GetComponent<AudioSource>().pitch);
        // The music keeps its pitch 0.6 above the slow-motion value that the player's own audio
        // uses.
        Assert.Equal(controller.SlowMo + 0.6f, Named("Music").GetComponent<AudioSource>().pitch);
        // Swinging on the hook for half a second must lift the time scale back above 0.5.
        Play("mouse 0 5", "down space", "wait 0.5");
        Assert.True(Time.timeScale > 0.5f);
    }

    /// <summary>
    /// Each row gives the pickup's tag, the mouse turn that aims at it, its index in Weapons and
    /// the ammo it brings; at 4 degrees per unit the MachineGun row turns -60 degrees and expects
    /// 15 rounds.
    /// </summary>
    [Theory]
    [InlineData("HandGun", "7.5", 0, 2)]
    [InlineData("ShotGun", "15", 1, 2)]
    [InlineData("MachineGun", "-15", 3, 15)]
    [InlineData("Bat", "-22.5", 4, 12)]
    public void HookedPickupArmsThePlayerAndIsGone(string tag, string turn, int weapon, float ammo)
    {
        Game.Start("OpeningScene");
        // "tap space" presses and releases jump, so the hook grabs the pickup and the pickup is
        // removed from the scene.
        Play("wait 0.1", $"mouse {turn} 0", "tap space", "wait 0.5");
        var shoot = Part<PlayerShoot>("Shoot");
        Assert.True(shoot.HasGun);
        Assert.Equal(ammo, shoot.Ammo);
        Assert.Same(shoot.Weapons[weapon], shoot.CurrentWeapon);
        Assert.Null(Tagged(tag));
    }

    [Fact]
    public void Fire1ShootsTheHandGunAndCostsAmmo()
    {
        Game.Start("OpeningScene");
        ArmWithHandGun();
        Play("tap mouse0");
        var shoot = Part<PlayerShoot>("Shoot");
        Assert.NotNull(Tagged("Bullet"));
        // The hand gun starts with 2 rounds, as in the pickup test, so one shot leaves 1.
        Assert.Equal(1f, shoot.Ammo);
        Assert.True(shoot.SliderClamp < 8f);
        Assert.True(Part<Animator>("Shoot").GetBool("Idle"));
    }

    [Fact]
    public void Fire2ThrowsTheWeaponAndDisarms()
    {
        Game.Start("OpeningScene");
        ArmWithHandGun();
        // Throwing clears the gun and all ammo and spawns the thrown clone.
        Play("tap mouse1");
        var shoot = Part<PlayerShoot>("Shoot");
        Assert.False(shoot.HasGun);
        Assert.Equal(0f, shoot.Ammo);
        Assert.NotNull(Named("ThrownHandGun(Clone)"));
    }

    [Fact]
    public void BulletFliesStraightAndEndsOnTheWall()
    {
        Game.Start("OpeningScene");
        ArmWithHandGun();
        Play("mouse -3.75 0", "tap mouse0");
        GameObject bullet = Tagged("Bullet");
        Vector3 start = bullet.transform.position;
        Play("wait 0.1");
        // The bullet moves forward in z while its x holds to three decimals, so it travels in a
        // straight line; three more seconds are enough for it to be gone.
        Assert.True(bullet.transform.position.z > start.z);
        Assert.Equal(start.x, bullet.transform.position.x, 3);
        Play("wait 3");
        Assert.Null(Tagged("Bullet"));
    }

    [Fact]
    public void EnemyWalksTowardThePointBelowThePlayer()
    {
        Game.Start("OpeningScene");
        Play("wait 0.1");
        float before = Vector3.Distance(Tagged("Enemy").transform.position, Tagged("Target").transform.position);
        Play("wait 2");
        // The enemy must close the distance to the Target object by more than 0.1 within two
        // seconds.
        Assert.True(Vector3.Distance(Tagged("Enemy").transform.position, Tagged("Target").transform.position) < before - 0.1f);
    }

    [Fact]
    public void EnemyShootsAtThePlayerAfterShootTimer()
    {
        Game.Start("OpeningScene");
        Play("wait 5");
        // No shot within the first five seconds; by twenty seconds one exists.
        Assert.Null(Tagged("EnemyBullet"));
        Play("wait 15");
        GameObject shot = Tagged("EnemyBullet");
        Assert.NotNull(shot);
        // The shot's forward must lie within 0.1 of the unit vector from the shot to the player.
        Assert.True(Vector3.Distance(shot.transform.forward, (Tagged("Player").transform.position - shot.transform.position).normalized) < 0.1f);
        // Enclosure's enemy carries the shotgun: its six pellets spawn at six points.
        Game.Start("Enclosure");
        Until(() => Tagged("EnemyBullet") != null, 30);
        // Counting distinct x positions counts the pellets spawned side by side.
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("EnemyBullet").Select(b => b.transform.position.x).Distinct().Count());
    }

    [Fact]
    public void ShotEnemyDropsItsGunLeavesARagdollAndIsGone()
    {
        Game.Start("OpeningScene");
        KillEnemy();
        Assert.Null(Tagged("Enemy"));
        Assert.NotNull(Named("Ragdoll(Clone)"));
        Assert.NotNull(Named("Spark(Clone)"));
        Assert.Equal("HandGun", Named("HandGun(Clone)").tag);
    }

    [Fact]
    public void EnemyBulletKillsThePlayerAndRRestarts()
    {
        Game.Start("OpeningScene");
        // Thirty idle seconds give an enemy bullet time to reach the player.
        Play("wait 30");
        var controller = Part<Controller>("Player");
        Assert.True(controller.dead);
        // With no constraints left, the dead player's body can fall and tumble freely.
        Assert.Equal(RigidbodyConstraints.None, Part<Rigidbody>("Player").constraints);
        // Watch gathers the texts Hud shows over the given span, so the retry and hook hints only
        // have to appear at some point within 2.1 seconds.
        Assert.Contains("R to Retry", Watch(() => Hud, 2.1f));
        Assert.Contains("Hook", Watch(() => Hud, 2.1f));
        Play("tap r");
        Assert.Equal("OpeningScene", Scene);
        // R reloads the same scene with a player who is alive again.
        Assert.False(Part<Controller>("Player").dead);
    }

    [Fact]
    public void LevelOpensWithItsWordsShowsTheTimeAndJumpLoadsTheNext()
    {
        Game.Start("Enclosure");
        // The trailing empty string shows the words being cleared after the third one.
        Assert.Equal(new[] { "Kill", "Them", "All", "" }, Watch(() => Hud, 0.7f));
        KillEnemy();
        Assert.StartsWith("Time", Hud);
        Play("tap space");
        Assert.Equal("ThrowbACK", Scene);
        Play("tap escape");
        Assert.Equal("TitleScreen", Scene);
    }

    [Fact]
    public void TutorialRepeatsKillHimThenPlaysItsLinesAndLoadsTheNextScene()
    {
        Game.Start("Tutorial Final");
        // The second "Kill" after the blank shows the tutorial's words starting over.
        Assert.Equal(new[] { "", "Kill", "Him", "", "Kill" }, Watch(() => Hud, 2.5f));
        KillEnemy();
        Assert.Contains("Begins", Watch(() => Hud, 10));
        // Forty seconds give the tutorial's lines time to finish before the next scene loads.
        Play("wait 40");
        Assert.Equal("OpeningScene", Scene);
    }

    [Fact]
    public void TransitionLeadsToTheEndWhichClosesOnTheCredits()
    {
        Game.Start("Transition");
        // This scene's words appear in the Screen object's text, not in Hud.
        Func<string> screen = () => Named("Screen").GetComponent<UnityEngine.UI.Text>().text;
        Assert.Equal(new[] { "", "This", "Is", "It", "" }, Watch(screen, 9.5f));
        Play("wait 0.2");
        Assert.Equal("The End", Scene);
        // After the credits have run, the closing line is shown at font size 45.
        Play("wait 50");
        Assert.Equal("A Game by Jane Doe and John Roe", Hud);
        Assert.Equal(45, Part<Controller>("Player").uitext.fontSize);
    }

    [Fact]
    public void MenuButtonsLoadTheirScenes()
    {
        Game.Start("TitleScreen");
        // Buttons are clicked by their object names.
        Play("click levelSelection");
        Assert.Equal("LevelSelection", Scene);
        Play("click OpeningLevel");
        Assert.Equal("OpeningScene", Scene);
        // The title screen is started again to reach its other button.
        Game.Start("TitleScreen");
        Play("click Tutorial");
        Assert.Equal("Tutorial Final", Scene);
    }

    [Fact]
    public void BulletBreaksTheWindowIntoItsShatteredCopy()
    {
        ShootTheWindow();
        Assert.Null(Named("Window"));
        Assert.NotNull(Named("ShatteredWindow(Clone)"));
    }

    [Fact]
    public void ShatteredWindowIsPushedBackward()
    {
        ShootTheWindow();
        GameObject shards = Named("ShatteredWindow(Clone)");
        float z = shards.transform.position.z;
        Play("wait 1");
        // The shards move toward lower z, away from where the shot came from.
        Assert.True(shards.transform.position.z < z);
    }

    /// <summary>
    /// Shared setup: arm the player, turn -11.25 units (-45 degrees at 4 degrees per unit) toward
    /// the window and fire, then give the bullet a second to hit.
    /// </summary>
    static void ShootTheWindow()
    {
        Game.Start("OpeningScene");
        ArmWithHandGun();
        Play("mouse -11.25 0", "tap mouse0", "wait 1");
    }

    [Fact]
    public void BreakLeavesTheWhileLoopAfterItsEnd()
    {
        // Commands are added in the order While, Mark, Break, End, Mark; the log shows the body
        // ran once and execution went on after End.
        Block block = NewBlock();
        Add<While>(block, 0);
        Add<Mark>(block, 1, "inside");
        Add<Break>(block, 1);
        Add<End>(block, 0);
        Add<Mark>(block, 0, "after");
        block.Execute();
        // The wait lets the block run over the following frames before the log is read.
        Play("wait 0.5");
        Assert.Equal(new[] { "inside", "after" }, Mark.log);
    }
}
