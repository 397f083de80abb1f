// The rules and branches that the jobs rest on.
using Fungus;
using UnityEngine;
using Xunit;
using static Session;

/// <summary>
/// Plays scenes through Session's typed commands and checks what each scene then holds: hooks,
/// weapon poses, ammo, a punched-back bullet, tutorial hints and a Fungus Break command. Game.Start
/// reloads the scene at the start of each run. Session turns off test parallelism for the assembly,
/// because the scene, the time and Mark.log are static and shared by every test.
/// </summary>
public class RuleTests
{
    [Fact]
    public void NoHookOnTheFloorOrOnTheEnemy()
    {
        Game.Start("OpeningScene");
        Play("wait 0.1", "mouse 0 -25", "tap space");
        Assert.Null(Tagged("Hook"));
        // Reloads the scene so that the second try starts fresh. A turn of 3.75 is the net turn
        // ArmWithHandGun ends on, which faces the enemy, and space is held rather than tapped.
        Game.Start("OpeningScene");
        Play("wait 0.1", "mouse 3.75 0", "down space");
        Assert.Null(Tagged("Hook"));
    }

    [Fact]
    public void HandGunRemovesTheHookThatStrikesIt()
    {
        Game.Start("OpeningScene");
        // Unlike ArmWithHandGun, space is held down here rather than tapped, and 0.1 s later no
        // hook may remain.
        Play("wait 0.1", "mouse 7.5 0", "down space", "wait 0.1");
        Assert.Null(Tagged("Hook"));
    }

    [Fact]
    public void UnlockedCursorStopsMouseLookAndRunsAtFullSpeed()
    {
        Game.Start("OpeningScene");
        Part<Controller>("Player").LockCursor = false;
        Play("wait 1", "mouse 5 5");
        // A forward z of 1, to three places, shows that the mouse turn left the view unchanged.
        Assert.Equal(1f, Tagged("Player").transform.forward.z, 3);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void Fire1WithNoAmmoFlashesNoAmmo()
    {
        Game.Start("OpeningScene");
        ArmWithHandGun();
        // Two shots a second apart use up the hand gun's ammo, as the zero check below confirms,
        // so the next press must flash the message.
        Play("mouse -3.75 0", "tap mouse0", "wait 1", "tap mouse0", "wait 1");
        Assert.Equal(0f, Part<PlayerShoot>("Shoot").Ammo);
        Play("down mouse0");
        // Watch records each change of the HUD text over 0.6 s, so the text must go No, Ammo, then
        // empty, with nothing else between.
        Assert.Equal(new[] { "No", "Ammo", "" }, Watch(() => Hud, 0.6f));
    }

    [Theory]
    [InlineData("15", "Shotgun", "Bullet(Clone)")]
    [InlineData("-15", "MachineGun", "Bullet(Clone)")]
    [InlineData("-22.5", "Bat", "Melee(Clone)")]
    public void EachWeaponFiresItsOwnWayAndPosesTheHand(string turn, string pose, string made)
    {
        Game.Start("OpeningScene");
        Play("wait 0.1", $"mouse {turn} 0", "tap space", "wait 0.5");
        Assert.True(Part<Animator>("Shoot").GetBool(pose));
        Play("down mouse0", "wait 0.2");
        // A bat swing needs only one Melee copy, while each gun must leave at least two bullets
        // after 0.2 s of held fire.
        Assert.True(Count(made) >= (made == "Melee(Clone)" ? 1 : 2));
    }

    [Fact]
    public void PunchLeavesAMeleeBoxThatSendsTheEnemyBulletBack()
    {
        Game.Start("OpeningScene");
        // Waits up to 30 s for an enemy bullet whose z has dropped below 2.5, then punches.
        Until(() => Tagged("EnemyBullet") != null && Tagged("EnemyBullet").transform.position.z < 2.5f, 30);
        Play("tap mouse0");
        Assert.True(Part<Animator>("Shoot").GetBool("Punch"));
        Assert.NotNull(Tagged("Melee"));
        // The returned bullet must remove the Enemy tag within 30 s while the player lives, and a
        // ragdoll copy must then exist.
        Until(() => Tagged("Enemy") == null, 30);
        Assert.False(Part<Controller>("Player").dead);
        Assert.NotNull(Named("Ragdoll(Clone)"));
    }

    [Fact]
    public void TutorialHintDependsOnDistanceAndClearedTutorialLetsSpaceLoadTheTitle()
    {
        Game.Start("Tutorial Final");
        Play("wait 0.1");
        Assert.Equal("Hold Space To Hook To White Surfaces", Named("Hint").GetComponent<UnityEngine.UI.Text>().text);
        // Moving the box 100 units away along z switches the hint to the far text.
        Named("TutorialBox").transform.position = new Vector3(0, 1, 100);
        Play("wait 0.1");
        Assert.StartsWith("Spacebar to Hook Guns", Named("Hint").GetComponent<UnityEngine.UI.Text>().text);
        KillEnemy();
        Assert.StartsWith("You Are Ready", Named("Hint").GetComponent<UnityEngine.UI.Text>().text);
        Assert.False(Part<Controller>("Player").LockCursor);
        Play("tap space");
        Assert.Equal("TitleScreen", Scene);
    }

    [Fact]
    public void BreakWithNoWhileAboveGoesOnToTheNextCommand()
    {
        Block block = NewBlock();
        Add<Break>(block, 0);
        Add<Mark>(block, 0, "next");
        // Break at indent 0 has no While above it, so the block must go on and run the next
        // command exactly once; Mark.log records the name of each command that runs.
        block.Execute();
        Play("wait 0.1");
        Assert.Equal(new[] { "next" }, Mark.log);
    }
}
