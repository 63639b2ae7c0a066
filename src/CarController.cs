/*
 * Drives a WheelCollider car from on-screen pedals and a gear lever, which are picked by raycasts
 * from the camera named "hcamera". Start finds those objects by name and starts a looping idle
 * sound. isGameStarted then shows them and lets Update run. Each Update turns mouse or touch hits
 * into the apply_gas and apply_brakes flags and converts them into power or brake. It writes
 * steer, brake and motor torque to the four colliders behind GetCollider and spins the visible
 * tyres from collider rpm. Pause and SetGameOverWithCrash stop that per-frame work.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{

    public Transform[] frontwheels;		//The Wheels which have to turn as per the set speed
    public Transform[] rearwheels;		//To rotate the rear wheels which have to move as per the speed
    /// <summary>
    /// Objects holding the four WheelColliders that GetCollider reads. Colliders 0 and 1 steer and
    /// are driven only in four-wheel drive; 2 and 3 always get motor torque, so this array needs at
    /// least four entries.
    /// </summary>
    public Transform[] wheels;
    /// <summary>
    /// Entries 0 and 1 are turned about Y each frame to the steer angles of colliders 0 and 1.
    /// </summary>
    public Transform[] frdisks;			//To rotate the rear wheels
    /// <summary>
    /// Four meshes, each spun from the rpm of the collider with the same index.
    /// </summary>
    public Transform[] tyre;
    public Transform[] handle;


    GameObject car;
    /// <summary>
    /// Applied in Start and again at the top of every active Update, which undoes any braking shift
    /// from the previous frame.
    /// </summary>
    public Vector3 Center_of_Mass;//Center of mass of whole car as the name suggests is center of whole car
    public Vector3 Center_of_Mass_Break;

    /// <summary>
    /// Zeroed each frame, set to 0.6 or -0.6 by gas and gear, then scaled by enginePower into motor
    /// torque.
    /// </summary>
    public float power;//Power to drive for the wheels

    /// <summary>
    /// Start overwrites this with 65, so full gas reaches the wheels as 0.6 times 65, or 39.
    /// </summary>
    public float enginePower = 30f;//Horse power for the car etc
    public float maxSteer = 30f; //max steer angle allowed to turn
    /// <summary>
    /// Zero unless braking, when it becomes 9% of the rigidbody mass; any positive value switches
    /// all four wheels from motor torque to brake torque.
    /// </summary>
    public float brake;//Break power on each wheel
    public float divider = 30.0f;
    /// <summary>
    /// Front steer angle in degrees, used when the saved "steering" preference is 0.
    /// </summary>
    public float steer;
    public bool isForwardGear;//For gear change
    int keypressed;//To maintain in single function which button pressed

    string gearstring = "Forward";
    public GameObject gas;
    public GameObject breakpad;
    public GameObject gear, gear_base;
    private Camera hcamera;
    private bool front = true;
    private bool back = true;
    private bool apply_gas = false;
    private bool apply_brakes = false;
    private bool isPaused = false;
    private bool animat;
    private CarController carscript;
    private Vector3 v3StartRot;
    private Vector2 v2Axis;
    private float fStartAngle;
    private bool flag = false;
    private Vector2 lastMousePosition = new Vector2();
    public float totalRotation;
    bool reachedMaxRotation = false;
    bool isMouseUp = false;

    RuntimePlatform platform;
    private RaycastHit hitt;
    public int i;
    public GameObject lights;
    public GameObject light1;
    public GameObject light2;
    private RaycastHit hit;
    private RaycastHit hit2;
    private Ray ray;
    bool isCollisionEnable = true;
    string previousCollider = string.Empty;
    bool isGameOver = false;
    private WheelHit whit;
	/// <summary>
	/// Set in Start from the "fourwheeldrive" preference; when true, colliders 0 and 1 get motor
	/// torque too.
	/// </summary>
	public bool isFourWheelDrive = false;
	bool isGameStart = false;

    /// <summary>
    /// Update and isGameStarted use the objects found here by name. "Gas", "Break", "Gearlevel" and
    /// "Gear_Base" must therefore exist and be active when Start runs, because GameObject.Find
    /// skips inactive objects.
    /// </summary>
    void Start()
    {
        timeToCollide = Time.timeSinceLevelLoad;
        isCollisionEnable = true;
        GetComponent<Rigidbody>().centerOfMass = Center_of_Mass;
        isForwardGear = true;
        apply_gas = false;
        apply_brakes = false;
        platform = Application.platform;
        carscript = (CarController)transform.GetComponent("CarController");
        flag = false;
		isGameStart = false;
        gas = GameObject.Find("Gas");
        breakpad = GameObject.Find("Break");
        gear = GameObject.Find("Gearlevel");
        gear_base = GameObject.Find("Gear_Base");
        breakpad.transform.localScale = new Vector3(7.5f, 7.5f, 7.0f);
        gas.transform.localScale = new Vector3(4f, 4f, 4f);

        for (var i = 0; i < Camera.allCameras.Length; i++)
        {
            if (Camera.allCameras[i].name == "hcamera")
                hcamera = Camera.allCameras[i];
        }
        divider = 18.0f;
        enginePower = 65.0f;
		// Only a stored 1 enables four-wheel drive; a missing key reads as 0.
		isFourWheelDrive = (PlayerPrefs.GetInt ("fourwheeldrive") == 1) ? true : false;
        sound_carIdle = Resources.Load("Sounds/Car Idle", typeof(AudioClip)) as AudioClip;
        handleTexture = Resources.Load("handle", typeof(Texture2D)) as Texture2D;
        // The idle loop's pitch doubles as the engine sound: the input code in Update raises it
        // while gas is held and lowers it afterwards. It starts two seconds after Start.
        carIdle_audio = transform.gameObject.AddComponent<AudioSource>();
        carIdle_audio.clip = sound_carIdle;
        carIdle_audio.playOnAwake = false;
        carIdle_audio.volume = 1f;
        carIdle_audio.loop = true;
        carIdle_audio.PlayDelayed(2f);
    }

    public AudioClip sound_carIdle;
    public AudioSource carIdle_audio;
    public AudioClip crashsound;

	/// <summary>
	/// Shows or hides the pedals and gear lever and gates all work in Update. It relies on Start
	/// having already found those objects.
	/// </summary>
	public void isGameStarted(bool started)
	{
		isGameStart = started;
        gas.SetActive(started);
        breakpad.SetActive(started);
        gear.SetActive(started);
        gear_base.SetActive(started);
	}

    // Update is called once per frame
    void Update()
    {
        // While the game is paused, over or not started, nothing below runs, so the colliders keep
        // whatever torques were last written.
        if (!isPaused && !isGameOver && isGameStart)
        {
            ray = hcamera.ScreenPointToRay(Input.mousePosition);
            if (Input.touchCount > 0)
            {
                ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
            }
            GetComponent<Rigidbody>().centerOfMass = Center_of_Mass;
            // Pedals return to their rest angle each frame; the gas or brake branch further down
            // tilts the active one to 65 degrees.
            gas.transform.localRotation = Quaternion.Euler(90f, 180f, 0f);
            breakpad.transform.localRotation = Quaternion.Euler(90f, 180f, 0f);
            // Power and brake are rebuilt from scratch every frame, while apply_gas and
            // apply_brakes persist between frames until some input clears them.
            power = 0f;
            brake = 0f;
			
			int i = 0;
			Touch touch;
			int z = Input.touchCount;
			
			//no touch
			if (z == 0)
			{
				// With no touches Android and iPhone drop both pedals.
				if(platform==RuntimePlatform.Android||platform==RuntimePlatform.IPhonePlayer){
					power = 0f;
					brake = 0f;
					apply_brakes = false;
					apply_gas=false;
				}
			}
			
			touchDown = false;
			// The editors use the mouse path; every other platform takes the multi touch loop below.
			if (platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor)
            {
                ray = hcamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    // Gas is taken on every frame the button is held over it, but brake and gear
                    // react only on the frame the button goes down.
                    if (Input.GetMouseButton(0) == true && hit.collider.gameObject.name == "Gas")
                    {
                        apply_gas = true;
                        apply_brakes = false;
                    }
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (hit.collider.gameObject.name == "Break")
                        {
                            apply_brakes = true;
                            apply_gas = false;
                        }

                        // The animation is chosen from the gear before the flip, so leaving
                        // forward gear plays GearDownAnimation.
                        if (hit.collider.gameObject.name == "Gearlevel")
                        {
                            if (isForwardGear)
                            {
                                hit.collider.gameObject.GetComponent<Animation>().Play("GearDownAnimation");
                            }
                            else
                            {
                                hit.collider.gameObject.GetComponent<Animation>().Play("GearUpAnimation");
                            }
                            isForwardGear = !isForwardGear;
                        }
                    }
                    // Release over a pedal zeroes power and brake; the flags are cleared wherever the
                    // button is released, below.
                    if (Input.GetMouseButtonUp(0))
                    {
                        if (Physics.Raycast(ray, out hit))
                        {
                            if (hit.collider.gameObject.name == "Gas")
                            {
                                power = 0f;
                                brake = 0f;
                                apply_brakes = false;
                                apply_gas = false;
                            }
                            else if (hit.collider.gameObject.name == "Break")
                            {
                                power = 0f;
                                brake = 0f;
                                apply_brakes = false;
                                apply_gas = false;
                            }
                        }
                    }
                }
                // Releasing the button anywhere, even off the pedals, clears both flags.
                if (Input.GetMouseButtonUp(0))
                {
                    apply_brakes = false;
                    apply_gas = false;
                }
                if (touchDown)
                {
                    // Pitch climbs 0.01 per frame while at or below 1.4, so starting from 1.0 it
                    // stops near 1.41 after about 41 frames.
                    if (carIdle_audio.pitch <= 1.4f)
                    {
                        carIdle_audio.pitch += 0.01f;
                    }
                }
                else if (!touchDown)
                {
                    if (carIdle_audio.pitch > 1.0f)
                    {
                        carIdle_audio.pitch -= 0.02f;
                    }
                    else if (carIdle_audio.pitch < 0f)
                        carIdle_audio.pitch = 0f;
                }
            }
			else
			{
			//For touch screen
			for (; i < z && !isGameOver; i++)
			{
				
				// Each touch is ray-tested on its own, so one finger can hold a pedal while
				// another taps the gear lever. Only the Began and Ended phases change the flags in
				// this pass.
				touch = Input.GetTouch(i);
				
				ray = hcamera.ScreenPointToRay(touch.position);
				
				if (Physics.Raycast(ray, out hit))
				{
					if (touch.phase == TouchPhase.Began)
					{
						//Acceleration
						if (hit.collider.gameObject.name == "Gas")
						{
							apply_gas = true;
							apply_brakes = false;
						}
						//Break
						if (hit.collider.gameObject.name == "Break")
						{
							apply_brakes = true;
							apply_gas = false;
							
							// Brake lights come on only when a touch begins on the brake, and go
							// off when a touch ends over either pedal.
							lights.SetActive(true);
						}
						
						
						//Gear change
						if (hit.collider.gameObject.name == "Gearlevel")
						{
							if (isForwardGear)
							{
								hit.collider.gameObject.GetComponent<Animation>().Play("GearDownAnimation");
							}
							else
							{
								hit.collider.gameObject.GetComponent<Animation>().Play("GearUpAnimation");
							}
							isForwardGear = !isForwardGear;
						}

					}
					if (touch.phase == TouchPhase.Ended)
					{
						if (hit.collider.gameObject.name == "Gas")
                        {
							lights.SetActive(false);
							power = 0;
							brake = 0;
							apply_brakes = false;
							apply_gas = false;
						}
						else if (hit.collider.gameObject.name == "Break")
						{
							lights.SetActive(false);
							power = 0;
							brake = 0;
							apply_brakes = false;
							apply_gas = false;
						}
					}
				}
			}
			
			touchDown = false;
			// Second pass: touchDown becomes true if any current touch, in any phase, lies over
			// the gas pedal. The search stops at the first such touch.
			for (i = 0; (i < z && !isGameOver); i++)
			{
				touch = Input.GetTouch(i);
				
				ray = hcamera.ScreenPointToRay(touch.position);
				
				if (Physics.Raycast(ray, out hit))
				{
					if (hit.collider.gameObject.name == "Gas")
					{
						
						touchDown = true;
						break;
					}
				}
			}
			// apply_gas is reasserted only while the pitch is still rising; above 1.4 it keeps its
			// value from earlier frames. If the idle loop is not yet playing, a touch on gas takes
			// neither branch, and the first pass's flags stand.
			if ((carIdle_audio.isPlaying == true) && touchDown == true)
			{
			
				if (carIdle_audio.pitch <= 1.4f)
				{
				carIdle_audio.pitch += 0.01f;
					apply_gas = true;
					apply_brakes = false;
				}
			}
			else if (touchDown != true)
			{
				// Releasing gas always clears it; pitch only falls while the idle loop plays and
				// pitch is at least 1.0.
				if ((carIdle_audio.isPlaying == true) && carIdle_audio.pitch >= 1.0f)
				{
					carIdle_audio.pitch -= 0.02f;
				}
				power = 0;
				brake = 0;
				apply_gas = false;
			}
			}

            // Gas wins when both flags are set. Forward gives power 0.6 and reverse gives -0.6,
            // which enginePower 65 turns into a motor torque of 39 or -39.
            if (apply_gas)
            {
                gas.transform.localRotation = Quaternion.Euler(65f, 180f, 0f);
                if (isForwardGear)
                {
                    power = 0.6f;
                }
                else
                {
                    power = -0.6f;
                }
            }
            else if (apply_brakes)
            {
                breakpad.transform.localRotation = Quaternion.Euler(65f, 180f, 0f);
                GetComponent<Rigidbody>().centerOfMass = Center_of_Mass_Break;
                // For example, a mass of 1500 gives a brake torque of 135 on each wheel.
                brake = GetComponent<Rigidbody>().mass * 0.09f;
            }
            power = power * enginePower;
            // Preference 0 steers from the steer field. Any other value steers by tilt at 20
            // degrees per unit of acceleration.x, so a reading of 0.5 gives 10 degrees.
            if (PlayerPrefs.GetInt("steering") == 0)
            {

                GetCollider(0).steerAngle = steer;
                GetCollider(1).steerAngle = steer;
            }
            else
            {
                GetCollider(0).steerAngle = Input.acceleration.x * 20f;
                GetCollider(1).steerAngle = Input.acceleration.x * 20f;
            }
            // Braking cuts the motor torque on all four wheels.
            if (brake > 0)
            {
                GetCollider(0).brakeTorque = brake;
                GetCollider(1).brakeTorque = brake;
                GetCollider(2).brakeTorque = brake;
                GetCollider(3).brakeTorque = brake;
                GetCollider(0).motorTorque = 0;
                GetCollider(1).motorTorque = 0;
                GetCollider(2).motorTorque = 0;
                GetCollider(3).motorTorque = 0;
            }
            else
            {
                GetCollider(0).brakeTorque = 0f;
                GetCollider(1).brakeTorque = 0f;
                GetCollider(2).brakeTorque = 0f;
                GetCollider(3).brakeTorque = 0f;
                // The rear colliders always get the torque. The front ones get it only in
                // four-wheel drive; otherwise their motor torque stays as last set.
                GetCollider(2).motorTorque = power;
                GetCollider(3).motorTorque = power;
				if (isFourWheelDrive)
				{
					GetCollider(0).motorTorque = power;
					GetCollider(1).motorTorque = power;
				}
            }
            //Rotating Visible wheels
            frdisks[0].localRotation = Quaternion.Euler(0f, GetCollider(0).steerAngle, 0f);
            frdisks[1].localRotation = Quaternion.Euler(0f, GetCollider(1).steerAngle, 0f);
            // rpm times 6 is degrees per second (rpm times 360, over 60). At 100 rpm a tyre turns
            // 600 degrees per second, scaled here by the frame time.
            tyre[0].Rotate((GetCollider(0).rpm * 6f) * Time.deltaTime, 0f, 0f);
            tyre[1].Rotate((GetCollider(1).rpm * 6f) * Time.deltaTime, 0f, 0f);
            tyre[2].Rotate((GetCollider(2).rpm * 6f) * Time.deltaTime, 0f, 0f);
            tyre[3].Rotate((GetCollider(3).rpm * 6f) * Time.deltaTime, 0f, 0f);
            // Re-enables isCollisionEnable once more than half a second has passed since
            // timeToCollide.
            if ((Time.timeSinceLevelLoad - timeToCollide) > 0.5f && isCollisionEnable == false)
            {
                isCollisionEnable = true;
            }
        }

    }


    public void stopAllSounds()
    {
        carIdle_audio.Stop();
    }
    /// <summary>
    /// Looks the WheelCollider up on every call; n must be 0 to 3, and each wheels entry must carry
    /// a WheelCollider.
    /// </summary>
    private WheelCollider GetCollider(int n)
    {
        return wheels[n].gameObject.GetComponent<WheelCollider>();
    }
    /// <summary>
    /// Clears the inputs and clamps every wheel with a brake torque of mass times 0.9, ten times
    /// the pedal ratio, e.g. 900 for a mass of 1000. Update is skipped while paused, so these
    /// torques hold until it runs again.
    /// </summary>
    void Pause(bool val)
    {
        isPaused = val;
        power = 0;
        brake = 0;
        apply_brakes = false;
        apply_gas = false;
        GetCollider(0).brakeTorque = GetComponent<Rigidbody>().mass * 0.9f;
        GetCollider(1).brakeTorque = GetComponent<Rigidbody>().mass * 0.9f;
        GetCollider(2).brakeTorque = GetComponent<Rigidbody>().mass * 0.9f;
        GetCollider(3).brakeTorque = GetComponent<Rigidbody>().mass * 0.9f;
        GetCollider(0).motorTorque = 0;
        GetCollider(1).motorTorque = 0;
        GetCollider(2).motorTorque = 0;
        GetCollider(3).motorTorque = 0;


    }

    /// <summary>
    /// Setting this true stops Update's input and torque work and also ends its touch loops early.
    /// </summary>
    void SetGameOverWithCrash(bool val)
    {

        isGameOver = val;

    }

    /// <summary>
    /// Looks only at the first touch, returning true on the frame it begins; the next two methods
    /// do the same for the Moved and Ended phases.
    /// </summary>
    bool isTouchDown()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
                return true;
        }
        return false;
    }

    bool isTouchMoved()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
                return true;
        }
        return false;
    }
    bool isTouchEnded()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
                return true;
        }
        return false;
    }

    private float timeToCollide;
    private Texture2D handleTexture;
    public GameObject tank;
    /// <summary>
    /// True for the current frame when some touch is over the gas pedal; set by the second touch
    /// pass in Update.
    /// </summary>
    bool touchDown = false;
}
