using System;
using DigitalRuby.PyroParticles;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, as their scene files would: each under an inactive root that is
/// activated last, so every field is set before the first Awake.
/// </summary>
public static class Scenes
{
    /// <summary>Runs frames, of 20 ms unless told otherwise, for the given number of seconds.</summary>
    public static void Run(float seconds, float frame = 0.02f)
    {
        for (int i = 0; i < Math.Round(seconds / frame); i++)
            Host.Frame(frame);
    }

    public static GameObject Make(string name, GameObject parent, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
        }
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>The objects that come from the first scene and stay: the music and the rewarded video.</summary>
    public static void Persistent()
    {
        GameObject music = Make("Music", null, false, "Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<BgSoundController>();
        music.SetActive(true);
        Make("RewardedVideo", null).AddComponent<RewardedVideo>();
    }

    /// <summary>The first scene: music, rewarded video, the ads manager and the privacy policy panel.</summary>
    public static GameObject Startup()
    {
        Persistent();
        GameObject root = Make("Startup", null, false);
        TsAdsManager ads = Add<TsAdsManager>("AdsManager", root);
        ads.PSUnityID = "3000001";
        ads.PSBannerID = "banner-1";
        ads.PSInterstitialID = "interstitial-1";
        PrivacyPolicy privacy = Add<PrivacyPolicy>("PrivacyPolicy", root);
        privacy.privacyPanel = Make("PrivacyPanel", root);
        privacy.privacyLink = "https://example.com/privacy";
        root.SetActive(true);
        return root;
    }

    public static CharacterSelection HeroSelection()
    {
        GameObject root = Make("CharacterSelection", null, false);
        CharacterSelection screen = Add<CharacterSelection>("Screen", root);
        screen.btnSound = Add<AudioSource>("ButtonSound", root);
        screen.loading = Make("Loading", root, false);
        screen.characters = new GameObject[3];
        screen.powersImg = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            screen.characters[i] = Make("Hero " + (i + 1), root, false);
            screen.powersImg[i] = Make("Powers " + (i + 1), root, false);
        }
        screen.lockImg = Make("Lock", root, false);
        screen.dialog = Make("Dialog", root);
        screen.dialogTxt = Add<Text>("DialogText", screen.dialog);
        screen.selectBtn = Make("SelectBtn", root);
        screen.unlockBtn = Make("UnlockBtn", root, false);
        screen.confirmationPanel = Make("ConfirmationPanel", root, false);
        screen.completionPanel = Make("CompletionPanel", root, false);
        screen.storePanel = Make("StorePanel", root, false);
        Make("store", root);
        root.SetActive(true);
        return screen;
    }

    public static VehicleSelection CarSelection()
    {
        GameObject root = Make("VehicleSelection", null, false);
        VehicleSelection screen = Add<VehicleSelection>("Screen", root);
        screen.btnSound = Add<AudioSource>("ButtonSound", root);
        screen.smallCar = Make("SmallCar", root, false);
        screen.largeCar = Make("LargeCar", root, false);
        screen.carName = Add<Text>("CarName", root);
        root.SetActive(true);
        return screen;
    }
}

/// <summary>
/// The GamePlay scene for the level, mode and hero in GameConstants. Add enemies, cars, triggers and
/// props, then Begin activates it; things added later appear at once, as spawned ones do.
/// </summary>
public class GamePlayScene
{
    public GameObject root;
    public GamePlayManager gpm;
    public GameObject prefabs;
    public GameObject robotPrefab;

    public GamePlayScene()
    {
        Scenes.Persistent();
        root = Scenes.Make("GamePlay", null, false);
        prefabs = Scenes.Make("Prefabs", root, false);
        gpm = Scenes.Add<GamePlayManager>("GamePlayManager", root);
        gpm.mainCam = Scenes.Make("Main Camera", root);
        gpm.fireBallExp = Scenes.Add<AudioSource>("FireBallExplosion", root);
        GameObject canvas = gpm.mainCanvas = Scenes.Make("Canvas", root);
        gpm.pausePanel = Scenes.Make("PausePanel", canvas, false);
        gpm.levelFailPanel = Scenes.Make("LevelFailPanel", canvas, false);
        Scenes.Make("Reward", gpm.levelFailPanel);
        Scenes.Make("Reward", Scenes.Make("Buttons", gpm.levelFailPanel));
        gpm.levelCompletePanel = Scenes.Make("LevelCompletePanel", canvas, false);
        gpm.confirmPanel = Scenes.Make("ConfirmPanel", canvas, false);
        gpm.rateUsPanel = Scenes.Make("RateUsPanel", canvas, false);
        gpm.unlockPanel = Scenes.Make("UnlockPanel", canvas, false);
        gpm.nextBtn = Scenes.Make("NextBtn", canvas);
        gpm.skipBtn = Scenes.Make("SkipBtn", canvas);
        gpm.rewardText = Scenes.Add<Text>("RewardText", canvas);
        gpm.healthBar = Scenes.Add<Slider>("HealthBar", canvas);
        gpm.haduKinBtn = Scenes.Add<Button>("HaduKinBtn", canvas, false).gameObject;
        gpm.fireFromAboveBtn = Scenes.Add<Button>("FireFromAboveBtn", canvas, false).gameObject;
        gpm.meteoritesBtn = Scenes.Add<Button>("MeteoritesBtn", canvas, false).gameObject;
        gpm.loadingBarForBtn = Scenes.Add<Image>("LoadingBar", canvas, false).gameObject;
        gpm.loadingBarForBtn.GetComponent<Image>().fillAmount = 0;
        gpm.tutorial = Scenes.Make("Tutorial", canvas);
        gpm.modeTutorial = Scenes.Make("ModeTutorial", canvas);
        gpm.miniMap = Scenes.Add<KGFMapSystem>("MiniMap", canvas).gameObject;
        gpm.dialogScript = Scenes.Add<DialogScript>("Dialog", canvas, false);
        gpm.dialogScript.gpm = gpm;
        gpm.dialogScript.dialogText = Scenes.Add<Text>("DialogText", gpm.dialogScript.gameObject);
        Scenes.Add<Animator>("DialogBox", gpm.dialogScript.gameObject);
        gpm.arrow = new GameObject[3];
        for (int i = 0; i < 3; i++)
            gpm.arrow[i] = Scenes.Add<MyLookAt>("Arrow " + (i + 1), root).gameObject;

        GameObject fireball = Scenes.Make("Fireball", prefabs);
        fireball.AddComponent<FireProjectileScript>();
        Scenes.Add<FireCollisionForwardScript>("FireCollider", fireball).gameObject.AddComponent<SphereCollider>();
        gpm.haduKin = fireball;
        GameObject power = Scenes.Make("SuperPower", prefabs);
        robotPrefab = AddRobot(Vector3.zero, prefabs).gameObject;

        gpm.mainPlayers = new GameObject[3];
        gpm.allFlameThrowFires = new GameObject[3];
        gpm.allHaduKinPOS = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject hero = gpm.mainPlayers[i] = Scenes.Make("Hero " + (i + 1), root, false, "Player");
            hero.AddComponent<Animator>();
            hero.AddComponent<SphereCollider>().radius = 1;
            Player player = hero.AddComponent<Player>();
            player.gpm = gpm;
            player.superPower = power;
            player.rayOrigin = Scenes.Make("RayOrigin", hero);
            player.rayOrigin.transform.localPosition = new Vector3(0, 0, 1);
            gpm.allHaduKinPOS[i] = Scenes.Make("HaduKinPos", hero);
            gpm.allFlameThrowFires[i] = Scenes.Add<AudioSource>("Flames", hero, false).gameObject;
            Scenes.Add<SphereCollider>("hitBox", hero);
        }

        gpm.lm = Scenes.Add<LevelManager>("LevelManager", root);
        gpm.lm.level2Enemy = Group("Level2Enemies", 2);
        gpm.lm.level3Enemy = Group("Level3Enemies", 3);
        gpm.lm.level8Enemy = Group("Level8Enemies", 3);
        string[] kinds = { "gorilla", "spider", "attack", "robbery" };
        gpm.objectivePoints = new GameObject[14];
        for (int i = 0; i < 14; i++)
            gpm.objectivePoints[i] = AddTrigger(kinds[i % 4], new Vector3(20 * i, 0, 40), false).gameObject;
        foreach (GameObject arrow in gpm.arrow)
            arrow.GetComponent<MyLookAt>().target = gpm.objectivePoints[0].transform;

        SelectVehicle car = Scenes.Add<SelectVehicle>("PlayerCar", root);
        car.largeCar = Scenes.Make("LargeCar", car.gameObject);
        car.smallCar = Scenes.Make("SmallCar", car.gameObject);
    }

    GameObject Group(string name, int enemies)
    {
        GameObject group = Scenes.Make(name, root, false);
        for (int i = 0; i < enemies; i++)
            AddEnemy(new Vector3(5 * i, 0, 30), group);
        return group;
    }

    public void Begin()
    {
        root.SetActive(true);
    }

    GameObject Body(string name, string tag, Vector3 position, GameObject parent)
    {
        GameObject body = Scenes.Make(name, parent ?? root, true, tag);
        body.transform.position = position;
        body.AddComponent<Animator>();
        body.AddComponent<SphereCollider>().radius = 1;
        return body;
    }

    /// <summary>A bad guy with EnemyAI, hit by fireballs as "Enemy2", with its PlayerDetect eye.</summary>
    public EnemyAI AddEnemy(Vector3 position, GameObject parent = null)
    {
        GameObject body = Body("Enemy", "Enemy2", position, parent);
        body.AddComponent<NavMeshAgent>();
        EnemyAI enemy = body.AddComponent<EnemyAI>();
        enemy.stopDistance = 2;
        enemy.deathSound = body.AddComponent<AudioSource>();
        enemy.healthBar = Scenes.Add<Slider>("HealthBar", body);
        enemy.healthBar.value = enemy.currentHealth;
        Scenes.Add<PlayerDetect>("Eye", body);
        return enemy;
    }

    /// <summary>A robot with EnemyAI2 and its muzzle flash, hit by fireballs as "Enemy3".</summary>
    public EnemyAI2 AddRobot(Vector3 position, GameObject parent = null)
    {
        GameObject body = Body("Robot", "Enemy3", position, parent);
        body.AddComponent<NavMeshAgent>();
        EnemyAI2 robot = body.AddComponent<EnemyAI2>();
        robot.deathSound = body.AddComponent<AudioSource>();
        robot.healthBar = Scenes.Add<Slider>("HealthBar", body);
        robot.healthBar.value = robot.currentHealth;
        robot.muzzleFire = Scenes.Add<MuzzleFire>("Muzzle", body);
        Scenes.Make("Flash", robot.muzzleFire.gameObject, false);
        Scenes.Make("Flash", robot.muzzleFire.gameObject, false);
        return robot;
    }

    /// <summary>A thug of the third-person AI asset, hit by fireballs as "Enemy".</summary>
    public Invector.v_AIController AddThug(Vector3 position)
    {
        return Body("Thug", "Enemy", position, null).AddComponent<Invector.v_AIController>();
    }

    /// <summary>A car that can be rammed or burnt, with its explosion hidden under it.</summary>
    public ObjectivePosition AddCar(Vector3 position)
    {
        GameObject body = Body("Car", "Vehicle", position, null);
        ObjectivePosition car = body.AddComponent<ObjectivePosition>();
        car.gpm = gpm;
        car.explosion = Scenes.Make("Explosion", body, false);
        return car;
    }

    /// <summary>An objective trigger of the given kind (gorilla, spider, attack, robbery or ways) that
    /// spawns a robot at each of its two creation points.</summary>
    public ObjectivePosition AddTrigger(string kind, Vector3 position, bool active = true)
    {
        GameObject body = Scenes.Make("Objective " + kind, root, active, kind);
        body.transform.position = position;
        body.AddComponent<SphereCollider>().radius = 3;
        ObjectivePosition trigger = body.AddComponent<ObjectivePosition>();
        trigger.gpm = gpm;
        trigger.enemy = robotPrefab;
        trigger.creationPoint = new[] { Scenes.Make("CreationPoint", body), Scenes.Make("CreationPoint", body) };
        trigger.creationPoint[1].transform.localPosition = new Vector3(4, 0, 0);
        return trigger;
    }

    /// <summary>Fires the hero's fireball with its button and, once it is out, sends it the hit on the
    /// target that the physics engine would; a previous fireball is let burn out first.</summary>
    public void FireAt(GameObject target)
    {
        while (GameObject.Find("Fireball(Clone)"))
            Host.Frame(0.02f);
        gpm.toggleHadukin(true);
        Scenes.Run(0.8f);
        Hit(target);
    }

    /// <summary>Sends the fireball that is out the hit on the target, as the physics engine would.</summary>
    public void Hit(GameObject target)
    {
        GameObject.Find("FireCollider").SendMessage("OnCollisionEnter", new Collision(target));
    }

    /// <summary>A walker on a path of four points around a square, the last one where it starts.</summary>
    public MyWayPoint AddWalker(bool reverse, bool rand)
    {
        MyWayPoint walker = Scenes.Add<MyWayPoint>("Walker", root);
        walker.path = Scenes.Make("Path", root);
        walker.waypoints = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            walker.waypoints[i] = Scenes.Make("Point " + i, walker.path);
            walker.waypoints[i].transform.position = new Vector3(i == 1 || i == 2 ? 10 : 0, 0, i < 2 ? 10 : 0);
        }
        walker.speed = 10;
        walker.minDistance = 0.5f;
        walker.reverse = reverse;
        walker.rand = rand;
        return walker;
    }

    /// <summary>A police car's siren with its four lights.</summary>
    public SirenScript AddSiren()
    {
        SirenScript siren = Scenes.Add<SirenScript>("Siren", root);
        siren.siren = new GameObject[4];
        for (int i = 0; i < 4; i++)
            siren.siren[i] = Scenes.Make("Light " + i, siren.gameObject);
        return siren;
    }

    /// <summary>A character whose right hand reaches for a target one unit up and ahead.</summary>
    public IKHandling AddHand()
    {
        GameObject body = Scenes.Make("Holder", root);
        body.AddComponent<Animator>();
        IKHandling hand = body.AddComponent<IKHandling>();
        hand.IKTarget = Scenes.Make("HandTarget", body).transform;
        hand.IKTarget.localPosition = new Vector3(0, 1, 1);
        hand.IKWeight = 0.8f;
        return hand;
    }
}
