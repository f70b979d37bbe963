// The engine's part: builds the briefing and the gameplay scene in code (the tests build theirs
// here too), steps frames and routes the buttons pressed to the scripts' public methods.
using System;
using System.Linq;
using Invector;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Thirty frames per simulated second at timeScale 1, so the 1800-frame cap in Main allows 60
    /// seconds of briefing.
    /// </summary>
    public const float FrameSeconds = 1f / 30f;

    /// <summary>
    /// Only wires objects; nothing runs until the first Engine.Frame, whose Awake and Start then
    /// find every field set. Main and the tests count the typing clicks on this object's
    /// AudioSource.
    /// </summary>
    public static AnimSceneController BuildBriefing()
    {
        GameObject briefing = new GameObject("AnimScene");
        briefing.AddComponent<AudioSource>();
        AnimSceneController anim = briefing.AddComponent<AnimSceneController>();
        anim.missionText = new GameObject("MissionText").AddComponent<Text>();
        anim.missionPanel = new GameObject("MissionPanel");
        anim.loadingPanel = new GameObject("LoadingPanel");
        anim.loadingPanel.SetActive(false);
        anim.daySky = new Material { name = "day sky" };
        anim.nightSky = new Material { name = "night sky" };
        anim.clip = new AudioClip { name = "typing" };
        anim.btnPress = new AudioClip { name = "click" };
        return anim;
    }

    // The layout the scripts imply, its first frame run, the hero beside the car.
    public static BuutonFunctionHandler StartGameplay(string carName)
    {
        GameObject cameraObject = new GameObject("RCCMainCamera");
        cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<RCCCarCamera>();
        // Starts disabled; the driving tests expect entering a car to enable it.
        cameraObject.AddComponent<RCCCamManager>().enabled = false;
        RCCCarChange carChange = cameraObject.AddComponent<RCCCarChange>();

        GameObject hero = new GameObject("Main Player");
        hero.AddComponent<Animator>();
        // Children are read by index: GetChild(1) is Muzzle, where the combat tests expect bullets
        // to appear.
        new GameObject("Body").transform.parent = hero.transform;
        new GameObject("Muzzle").transform.parent = hero.transform;

        GameObject car = new GameObject(carName);
        car.transform.position = new Vector3(3f, 0f, 0f);
        // Driver is the car's child 0, which the driving tests expect hidden once the hero gets
        // in.
        new GameObject("Driver").transform.parent = car.transform;
        car.AddComponent<hoMove>();
        car.AddComponent<TyerRotation>();
        RCCCarControllerV2 controller = car.AddComponent<RCCCarControllerV2>();
        // Disabled, so Engine.Frame neither starts nor updates it until the hero gets in; its
        // Start would otherwise switch the engine on.
        controller.enabled = false;

        new GameObject("Car_select");
        carChange.carSittingButton = new GameObject("CarSittingButton");
        carChange.carUseButton = new GameObject("CarUseButton");
        carChange.robotControls = new GameObject("RobotControls");
        carChange.carControls = new[] { new GameObject("CarControls") };
        carChange.players = new[] { hero };

        GameObject buttons = new GameObject("Buttons");
        BuutonFunctionHandler handler = buttons.AddComponent<BuutonFunctionHandler>();
        handler.player = hero;
        handler.rccCarChange = carChange;
        handler.rccCarControllerV2 = controller;
        FireBullets fire = buttons.AddComponent<FireBullets>();
        fire.mainplayer = hero;
        // The template is inactive, and FindObjectsOfType and GameObject.Find skip inactive
        // objects, so only the fired copies, which Instantiate leaves active, are found by the
        // bullet tag.
        fire.playerBullet = new GameObject("Bullet") { tag = "bullet" };
        fire.playerBullet.SetActive(false);

        GameObject enemy = new GameObject("Enemy");
        vHitDamageParticle hit = enemy.AddComponent<vHitDamageParticle>();
        hit.aiMotor = enemy.AddComponent<v_AIMotor>();
        hit.healthEnemy = enemy.AddComponent<v_SpriteHealth>();
        hit.sphereSensor = enemy.AddComponent<v_AISphereSensor>();
        hit.mainplayer = hero.transform;
        // One frame runs every new behaviour's Awake, Start and first Update; the two statics are
        // set after it, so that start-up code runs before they take these values.
        Engine.Frame(FrameSeconds);
        BuutonFunctionHandler.CarObject = car;
        GlobalGameHandler.nearCar = true;
        return handler;
    }

    static int Main(string[] args)
    {
        // Fewer than three arguments gives exit code 1.
        if (args.Length < 3)
        {
            Console.WriteLine("usage: LevelNo envSelection carName [ok|back] [button]...");
            return 1;
        }
        GlobalGameHandler.LevelNo = int.Parse(args[0]);
        GlobalGameHandler.envSelection = int.Parse(args[1]);

        AnimSceneController anim = BuildBriefing();
        // Steps until the controller reports the mission typed, or until 1800 frames (60 simulated
        // seconds) have passed.
        for (int i = 0; i < 1800 && !anim.isMissionTyping; i++) Engine.Frame(FrameSeconds);
        Console.WriteLine("sky: " + RenderSettings.skybox + "; mission: \"" + anim.missionText.text + "\"; typing clicks: " + anim.GetComponent<AudioSource>().played.Count(c => c == anim.clip));

        // Any fourth argument other than back presses OK; when it is neither ok nor back it is
        // also read as the first button, e.g. "2 0 Car enter" presses OK, then enter.
        string choice = args.Length > 3 ? args[3] : "";
        if (choice == "back") anim.Back();
        else anim.OnButtonOK();
        int next = choice == "back" || choice == "ok" ? 4 : 3;
        // This frame carries out the load: LoadLevel marked every object for destruction, so the
        // briefing objects are gone before gameplay is built.
        Engine.Frame(FrameSeconds);
        Console.WriteLine("scene loaded: " + Application.loadedLevelName + ", gameState: " + GlobalGameHandler.gameState);
        // Only Loading leads on to gameplay; Back ends the run with 0.
        if (Application.loadedLevelName != "Loading") return 0;

        BuutonFunctionHandler handler = StartGameplay(args[2]);
        RCCCarChange carChange = handler.rccCarChange;
        RCCCarControllerV2 controller = handler.rccCarControllerV2;
        vHitDamageParticle hit = GameObject.Find("Enemy").GetComponent<vHitDamageParticle>();

        for (; next < args.Length; next++)
        {
            switch (args[next])
            {
                case "enter": handler.CarSelectButton(); break;
                case "leave": handler.PlayerSelect(); break;
                case "accelerometer": handler.UseAccelometer(); break;
                case "steering": handler.UseSteering(); break;
                case "fire":
                    handler.GetComponent<FireBullets>().OnFireButtonDown();
                    // The last transform tagged bullet is the newest fired copy, since each new
                    // object is appended to the engine's list and the inactive template is
                    // skipped.
                    hit.gameObject.SendMessage("OnCollisionEnter", new Collision(UnityEngine.Object.FindObjectsOfType<Transform>().Last(t => t.tag == "bullet").gameObject));
                    break;
                case "ram": hit.gameObject.SendMessage("OnCollisionEnter", new Collision(controller.gameObject)); break;
                // continue skips the frame and the status line, so an unknown name changes
                // nothing.
                default: Console.WriteLine("unknown button: " + args[next]); continue;
            }
            Engine.Frame(FrameSeconds);
            // May be null; Object's bool conversion below also prints nothing for a destroyed
            // target.
            Transform followed = carChange.GetComponent<RCCCarCamera>().playerCar;
            Console.WriteLine("after " + args[next] + ": inCar " + GlobalGameHandler.inCar + ", engine " + controller.engineRunning
                + ", accelerometer " + controller.accelerometerMode + ", steering wheel " + controller.steeringWheelMode
                + "; active: foot controls " + carChange.robotControls.activeSelf + ", car controls " + carChange.carControls[0].activeSelf
                + ", seat button " + carChange.carSittingButton.activeSelf + ", hero " + handler.player.activeSelf + " at " + handler.player.transform.position
                + "; camera follows " + (followed ? followed.name : "nothing") + "; enemy health " + hit.healthEnemy.currentHealth
                + ", detect distance " + hit.aiMotor.maxDetectDistance + ", targets " + hit.sphereSensor.targetsInArea.Count);
        }
        return 0;
    }
}
