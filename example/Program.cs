// Stands in for the Unity engine loading the game's three scenes and for a player's touches: it
// builds each scene's objects in code (there are no scene files), plays frames with the stand-in's
// player loop, and prints what came of each step.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Set before any scene is built, since otherwise the field holds 0, which is OSXEditor in
        // the stub's enum; Engine.Reset leaves it alone.
        Application.platform = RuntimePlatform.Android;

        MainMenuScript menu = Menu();
        // Start is sent only from Engine.Play, so this one frame gives every menu behaviour its
        // Start and first Update before the button handler is called directly.
        Engine.Play();
        menu.RaceBtnUp();
        // 31 frames of the default 1/30 s move Time.timeSinceLevelLoad and the Invoke clock on by
        // 31/30, about 1.03 s.
        Engine.Play(31);
        Console.WriteLine("menu: Race pressed, mode panel at x " + menu.ModeSelect.transform.position.x);
        // Should this load a level, Application.LoadLevel destroys at once every object not passed
        // to DontDestroyOnLoad; GameManager is no GameObject and keeps its fields across it.
        menu.SelectMode(1);
        Console.WriteLine("mode " + GameManager.Instance.selectedMode + " chosen, level " + Application.loadedLevel + " loaded");

        SelectionScript selection = Selection();
        // Behaviours added while a frame runs, as from a Start, are missing from that frame's
        // list, so the second frame starts them too.
        Engine.Play(2);
        Console.WriteLine("track selection: locks on " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<tk2dSprite>().Select(s => s.transform.parent.name)));
        selection.SelectTrack(2);
        Console.WriteLine("locked track 2 tapped: level " + Application.loadedLevel);
        selection.SelectTrack(1);
        Console.WriteLine("track " + GameManager.Instance.currentLevel + " tapped: level " + Application.loadedLevel + " loaded");

        CarController car = Level();
        // One frame so the level's behaviours get Start before isGameStarted is called.
        Engine.Play();
        car.isGameStarted(true);
        Engine.Play(15);
        // Camera at (0, 50, -100) and pin at (0, 50, 0) begin 100.0 apart, so any other figure
        // means the camera has moved.
        Console.WriteLine("level: camera " + Distance("Main Camera", "BankPin") + " from the bank pin");
        Engine.Play(31);
        Console.WriteLine("level: camera back, " + Distance("Main Camera", "BankPin") + " from the bank pin");

        // Each Press is followed by Lift because Press writes its held touch into slot 0: without
        // a Lift, the next Press would add its Began touch as touch 1, then overwrite touch 0,
        // leaving touch 1 Began in every later frame.
        Press("Gas", 20);
        Show(car, "gas held");
        Lift();
        // With frames 1, Press gives only the Began frame, since Play(0) runs no frame.
        Press("Gearlevel", 1);
        Lift();
        Press("Gas", 5);
        Show(car, "gear changed, gas held");
        Lift();
        Press("Break", 5);
        Show(car, "brake held");
        Lift();
        // Send hands the bool to a Pause method on any of the car's components that takes a
        // parameter, and calls a parameterless one with nothing.
        car.gameObject.SendMessage("Pause", true);
        Show(car, "paused");
        car.gameObject.SendMessage("Pause", false);

        // No physics runs, so trigger messages are sent by hand with the collider the car would
        // touch; LoadPoint and UnloadPoint carry the tags Load and Unload.
        Collider loadPoint = GameObject.Find("LoadPoint").GetComponent<Collider>();
        car.gameObject.SendMessage("OnTriggerEnter", loadPoint);
        // Find matches active objects only, so a non-null result means Loaded is active.
        Console.WriteLine("cargo loaded: " + GameManager.Instance.myState + ", Loaded shown " + (GameObject.Find("Loaded") != null));
        car.gameObject.SendMessage("OnTriggerExit", loadPoint);
        // One frame of five seconds: the clock jumps by 5, so an Invoke made on exit with a delay
        // of up to 5 s falls due and runs after that frame's Update.
        Engine.Play(1, 5f);
        Console.WriteLine("five seconds after the load point: UnLoad shown " + (GameObject.Find("UnLoad") != null));
        car.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("UnloadPoint").GetComponent<Collider>());
        Console.WriteLine("unload point: Loaded shown " + (GameObject.Find("Loaded") != null));

        // Takes the first waypoints component found; of its targets only Waypoint1 is active.
        waypoints traffic = UnityEngine.Object.FindObjectsOfType<waypoints>()[0];
        Console.WriteLine("traffic: waypoint " + traffic.waypoint + ", velocity " + traffic.GetComponent<Rigidbody>().velocity);
        traffic.gameObject.SendMessage("OnTriggerEnter", traffic.target[0].GetComponent<Collider>());
        Engine.Play();
        Console.WriteLine("traffic reached its waypoint: waypoint " + traffic.waypoint + ", velocity " + traffic.GetComponent<Rigidbody>().velocity);
        traffic.gameObject.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        Engine.Play();
        Console.WriteLine("car in the traffic's way: velocity " + traffic.GetComponent<Rigidbody>().velocity);
        traffic.gameObject.SendMessage("OnTriggerExit", car.GetComponent<Collider>());
        Engine.Play();
        Console.WriteLine("car gone: velocity " + traffic.GetComponent<Rigidbody>().velocity);
        Console.WriteLine("balloon on its path at " + GameObject.Find("Balloon").transform.position);

        // ParkingZone's box spans x -5..5, y -5..5, z 45..55, so these two points fall inside,
        // while WheelFR at (1, 0, 1.5) and WheelRR at (1, 0, -1.5) stay out.
        GameObject.Find("WheelFL").transform.position = new Vector3(-1f, 0f, 51.5f);
        GameObject.Find("WheelRL").transform.position = new Vector3(-1f, 0f, 48.5f);
        Console.WriteLine("left wheels in the parking zone:");
        // One frame so the zone's behaviours run with the wheels in their new places.
        Engine.Play();
    }

    public static MainMenuScript Menu()
    {
        Thing("BgSound").AddComponent<BgSoundController>();
        GameObject menuObject = Thing("MainMenu");
        menuObject.AddComponent<LockInApps>();
        // AddComponent sends Awake at once, so the panels set below are still null in Awake and
        // first seen in Start.
        MainMenuScript menu = menuObject.AddComponent<MainMenuScript>();
        // Panels wait off screen at x -10.
        menu.helpScreen = Thing("HelpScreen", -10f);
        menu.ExitDialog = Thing("ExitDialog", -10f);
        menu.RateUs = Thing("RateUs");
        menu.ModeSelect = Thing("ModeSelect", -10f);
        return menu;
    }

    public static SelectionScript Selection()
    {
        Thing("ProgressDialog");
        Thing("Load-1");
        for (int track = 1; track <= 6; track++)
        {
            Thing("Track" + track, track * 2f);
        }
        SelectionScript selection = Thing("Selection").AddComponent<SelectionScript>();
        selection.collection = new tk2dSpriteCollectionData { spriteNames = new[] { "track", "lock_level" } };
        return selection;
    }

    public static CarController Level()
    {
        // The pedals lie in front of the camera that the car's touches are cast from.
        Thing("hcamera", 0f, -100f, -10f).AddComponent<Camera>();
        // Each pedal is a unit box at y -100 or -90, clear of every other collider, so a ray along
        // +z through its x and y meets only it; from hcamera's plane at z -10 the Gas ray reaches
        // the box's near face after 9.5.
        Thing("Gas", 10f, -100f).AddComponent<Collider>();
        Thing("Break", -10f, -100f).AddComponent<Collider>();
        Thing("Gearlevel", 0f, -90f).AddComponent<Collider>().gameObject.AddComponent<Animation>();
        Thing("Gear_Base", 0f, -80f);

        GameObject mainCamera = Thing("Main Camera", 0f, 50f, -100f);
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        Thing("Map").AddComponent<LevelPins>();
        Thing("BankPin", 0f, 50f);
        Thing("MallPin", 50f, 50f);
        Thing("ParkPin", -50f, 50f);
        Thing("PoliceStationPin", 0f, 50f, 50f);

        GameObject carObject = Thing("Car");
        carObject.AddComponent<Rigidbody>().mass = 1000f;
        carObject.AddComponent<Collider>();
        CarController car = carObject.AddComponent<CarController>();
        // A WheelCollider is a Collider, so the wheels are raycast targets too, at y 0 well clear
        // of the pedals; the order front left, front right, rear left, rear right is the order
        // Show prints.
        car.wheels = new[] { Wheel("WheelFL", -1f, 1.5f), Wheel("WheelFR", 1f, 1.5f), Wheel("WheelRL", -1f, -1.5f), Wheel("WheelRR", 1f, -1.5f) };
        car.frdisks = new[] { Thing("DiskFL").transform, Thing("DiskFR").transform };
        car.tyre = new[] { Thing("TyreFL").transform, Thing("TyreFR").transform, Thing("TyreRL").transform, Thing("TyreRR").transform };
        car.lights = Thing("Lights");
        carObject.AddComponent<LoadObjects>();
        Thing("Loaded");
        Thing("UnLoad");
        Thing("LoadPoint", 0f, 0f, 100f).AddComponent<Collider>().gameObject.tag = "Load";
        Thing("UnloadPoint", 0f, 0f, 200f).AddComponent<Collider>().gameObject.tag = "Unload";

        GameObject zone = Thing("ParkingZone", 0f, 0f, 50f);
        zone.transform.localScale = new Vector3(10f, 10f, 10f);
        zone.AddComponent<Collider>();
        zone.AddComponent<Testing>();

        GameObject trafficObject = Thing("Traffic", 100f);
        trafficObject.AddComponent<Rigidbody>();
        waypoints traffic = trafficObject.AddComponent<waypoints>();
        traffic.target = new[] { Thing("Waypoint1", 100f, 0f, 50f).transform, Thing("Waypoint2", 150f, 0f, 50f).transform, Thing("Waypoint3", 150f).transform };
        traffic.Wheelmesh = new Transform[0];
        foreach (Transform waypoint in traffic.target)
        {
            waypoint.gameObject.AddComponent<Collider>();
            // Only Waypoint1 stays active; Find, FindObjectsOfType and raycasts skip the others
            // until something activates them.
            waypoint.gameObject.SetActive(waypoint == traffic.target[0]);
        }

        ItweenPutonPath balloon = Thing("Balloon").AddComponent<ItweenPutonPath>();
        balloon.waypointArray = new[] { Thing("Path1", -100f, 20f).transform, Thing("Path2", 0f, 20f, 100f).transform, Thing("Path3", 100f, 20f).transform };
        return car;
    }

    static GameObject Thing(string name, float x = 0f, float y = 0f, float z = 0f)
    {
        // Constructing a GameObject already adds it to Engine.scene, so nothing more is needed for
        // it to be found.
        GameObject thing = new GameObject(name);
        thing.transform.position = new Vector3(x, y, z);
        return thing;
    }

    static Transform Wheel(string name, float x, float z)
    {
        GameObject wheel = Thing(name, x, 0f, z);
        wheel.AddComponent<WheelCollider>();
        return wheel.transform;
    }

    /// <summary>
    /// A finger on a pedal: down for one frame, then held for the rest.
    /// </summary>
    public static void Press(string pedal, int frames)
    {
        // The pedal's x and y become the screen position, matching the stub camera, where a pixel
        // is a world unit.
        Vector2 position = GameObject.Find(pedal).transform.position;
        Input.touches.Add(new Touch { position = position, phase = TouchPhase.Began });
        Engine.Play();
        Input.touches[0] = new Touch { position = position, phase = TouchPhase.Stationary };
        Engine.Play(frames - 1);
    }

    public static void Lift()
    {
        Input.touches.Clear();
        Engine.Play();
    }

    static string Distance(string from, string to)
    {
        return Vector3.Distance(GameObject.Find(from).transform.position, GameObject.Find(to).transform.position).ToString("F1");
    }

    static void Show(CarController car, string step)
    {
        WheelCollider[] wheels = car.wheels.Select(w => w.GetComponent<WheelCollider>()).ToArray();
        Console.WriteLine(step + ": motor torque " + string.Join(" ", wheels.Select(w => w.motorTorque)) + ", brake torque " + string.Join(" ", wheels.Select(w => w.brakeTorque)) + ", idle pitch " + car.carIdle_audio.pitch.ToString("F2"));
    }
}
