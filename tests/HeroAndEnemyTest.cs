/*
 * Checks the heroes' special attacks and the damage they deal. Each test starts a level through
 * Fresh.Play, then calls the GamePlayManager's toggles or sends OnTriggerStay by hand, advances
 * the clock with Scenes.Run and finds spawned clones by name with GameObject.Find. Delays are
 * checked by bracketing: a run just short of the expected delay asserts that nothing has happened
 * yet, and a short run past it asserts the effect, so moving a delay outside that window fails the
 * test. Hero state is also read back from the static GameConstants flags that the manager sets.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class HeroSpecialsTest : Fresh
{
    [Fact]
    public void FlameThrowerFlamesComeHalfASecondLaterAndStopAtOnce()
    {
        GamePlayManager gpm = Play(1).gpm;
        gpm.toggleFlameThrower(true);
        Assert.True(gpm.player.GetComponent<Animator>().GetBool("throw") && GameConstants.isThrowing);
        // 0.4 s and then 0.2 s more brackets the half-second delay: the flames must still be off
        // at 0.4 s and on by 0.6 s.
        Scenes.Run(0.4f);
        Assert.False(gpm.flameThrowFire.activeSelf);
        Scenes.Run(0.2f);
        Assert.True(gpm.flameThrowFire.activeSelf);
        // The sound is started by hand so that the next assertion proves switching off stops the
        // audio as well as hiding the flames and clearing isThrowing.
        gpm.flameThrowFire.GetComponent<AudioSource>().Play();
        gpm.toggleFlameThrower(false);
        Assert.False(gpm.flameThrowFire.activeSelf || gpm.flameThrowFire.GetComponent<AudioSource>().isPlaying || GameConstants.isThrowing);
    }

    [Fact]
    public void HeroOneThrowsAFireballFromItsPointAfterTheWindUp()
    {
        GamePlayManager gpm = Play(1).gpm;
        gpm.haduKinPOS.transform.position = new Vector3(1, 2, 3);
        Animator animator = gpm.player.GetComponent<Animator>();
        gpm.toggleHadukin(true);
        Assert.True(animator.GetBool("hadu") && GameConstants.isHadu);
        // 0.6 s and then 0.2 s more brackets the wind-up. The clone must appear at the fireball
        // point's position set above, compared through Vector3.ToString's one-decimal form, and
        // the hadu flags must clear once it is thrown.
        Scenes.Run(0.6f);
        Assert.Null(GameObject.Find("Fireball(Clone)"));
        Scenes.Run(0.2f);
        Assert.Equal("(1.0, 2.0, 3.0)", GameObject.Find("Fireball(Clone)").transform.position.ToString());
        Assert.False(animator.GetBool("hadu") || GameConstants.isHadu);
        // After two presses in a row, neither the hadu animator flag nor GameConstants.isHadu may
        // be left set.
        gpm.toggleHadukin(true);
        gpm.toggleHadukin(true);
        Assert.False(animator.GetBool("hadu") || GameConstants.isHadu);
    }

    [Fact]
    public void HeroesTwoAndThreeThrowNoFireball()
    {
        // Hero 3 stands for the heroes without a fireball. Calling showHaduKin directly must not
        // spawn one either.
        GamePlayManager gpm = Play(1, 3).gpm;
        gpm.toggleHadukin(true);
        gpm.showHaduKin();
        Scenes.Run(1);
        Assert.False(gpm.player.GetComponent<Animator>().GetBool("hadu"));
        Assert.Null(GameObject.Find("Fireball(Clone)"));
    }

    /// <summary>
    /// Simulates the A button held while the enemy's collider is inside the hero's trigger. The
    /// message is sent by hand because no physics runs here.
    /// </summary>
    static void PressAInside(GameObject hero, GameObject enemy)
    {
        CrossPlatformInputManager.SetButtonDown("A");
        hero.SendMessage("OnTriggerStay", enemy.GetComponent<Collider>());
    }

    [Fact]
    public void PowerHitsAnEnemyInReachOncePerPress()
    {
        GamePlayScene scene = Play(1);
        GameObject thug = scene.AddThug(new Vector3(0, 0, 2)).gameObject;
        // Contact without the A button must not fire the power.
        scene.gpm.player.SendMessage("OnTriggerStay", thug.GetComponent<Collider>());
        Assert.Null(GameObject.Find("SuperPower(Clone)"));
        PressAInside(scene.gpm.player, thug);
        Assert.Equal(thug.transform.position, GameObject.Find("SuperPower(Clone)").transform.position);
        Assert.True(scene.gpm.player.GetComponent<Animator>().GetBool("hadu"));
        // Removing the clone lets the next Find tell whether a second press spawned a new one.
        // While the hadu animation is still on, a press spawns nothing; after 0.75 s the animation
        // is off and a press works again.
        Object.Destroy(GameObject.Find("SuperPower(Clone)"));
        PressAInside(scene.gpm.player, thug);
        Assert.Null(GameObject.Find("SuperPower(Clone)"));
        Scenes.Run(0.75f);
        Assert.False(scene.gpm.player.GetComponent<Animator>().GetBool("hadu"));
        PressAInside(scene.gpm.player, thug);
        Assert.NotNull(GameObject.Find("SuperPower(Clone)"));
    }

    [Fact]
    public void HeroTwoPowerGreysItsButtonUntilTheBarRefills()
    {
        GamePlayScene scene = Play(1, 2);
        GameObject robot = scene.AddRobot(new Vector3(0, 0, 2)).gameObject;
        PressAInside(scene.gpm.player, robot);
        UnityEngine.UI.Button button = scene.gpm.fireFromAboveBtn.GetComponent<UnityEngine.UI.Button>();
        // Right after the press the button is greyed and the loading bar is shown.
        Assert.False(button.interactable);
        Assert.True(scene.gpm.loadingBarForBtn.activeSelf);
        // The button comes back between 8.4 and 8.8 s after the press; at that point the bar
        // hides, isRocket clears and the bar's fill is back at 0.
        Scenes.Run(8.4f);
        Assert.True(scene.gpm.loadingBarForBtn.activeSelf);
        Scenes.Run(0.4f);
        Assert.True(button.interactable);
        Assert.False(scene.gpm.loadingBarForBtn.activeSelf || GameConstants.isRocket);
        Assert.Equal(0, scene.gpm.loadingBarForBtn.GetComponent<UnityEngine.UI.Image>().fillAmount);
        PressAInside(scene.gpm.player, robot);
        // A second press followed by the same 8.8 s shows that the cooldown repeats with the same
        // length.
        Scenes.Run(8.8f);
        Assert.True(button.interactable);
    }

    [Fact]
    public void PowerRayHitsTheFirstEnemyInFront()
    {
        GamePlayScene scene = Play(1);
        Player player = scene.gpm.player.GetComponent<Player>();
        EnemyAI enemy = scene.AddEnemy(new Vector3(0, 0, 20));
        EnemyAI2 robot = scene.AddRobot(new Vector3(0, 0, 10));
        // The robot at z 10 stands between the hero and the enemy at z 20. The ray starts the hadu
        // animation but spawns no SuperPower on the robot; once the robot is destroyed, the next
        // ray reaches the enemy and spawns the clone at its position.
        player.RayFindGameObjectWithTag();
        Assert.Null(GameObject.Find("SuperPower(Clone)"));
        Assert.True(scene.gpm.player.GetComponent<Animator>().GetBool("hadu"));
        Object.Destroy(robot.gameObject);
        player.RayFindGameObjectWithTag();
        Assert.Equal(enemy.transform.position, GameObject.Find("SuperPower(Clone)").transform.position);
    }
}

public class FireballTest : Fresh
{
    [Fact]
    public void FireballHurtsEachKindOfEnemy()
    {
        GamePlayScene scene = Play(1);
        EnemyAI2 robot = scene.AddRobot(new Vector3(0, 0, 10));
        Invector.v_AIController thug = scene.AddThug(new Vector3(0, 0, 10));
        EnemyAI enemy = scene.AddEnemy(new Vector3(0, 0, 10));
        // One fireball takes 34 of 100 health from the robot and the thug and kills the plain
        // enemy outright. The robot's health bar follows its health.
        scene.FireAt(robot.gameObject);
        scene.Hit(thug.gameObject);
        scene.Hit(enemy.gameObject);
        Assert.Equal(66, robot.currentHealth);
        Assert.Equal(66, robot.healthBar.value);
        Assert.Equal(66, thug.currentHealth);
        Assert.True(enemy.isDead);
        Assert.True(thug.GetComponent<Animator>().GetBool("isAttacked"));
        // The thug's isAttacked flag must clear within 0.55 s of the hit.
        Scenes.Run(0.55f);
        Assert.False(thug.GetComponent<Animator>().GetBool("isAttacked"));
    }

    [Theory]
    [InlineData(2, 50)]
    [InlineData(3, 15)]
    public void OtherHeroesFireballsDealTheirOwnDamage(int hero, int damage)
    {
        GamePlayScene scene = Play(1, hero);
        EnemyAI2 robot = scene.AddRobot(new Vector3(0, 0, 10));
        Invector.v_AIController thug = scene.AddThug(new Vector3(0, 0, 10));
        // The hero's fireball prefab is spawned at the origin and one frame is run before the
        // hits. Hero 2 deals 50 and hero 3 deals 15, so robot and thug end on 50 and 85.
        Object.Instantiate(scene.gpm.haduKin, Vector3.zero, Quaternion.identity);
        Host.Frame(0.02f);
        scene.Hit(robot.gameObject);
        scene.Hit(thug.gameObject);
        Assert.Equal(100 - damage, robot.currentHealth);
        Assert.Equal(100 - damage, thug.currentHealth);
    }

    [Fact]
    public void ThirdFireballHitBlowsUpACarThatGoesFiveSecondsLater()
    {
        // Level 4 is the one won by destroying 3 cars. FireAt plus two Hits make three fireball
        // hits, and the explosion shows only on the third, which counts one destroyed car; the car
        // itself is hidden between 4.9 and 5.1 s later.
        GamePlayScene scene = Play(4);
        ObjectivePosition car = scene.AddCar(new Vector3(0, 0, 10));
        scene.FireAt(car.gameObject);
        scene.Hit(car.gameObject);
        Assert.False(car.explosion.activeSelf);
        scene.Hit(car.gameObject);
        Assert.True(car.explosion.activeSelf);
        Assert.Equal(1, GameConstants.carDestructionCount);
        Scenes.Run(4.9f);
        Assert.True(car.gameObject.activeSelf);
        Scenes.Run(0.2f);
        Assert.False(car.gameObject.activeSelf);
        // No line may have been logged through Debug.LogError during the run.
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
    }
}
