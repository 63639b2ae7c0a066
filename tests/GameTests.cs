/*
 * Exercises the game's scripts end to end: each test builds a scene through Program, steps it with
 * Engine.Play, then checks the effect on objects, PlayerPrefs, wheel torques or console output.
 * Console output is how calls with no visible state in the scene (ads, quitting, opening links)
 * are checked, so Output redirects it for the duration of one action. Every test starts from the
 * state set in the constructor, and the tests run one at a time because that state is static and
 * shared.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit makes a fresh instance for each test, so this runs before every test and clears what
    /// the last test left behind: engine state, platform, myState, mode and level.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        // Android is the default platform; the tests that need the editor's mouse path or a
        // non-Android back key set WindowsEditor after this.
        Application.platform = RuntimePlatform.Android;
        GameManager.Instance.myState = false;
        GameManager.Instance.selectedMode = GameManager.Instance.currentLevel = 0;
    }

    /// <summary>
    /// Swaps Console.Out for a StringWriter while the action runs and returns all the text it
    /// wrote; the finally block restores the console even when the action throws, so later tests
    /// still print normally.
    /// </summary>
    static string Output(Action action)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// The order matters: the level is built and played once before isGameStarted(true), because
    /// input given before the start is ignored.
    /// </summary>
    static CarController StartedCar()
    {
        CarController car = Program.Level();
        Engine.Play();
        car.isGameStarted(true);
        return car;
    }

    /// <summary>
    /// Joins each wheel's motor torque in wheels order, rounded to whole numbers, e.g. "0 0 39 39"
    /// when only the last two wheels drive.
    /// </summary>
    static string MotorTorques(CarController car)
    {
        return string.Join(" ", car.wheels.Select(w => w.GetComponent<WheelCollider>().motorTorque.ToString("F0")));
    }

    static string BrakeTorques(CarController car)
    {
        return string.Join(" ", car.wheels.Select(w => w.GetComponent<WheelCollider>().brakeTorque.ToString("F0")));
    }

    [Fact]
    public void FirstRunWritesTheDefaultsOnce()
    {
        // The first menu run writes the defaults; the asserts read the bool keys with a default of
        // true, so a stored false is told apart from an absent key.
        Program.Menu();
        Engine.Play();
        Assert.Equal(1, PlayerPrefs.GetInt("trackcounter"));
        Assert.True(PlayerPrefsX.GetBool("isFirstTime"));
        Assert.False(PlayerPrefsX.GetBool("tr_marshcar", true));
        Assert.False(PlayerPrefsX.GetBool("tr_hummercar", true));
        Assert.False(PlayerPrefsX.GetBool("unlock_remove_ads", true));
        // The default of -1 shows that 0 was actually stored rather than absent.
        Assert.Equal(0, PlayerPrefs.GetInt("rating_dialog", -1));

        // Setting the counter to 4 and loading the menu again must keep 4, which shows the
        // defaults are written only on the first run.
        PlayerPrefs.SetInt("trackcounter", 4);
        Application.LoadLevel(0);
        Program.Menu();
        Engine.Play();
        Assert.Equal(4, PlayerPrefs.GetInt("trackcounter"));
    }

    [Fact]
    public void BoolSettingsReadOnlyOneAsTrueAndTheDefaultOnlyForAnAbsentKey()
    {
        PlayerPrefsX.SetBool("sound", true);
        Assert.True(PlayerPrefsX.GetBool("sound"));
        // A stored 2 reads as false even with a default of true; the default is used only when the
        // key is absent.
        PlayerPrefs.SetInt("sound", 2);
        Assert.False(PlayerPrefsX.GetBool("sound", true));
        Assert.True(PlayerPrefsX.GetBool("absent", true));
    }

    [Fact]
    public void MainMenuSlidesItsPanelsOpensPagesAndLoadsTheTrackSelection()
    {
        MainMenuScript menu = Program.Menu();
        // Both are set to the paused values before Play so the asserts show the menu resets them
        // to 1 and false on start.
        Time.timeScale = 0f;
        AudioListener.pause = true;
        Assert.Contains("banner shown", Output(() => Engine.Play()));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);

        menu.RaceBtnUp();
        menu.HelpBtnUp();
        // Playing 31 steps lets each slide finish: the asserts expect a shown panel at x 0 and a
        // hidden one back at -10.
        Engine.Play(31);
        Assert.Equal(0f, menu.ModeSelect.transform.position.x);
        Assert.Equal(0f, menu.helpScreen.transform.position.x);
        menu.HideHelpScreen();
        Engine.Play(31);
        Assert.Equal(-10f, menu.ModeSelect.transform.position.x);
        Assert.Equal(-10f, menu.helpScreen.transform.position.x);
        menu.RaceBtnUp();
        Engine.Play(31);
        menu.HideMode();
        Engine.Play(31);
        Assert.Equal(-10f, menu.ModeSelect.transform.position.x);

        // Escape is held for a single Play and then cleared, so it is seen only once.
        Input.keys.Add(KeyCode.Escape);
        Engine.Play();
        Input.keys.Clear();
        Engine.Play(31);
        Assert.Equal(0f, menu.ExitDialog.transform.position.x);
        menu.NoButtonUp();
        Engine.Play(31);
        Assert.Equal(-10f, menu.ExitDialog.transform.position.x);

        // One capture covers all four calls; the checks use Contains only, so the order of the
        // lines is not tested.
        string opened = Output(() => { menu.YesButtonUp(); menu.SendEmail(); menu.RateUsBtn(); menu.morefunBtn(); });
        Assert.Contains("Application.Quit", opened);
        Assert.Contains("Application.OpenURL mailto:support@studio.example?subject=Feeback&body=" + Environment.NewLine, opened);
        Assert.Contains("details?id=com.example.game", opened);
        Assert.Contains("developer?id=Example+Developer", opened);
        Assert.False(menu.RateUs.activeSelf);

        // Selecting a mode stores it on GameManager and loads scene 1.
        menu.SelectMode(2);
        Assert.Equal(2, GameManager.Instance.selectedMode);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void BackKeySlidesTheExitDialogInOnlyOnAndroid()
    {
        // On WindowsEditor the same Escape leaves the exit dialog hidden at -10.
        Application.platform = RuntimePlatform.WindowsEditor;
        MainMenuScript menu = Program.Menu();
        Input.keys.Add(KeyCode.Escape);
        Engine.Play(31);
        Assert.Equal(-10f, menu.ExitDialog.transform.position.x);
    }

    [Fact]
    public void TrackSelectionLocksTracksAboveTheCounterAndOpensTheOthers()
    {
        // With a counter of 2, tracks 3 to 6 get lock sprites with spriteId 1; selecting track 3
        // loads nothing, while track 2 shows the progress dialog, sets currentLevel to 2 and loads
        // scene 2.
        PlayerPrefs.SetInt("trackcounter", 2);
        SelectionScript selection = Program.Selection();
        GameObject progressDialog = GameObject.Find("ProgressDialog");
        Assert.Contains("interstitial shown", Output(() => Engine.Play(2)));
        Assert.False(progressDialog.activeSelf);
        tk2dSprite[] locks = Object.FindObjectsOfType<tk2dSprite>();
        Assert.Equal(new[] { "Track3", "Track4", "Track5", "Track6" }, locks.Select(l => l.transform.parent.name));
        Assert.All(locks, l => Assert.Equal(1, l.spriteId));

        selection.SelectTrack(3);
        Assert.False(progressDialog.activeSelf);
        Assert.Equal(0, Application.loadedLevel);
        selection.SelectTrack(2);
        Assert.True(progressDialog.activeSelf);
        Assert.Equal(2, GameManager.Instance.currentLevel);
        Assert.Equal(2, Application.loadedLevel);

        Assert.Contains("AppLovin interstitial shown", Output(selection.BackButton));
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void CarDrivesAndBrakesOnThePedalsAndHoldsWhenPaused()
    {
        CarController car = StartedCar();
        Program.Press("Gas", 10);
        // Without the fourwheeldrive setting, the first two wheels get no torque.
        Assert.Equal("0 0 39 39", MotorTorques(car));
        Assert.True(car.carIdle_audio.isPlaying && car.carIdle_audio.loop);
        Assert.Equal(1.1f, car.carIdle_audio.pitch, 3);
        Program.Lift();
        Program.Press("Break", 2);
        Assert.Equal("90 90 90 90", BrakeTorques(car));
        Assert.Equal("0 0 0 0", MotorTorques(car));
        // Pausing raises the brake torque on every wheel from 90 to 900.
        car.gameObject.SendMessage("Pause", true);
        Assert.Equal("900 900 900 900", BrakeTorques(car));

        car.gameObject.SendMessage("Pause", false);
        Program.Lift();
        car.stopAllSounds();
        Program.Press("Gas", 1);
        // Moving the touch far off the Gas button stops the drive, and the motor torque falls back
        // to zero.
        Input.touches[0] = new Touch { position = new Vector2(-1000f, -1000f), phase = TouchPhase.Moved };
        Engine.Play();
        Assert.Equal("0 0 0 0", MotorTorques(car));
    }

    [Fact]
    public void CarIgnoresInputBeforeTheStartWhilePausedAndAfterGameOver()
    {
        CarController car = Program.Level();
        Program.Press("Gas", 2);
        Assert.Equal("0 0 0 0", MotorTorques(car));
        car.isGameStarted(false);
        // Calling isGameStarted(false) leaves no object named Gas in the scene.
        Assert.Null(GameObject.Find("Gas"));

        car.isGameStarted(true);
        car.gameObject.SendMessage("Pause", true);
        Program.Lift();
        Program.Press("Gas", 2);
        Assert.Equal("0 0 0 0", MotorTorques(car));

        car.gameObject.SendMessage("Pause", false);
        // After a crash game over, a steer of 15 no longer reaches the wheel, so steerAngle stays
        // 0.
        car.gameObject.SendMessage("SetGameOverWithCrash", true);
        car.steer = 15f;
        Engine.Play();
        Assert.Equal(0f, car.wheels[0].GetComponent<WheelCollider>().steerAngle);
    }

    [Fact]
    public void CarTakesTheMouseInTheEditor()
    {
        Application.platform = RuntimePlatform.WindowsEditor;
        PlayerPrefs.SetInt("fourwheeldrive", 1);
        CarController car = StartedCar();
        // In the editor the mouse stands in for touch; the button is hit by putting the mouse at
        // its transform's position, with the held, down and up flags giving the phases.
        Input.mousePosition = GameObject.Find("Gas").transform.position;
        Input.mouseHeld = true;
        Engine.Play();
        Assert.Equal("39 39 39 39", MotorTorques(car));

        Input.mousePosition = GameObject.Find("Break").transform.position;
        Input.mouseDown = true;
        Engine.Play();
        Assert.Equal("90 90 90 90", BrakeTorques(car));
        Assert.Equal("0 0 0 0", MotorTorques(car));
        Input.mouseHeld = false;
        Input.mouseUp = true;
        Engine.Play();
        Assert.Equal("0 0 0 0", BrakeTorques(car));
    }

    [Fact]
    public void GearChangeReversesAndFourWheelDriveDrivesTheFrontWheels()
    {
        PlayerPrefs.SetInt("fourwheeldrive", 1);
        CarController car = StartedCar();
        // The gear press plays GearDownAnimation, and the torque on the next press of the gas is
        // negative.
        Program.Press("Gearlevel", 1);
        Assert.True(GameObject.Find("Gearlevel").GetComponent<Animation>().IsPlaying("GearDownAnimation"));
        Program.Lift();
        Program.Press("Gas", 2);
        Assert.Equal("-39 -39 -39 -39", MotorTorques(car));
        car.gameObject.SendMessage("Pause", true);
        Assert.Equal("0 0 0 0", MotorTorques(car));
    }

    [Fact]
    public void SteeringFollowsTheSteerFieldOrTheAccelerometer()
    {
        CarController car = StartedCar();
        WheelCollider frontLeft = car.wheels[0].GetComponent<WheelCollider>();
        car.steer = 15f;
        // With steering at 0 the wheel follows the steer field and ignores the tilt; with steering
        // at 1 an x tilt of 0.5 is expected to give 10.
        Input.acceleration = new Vector3(0.5f, 0f, 0f);
        Engine.Play();
        Assert.Equal(15f, frontLeft.steerAngle);
        PlayerPrefs.SetInt("steering", 1);
        Engine.Play();
        Assert.Equal(10f, frontLeft.steerAngle);
    }

    [Fact]
    public void TrafficDrivesToItsWaypointsAndWaitsForACar()
    {
        Program.Level();
        waypoints traffic = Object.FindObjectsOfType<waypoints>()[0];
        Rigidbody body = traffic.GetComponent<Rigidbody>();
        Engine.Play();
        Assert.Equal(2f, body.velocity.magnitude, 3);

        // Entering the current target's collider moves the waypoint index to 1, hides target 0 and
        // shows target 1.
        traffic.gameObject.SendMessage("OnTriggerEnter", traffic.target[0].GetComponent<Collider>());
        Assert.Equal(1, traffic.waypoint);
        Assert.False(traffic.target[0].gameObject.activeSelf);
        Assert.True(traffic.target[1].gameObject.activeSelf);
        Engine.Play(10);
        Assert.True(body.velocity.x > 0.5f);

        // Body is a separate collider from the car, so two bodies are inside at once; the car
        // leaving alone keeps the traffic stopped, and only when Body leaves too does the speed
        // return to 2.
        Collider car = GameObject.Find("Car").GetComponent<Collider>(), other = new GameObject("Body").AddComponent<Collider>();
        traffic.gameObject.SendMessage("OnTriggerEnter", car);
        traffic.gameObject.SendMessage("OnTriggerEnter", other);
        traffic.gameObject.SendMessage("OnTriggerExit", car);
        Engine.Play();
        Assert.Equal(0f, body.velocity.magnitude);
        traffic.gameObject.SendMessage("OnTriggerExit", other);
        Engine.Play();
        Assert.Equal(2f, body.velocity.magnitude, 3);
    }

    [Fact]
    public void TrafficWrapsToTheFirstWaypointAfterTheLast()
    {
        Program.Level();
        waypoints traffic = Object.FindObjectsOfType<waypoints>()[0];
        // Entering every target in turn wraps the index back to 0 and shows the first target
        // again.
        foreach (Transform waypoint in traffic.target)
        {
            Engine.Play();
            traffic.gameObject.SendMessage("OnTriggerEnter", waypoint.GetComponent<Collider>());
        }
        Assert.Equal(0, traffic.waypoint);
        Assert.True(traffic.target[0].gameObject.activeSelf);
    }

    [Fact]
    public void ObjectOnAPathFollowsItAndStartsOverAfterFiftySeconds()
    {
        Program.Level();
        Transform balloon = GameObject.Find("Balloon").transform;
        // After 25 the balloon sits on Path2 and faces the point 0.6 along the path; after 50.5 in
        // all it is back within 3 units of Path1.
        Engine.Play(1, 25f);
        Assert.Equal(0f, Vector3.Distance(balloon.position, GameObject.Find("Path2").transform.position), 3);
        Vector3 ahead = iTween.PointOnPath(balloon.GetComponent<ItweenPutonPath>().waypointArray, 0.6f) - balloon.position;
        Assert.Equal(0f, Vector3.Distance(balloon.rotation * Vector3.forward, ahead.normalized), 3);
        Engine.Play(1, 25f);
        Engine.Play(1, 0.5f);
        Assert.True(Vector3.Distance(balloon.position, GameObject.Find("Path1").transform.position) < 3f);
    }

    [Fact]
    public void CargoLoadsAndUnloads()
    {
        CarController car = Program.Level();
        GameObject loaded = GameObject.Find("Loaded"), unloaded = GameObject.Find("UnLoad");
        Collider loadPoint = GameObject.Find("LoadPoint").GetComponent<Collider>();
        Engine.Play();
        Assert.False(loaded.activeSelf || unloaded.activeSelf);

        car.gameObject.SendMessage("OnTriggerEnter", loadPoint);
        Assert.True(GameManager.Instance.myState && loaded.activeSelf);
        Assert.False(loadPoint.gameObject.activeSelf);
        car.gameObject.SendMessage("OnTriggerExit", loadPoint);
        // Unloading shows between 4.9 and 5.1 after leaving the load point.
        Engine.Play(1, 4.9f);
        Assert.False(unloaded.activeSelf);
        Engine.Play(1, 0.2f);
        Assert.True(unloaded.activeSelf);

        unloaded.SetActive(false);
        // UnLoad is hidden first so the assert shows that entering the unload point turns it back
        // on.
        car.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("UnloadPoint").GetComponent<Collider>());
        Assert.True(unloaded.activeSelf);
        Assert.False(loaded.activeSelf);
    }

    [Fact]
    public void ParkingIsWonOnlyWithBothLeftWheelsInTheZone()
    {
        Program.Level();
        Assert.DoesNotContain("You win !", Output(() => Engine.Play()));
        // WheelFL alone in the zone does not win; moving WheelRL in as well prints the win line.
        GameObject.Find("WheelFL").transform.position = new Vector3(-1f, 0f, 51.5f);
        Assert.DoesNotContain("You win !", Output(() => Engine.Play()));
        GameObject.Find("WheelRL").transform.position = new Vector3(-1f, 0f, 48.5f);
        Assert.Contains("You win !", Output(() => Engine.Play()));
    }

    /// <summary>
    /// Distance from the main camera to BankPin; it starts at 100, level 1 zooms to 60 and returns
    /// to 100, and level 2 keeps 100.
    /// </summary>
    static float CameraToBankPin()
    {
        return Vector3.Distance(Camera.main.transform.position, GameObject.Find("BankPin").transform.position);
    }

    [Fact]
    public void LevelOneZoomsOnTheBankPinOnce()
    {
        GameManager.Instance.currentLevel = 1;
        Program.Level();
        Engine.Play(16);
        Assert.Equal(60f, CameraToBankPin(), 3);
        Engine.Play(61);
        Assert.Equal(100f, CameraToBankPin(), 3);
    }

    [Fact]
    public void OtherLevelsKeepTheCameraStill()
    {
        GameManager.Instance.currentLevel = 2;
        Program.Level();
        Engine.Play(16);
        Assert.Equal(100f, CameraToBankPin());
    }

    [Fact]
    public void BackgroundMusicKeepsOneCopyAcrossSceneLoads()
    {
        Program.Menu();
        // The music object survives a load of scene 1; loading the menu again must leave exactly
        // one copy, the same instance as before.
        BgSoundController music = BgSoundController.Instance;
        Application.LoadLevel(1);
        Assert.True(music != null);
        Application.LoadLevel(0);
        Program.Menu();
        Assert.Single(Object.FindObjectsOfType<BgSoundController>());
        Assert.Same(music, BgSoundController.Instance);
    }

    [Fact]
    public void AdsAreRequestedShownAndHidden()
    {
        string shown = Output(() =>
        {
            // calladmobIn is called before and after a Play, then each ad call runs once; every
            // expected console line must appear somewhere in the capture.
            adcalling button = new GameObject("AdButton").AddComponent<adcalling>();
            button.calladmobIn();
            Engine.Play();
            button.calladmobIn();
            adsManager.Instance.visibleAdmob();
            adsManager.Instance.hideAdmob();
            adsManager.Instance.showRewardedVideoAd();
            adsManager.Instance.showAppLovin();
        });
        foreach (string line in new[] { "banner requested", "banner shown", "banner hidden", "interstitial requested", "interstitial shown: ", "banner destroyed", "rewarded video requested", "rewarded video shown", "AppLovin started", "AppLovin interstitial shown" })
        {
            Assert.Contains(line, shown);
        }
    }

    [Fact]
    public void LabelTakesTheGivenText()
    {
        GameObject label = new GameObject("Score");
        label.AddComponent<tk2dTextMesh>();
        // setStringTK2D puts the given string into the object's tk2dTextMesh text.
        Utility.Instance.setStringTK2D(label, "Level 3");
        Assert.Equal("Level 3", label.GetComponent<tk2dTextMesh>().text);
    }
}
