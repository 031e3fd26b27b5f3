/*
 * Runs gameplay pieces inside a level built by Play(n), including enemies, the robot, objective
 * markers, walkers, the siren and the IK hand. Time is stepped with Host.Frame or Scenes.Run.
 * Contacts are delivered by calling OnTriggerEnter or OnCollisionEnter, or by sending
 * OnParticleCollision, with objects that Scenes.Make creates under a chosen tag. That tag decides
 * which damage or counting rule applies. Assertions read animator flags, health, GameConstants
 * counters and arrow targets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTest : Fresh
{
    /// <summary>
    /// Positions and directions come out of float arithmetic, so they are compared within 0.01
    /// rather than for equality.
    /// </summary>
    static bool Close(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.01f; }

    [Fact]
    public void EnemySeesThePlayerWithItsEyeAndChasesIt()
    {
        GamePlayScene scene = Play(1);
        EnemyAI enemy = scene.AddEnemy(new Vector3(0, 0, 10));
        // A yaw of 180 degrees points the enemy along negative z. After one second it must have
        // detected the player, raised the animator flag and sent its NavMeshAgent to the player.
        enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
        Scenes.Run(1);
        Assert.True(enemy.playerDetected && enemy.GetComponent<Animator>().GetBool("playerDetected"));
        Assert.True(Close(scene.gpm.player.transform.position, enemy.GetComponent<UnityEngine.AI.NavMeshAgent>().destination));
        Transform arrow = scene.gpm.arrow[2].transform;
        Assert.Same(enemy.transform, arrow.GetComponent<MyLookAt>().target);
        // Scaling the offset by 1 over the distance makes it a unit vector, so it can be compared
        // with the third arrow's forward.
        Assert.True(Close(arrow.forward, (enemy.transform.position - arrow.position) * (1 / Vector3.Distance(enemy.transform.position, arrow.position))));
        Assert.False(enemy.GetComponent<Animator>().GetBool("isClose"));
        // At z = 10 isClose is false. Moving to z = 1.5 and stepping one frame turns it on.
        enemy.transform.position = new Vector3(0, 0, 1.5f);
        Host.Frame(0.02f);
        Assert.True(enemy.GetComponent<Animator>().GetBool("isClose"));
    }

    [Fact]
    public void RobotFlashesItsMuzzleOnlyWithinReachAndAlive()
    {
        GamePlayScene scene = Play(1);
        EnemyAI2 robot = scene.AddRobot(new Vector3(0, 0, 5));
        Transform muzzle = robot.muzzleFire.transform;
        // Detection by trigger at z = 5 lights no muzzle child. At z = 1.5 both children light,
        // and after Damage(100) the first goes dark.
        robot.OnTriggerEnter(scene.gpm.player.GetComponent<Collider>());
        Host.Frame(0.02f);
        Assert.True(robot.playerDetected);
        Assert.False(muzzle.GetChild(0).gameObject.activeSelf);
        robot.transform.position = new Vector3(0, 0, 1.5f);
        Host.Frame(0.02f);
        Assert.True(robot.GetComponent<Animator>().GetBool("isClose"));
        Assert.True(muzzle.GetChild(0).gameObject.activeSelf && muzzle.GetChild(1).gameObject.activeSelf);
        robot.Damage(100);
        Host.Frame(0.02f);
        Assert.False(muzzle.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void EachWeaponHurtsTheEnemiesItShould()
    {
        GamePlayScene scene = Play(1);
        EnemyAI enemy = scene.AddEnemy(new Vector3(0, 0, 10));
        EnemyAI2 robot = scene.AddRobot(new Vector3(0, 0, 20));
        GameObject fire = Scenes.Make("Flames", null, true, "Fire");
        GameObject punch = Scenes.Make("Fist", null, true, "punch");
        Collider hitBox = scene.gpm.player.transform.GetChild(3).GetComponent<Collider>();
        Host.Frame(0.02f);
        // A flame particle plus one hitbox contact must leave the enemy at 1 health, with the bar
        // matching. After 2.1 seconds a second hitbox contact kills it.
        enemy.gameObject.SendMessage("OnParticleCollision", fire);
        enemy.OnTriggerEnter(hitBox);
        Assert.Equal(1, enemy.currentHealth);
        Assert.Equal(1, enemy.healthBar.value);
        Scenes.Run(2.1f);
        enemy.OnTriggerEnter(hitBox);
        Assert.True(enemy.isDead);

        // The first punch comes before isAttacking is set. Across the five contacts the robot must
        // end at 100 - 20 - 34 - 15 - 2 = 29, mirrored by its health bar.
        robot.OnTriggerEnter(punch.AddComponent<SphereCollider>());
        GameConstants.isAttacking = true;
        robot.OnTriggerEnter(punch.GetComponent<Collider>());
        robot.OnCollisionEnter(new Collision(Scenes.Make("Shield", null, true, "shield")));
        robot.OnTriggerEnter(hitBox);
        robot.gameObject.SendMessage("OnParticleCollision", fire);
        Assert.Equal(100 - 20 - 34 - 15 - 2, robot.currentHealth);
        Assert.Equal(robot.currentHealth, robot.healthBar.value);
    }

    [Fact]
    public void DeadEnemiesCountOnceAndAreRemoved()
    {
        GamePlayScene scene = Play(1);
        EnemyAI enemy = scene.AddEnemy(new Vector3(0, 0, 10));
        EnemyAI2 robot = scene.AddRobot(new Vector3(0, 0, 20));
        // Four damage calls kill two actors, and the second call on each dead actor must not add
        // to enemyDeadCount, which stays 2.
        enemy.Damage(34);
        enemy.Damage(34);
        robot.Damage(100);
        robot.Damage(100);
        Assert.Equal(2, GameConstants.enemyDeadCount);
        Assert.True(enemy.deathSound.isPlaying && enemy.GetComponent<Animator>().GetBool("isDead"));
        // Four seconds after death the enemy has sunk below y = -1. The robot is gone by 5.1
        // seconds, the enemy by 6.1, and the count is still 2.
        Scenes.Run(4);
        Assert.True(enemy.transform.position.y < -1);
        Scenes.Run(1.1f);
        Assert.False(robot);
        Scenes.Run(1);
        Assert.False(enemy);
        Assert.Equal(2, GameConstants.enemyDeadCount);
    }
}

public class ObjectiveTest : Fresh
{
    /// <summary>
    /// Each hit uses a new tagged object wrapped in a Collision, so tag alone selects the rule.
    /// </summary>
    static void Ram(ObjectivePosition car, string tag, int times)
    {
        for (int i = 0; i < times; i++)
            car.OnCollisionEnter(new Collision(Scenes.Make("Other", null, true, tag)));
    }

    [Fact]
    public void RammedCarExplodesOnTheSixthHitAndIsRemoved()
    {
        ObjectivePosition car = Play(4).AddCar(new Vector3(0, 0, 10));
        // On level 4, Vehicle hits do not count: six of them plus five Player hits leave no
        // explosion. The sixth Player hit explodes the car, and 5.1 seconds later it is
        // deactivated.
        Ram(car, "Vehicle", 6);
        Ram(car, "Player", 5);
        Assert.False(car.explosion.activeSelf);
        Ram(car, "Player", 1);
        Assert.True(car.explosion.activeSelf);
        Assert.Equal(1, GameConstants.carDestructionCount);
        Scenes.Run(5.1f);
        Assert.False(car.gameObject.activeSelf);
    }

    [Fact]
    public void OnLevelSevenCarsRammingCarsCountToo()
    {
        // On level 7, three Player hits and three Vehicle hits together reach six and explode the
        // car.
        ObjectivePosition car = Play(7).AddCar(new Vector3(0, 0, 10));
        Ram(car, "Player", 3);
        Ram(car, "Vehicle", 3);
        Assert.True(car.explosion.activeSelf);
        Assert.Equal(1, GameConstants.carDestructionCount);
    }

    [Fact]
    public void WaysMarkerLeadsTheArrowsAndEndsLevelFive()
    {
        GamePlayScene scene = Play(5);
        // After one frame every arrow targets the ways marker at z = 50. Entering it with the
        // player shows the level complete panel within 1.1 seconds.
        ObjectivePosition ways = scene.AddTrigger("ways", new Vector3(0, 0, 50));
        Host.Frame(0.02f);
        Assert.All(scene.gpm.arrow, a => Assert.Same(ways.transform, a.GetComponent<MyLookAt>().target));
        ways.OnTriggerEnter(scene.gpm.player.GetComponent<Collider>());
        Scenes.Run(1.1f);
        Assert.True(scene.gpm.levelCompletePanel.activeSelf);
    }

    [Theory]
    [InlineData("gorilla", "阻止愤怒的大猩猩机器人摧毁城市!")]
    [InlineData("spider", "阻止愤怒的蜘蛛摧毁城市!")]
    [InlineData("attack", "阻止恐怖分子摧毁城市!")]
    [InlineData("robbery", "阻止帮派成员摧毁城市!")]
    public void ObjectiveTriggerSpawnsItsEnemiesAndOpensTheNextPoint(string kind, string dialog)
    {
        GamePlayScene scene = Play(9);
        ObjectivePosition trigger = scene.AddTrigger(kind, new Vector3(0, 0, 50));
        // A robot's collider entering the trigger must spawn nothing. Only the player's entry sets
        // the dialog for the kind, spawns at creationPoint[0], retargets the first arrow to
        // creationPoint[1], leaves a single active objective point and deactivates the trigger.
        trigger.OnTriggerEnter(scene.AddRobot(new Vector3(0, 0, 50)).GetComponent<Collider>());
        Assert.Null(GameObject.Find("Robot(Clone)"));
        trigger.OnTriggerEnter(scene.gpm.player.GetComponent<Collider>());
        Assert.Equal(dialog, scene.gpm.dialogScript.dialogText.text);
        Assert.Equal(trigger.creationPoint[0].transform.position, GameObject.Find("Robot(Clone)").transform.position);
        Host.Frame(0.02f);
        Assert.Equal(trigger.creationPoint[1].transform.position, scene.gpm.arrow[0].GetComponent<MyLookAt>().target.position);
        Assert.Single(scene.gpm.objectivePoints, p => p.activeSelf);
        Assert.False(trigger.gameObject.activeSelf);
    }
}

public class PropsTest : Fresh
{
    [Theory]
    [InlineData(false, 0, 1, 2)]
    [InlineData(true, 2, 1, 0)]
    public void WalkerFollowsItsPathInOrder(bool reverse, int first, int second, int third)
    {
        // After 0.1 seconds the walker is on its first point, and each further second moves it one
        // point along. When reversed it goes 2, 1, 0.
        MyWayPoint walker = Play(1).AddWalker(reverse, false);
        Scenes.Run(0.1f);
        Assert.Equal(first, walker.num);
        Scenes.Run(1);
        Assert.Equal(second, walker.num);
        Scenes.Run(1);
        Assert.Equal(third, walker.num);
    }

    [Fact]
    public void RandomWalkerPicksAnyPointOnArrival()
    {
        // After one second the random walker is within 1 unit of waypoint 0, and its next index
        // may be any of 0 to 3 inclusive.
        MyWayPoint walker = Play(1).AddWalker(false, true);
        Scenes.Run(1);
        Assert.True(Vector3.Distance(walker.transform.position, walker.waypoints[0].transform.position) < 1);
        Assert.InRange(walker.num, 0, 3);
    }

    [Fact]
    public void SirenCyclesItsFourLights()
    {
        SirenScript siren = Play(1).AddSiren();
        // Starting 0.05 seconds in, each 0.1 seconds moves through 1000, 1100, 0010, 0011, and the
        // pattern returns to 1000 after four steps.
        Scenes.Run(0.05f, 0.01f);
        foreach (string lights in new[] { "1000", "1100", "0010", "0011", "1000" })
        {
            Assert.Equal(lights, string.Concat(siren.siren.Select(l => l.activeSelf ? "1" : "0")));
            Scenes.Run(0.1f, 0.01f);
        }
    }

    [Fact]
    public void HandReachesForItsTargetWithItsWeight()
    {
        // Two frames after moving the hand, the right-hand IK goal sits on IKTarget with weight
        // 0.8.
        IKHandling hand = Play(1).AddHand();
        hand.transform.position = new Vector3(5, 0, 0);
        Host.Frame(0.02f);
        Host.Frame(0.02f);
        Animator animator = hand.GetComponent<Animator>();
        Assert.Equal(hand.IKTarget.position, animator.GetIKPosition(AvatarIKGoal.RightHand));
        Assert.Equal(0.8f, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
    }
}
