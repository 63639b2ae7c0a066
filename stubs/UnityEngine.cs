// Stand-in for the Unity engine (UnityEngine), which is not on these machines and is not rebuilt:
// only the members that the game's scripts call, over a plain scene of objects, a player loop and
// input that a host (example/, tests/) drives through Engine. Physics is not simulated: velocities
// and torques are only kept, and the host sends the trigger messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>
        /// Takes effect at once and leaves objects parented to it in place; Unity waits until the
        /// current Update loop is over and destroys the children too.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Engine.scene.Remove(gameObject);
                foreach (Component component in gameObject.components)
                {
                    component.destroyed = true;
                }
            }
            else
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Only a GameObject is accepted here, and a component throws on the cast; Unity also takes
        /// a component and keeps its whole object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T[] FindObjectsOfType<T>()
        {
            return Engine.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Matches the name only; Unity also takes a path with slashes and walks the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.scene.FirstOrDefault(g => g.activeSelf && g.name == name);
        }

        /// <summary>
        /// Awake is sent even to an inactive object and no OnEnable follows; Unity holds Awake back
        /// until the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            component.Send("Awake", null);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// A message no component takes is dropped silently; Unity's default requires a receiver
        /// and logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                component.Send(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(string type)
        {
            return gameObject.components.FirstOrDefault(c => c.GetType().Name == type);
        }

        // Messages reach public and private methods alike, as the engine's do.
        internal void Send(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Engine.clock + time));
        }
    }

    /// <summary>
    /// The host's side: the scene, the player loop and a reset between runs.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static float clock;
        // Work a plug-in finishes on the next frame, as an ad that loads over the network.
        internal static Action nextFrame;

        /// <summary>
        /// Plays frames of the given seconds: every behaviour of an active object gets Start once,
        /// then Update; then the Invoke calls that have come due run.
        /// </summary>
        public static void Play(int frames = 1, float seconds = 1f / 30f)
        {
            for (int frame = 0; frame < frames; frame++)
            {
                Action due = nextFrame;
                nextFrame = null;
                due?.Invoke();
                Time.deltaTime = seconds * Time.timeScale;
                Time.timeSinceLevelLoad += Time.deltaTime;
                clock += Time.deltaTime;
                MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
                foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && !b.destroyed))
                {
                    behaviour.started = true;
                    behaviour.Send("Start", null);
                }
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    if (!behaviour.destroyed && behaviour.gameObject.activeSelf)
                    {
                        behaviour.Send("Update", null);
                    }
                }
                foreach (var call in invokes.Where(c => c.due <= clock).ToArray())
                {
                    invokes.Remove(call);
                    if (!call.behaviour.destroyed)
                    {
                        call.behaviour.Send(call.method, null);
                    }
                }
                Input.mouseDown = Input.mouseUp = false;
            }
        }

        public static void Reset()
        {
            foreach (GameObject gameObject in scene.ToArray())
            {
                Object.Destroy(gameObject);
            }
            invokes.Clear();
            nextFrame = null;
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1f;
            Time.deltaTime = Time.timeSinceLevelLoad = 0f;
            Input.touches.Clear();
            Input.keys.Clear();
            Input.mouseHeld = Input.mouseDown = Input.mouseUp = false;
            Input.mousePosition = Input.acceleration = new Vector3();
            Application.loadedLevel = 0;
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Positions and rotations are world values that parent never moves; in Unity a child
        /// follows its parent and localRotation is relative to it.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Transform parent;
        public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 centerOfMass;
        public Vector3 velocity;
    }

    /// <summary>
    /// A unit box: its bounds are centred on the object with its scale as their size.
    /// </summary>
    public class Collider : Component
    {
        /// <summary>
        /// Rotation is ignored; Unity's bounds enclose the rotated collider.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
    }

    public class WheelCollider : Collider
    {
        public float steerAngle;
        public float motorTorque;
        public float brakeTorque;
        public float rpm;
    }

    public struct WheelHit { }

    /// <summary>
    /// One screen pixel is one world unit: a ray starts at the point in the camera's plane and
    /// points along +z.
    /// </summary>
    public class Camera : Component
    {
        public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }
        public static Camera main { get { return allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// A ray starting inside a box hits it at distance 0; Unity does not report colliders that
        /// contain the ray's origin.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                float distance;
                if (collider.bounds.IntersectRay(ray, out distance) && (hitInfo.collider == null || distance < hitInfo.distance))
                {
                    hitInfo.collider = collider;
                    hitInfo.distance = distance;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// Set by the host before a frame; pressed and released last one frame.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld, mouseDown, mouseUp;
        public static List<Touch> touches = new List<Touch>();
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 acceleration;
        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        /// <summary>
        /// The button number is ignored, so all buttons read one state, where Unity tells left,
        /// right and middle apart.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return mouseHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return mouseUp;
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
        public static float timeSinceLevelLoad;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    // The engine's own numbers, which the scripts compare as ints.
    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static int loadedLevel;

        /// <summary>
        /// Destroys every object that is not kept; the host then builds the level's objects.
        /// </summary>
        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Time.timeSinceLevelLoad = 0f;
            foreach (GameObject gameObject in Engine.scene.Where(g => !g.kept).ToArray())
            {
                Object.Destroy(gameObject);
            }
        }

        /// <summary>
        /// Only prints and the run goes on; Unity's Quit ends the player, and OpenURL here opens
        /// nothing.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Application.OpenURL " + url);
        }
    }

    public class WWW
    {
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Gizmos
    {
        public static Color color;
    }

    public class HideInInspector : Attribute { }

    public class AudioClip : Object { }

    public class Texture2D : Object { }

    public static class Resources
    {
        /// <summary>
        /// Loads from the Resources folder beside the assembly: an asset named after the file, or
        /// null when there is none.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length == 0)
            {
                return null;
            }
            Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = Path.GetFileName(path);
            return asset;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public float volume = 1f;
        public bool loop;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// The delay is ignored: isPlaying turns true at once if a clip is set, nothing is heard,
        /// and playOnAwake never starts anything here, unlike Unity.
        /// </summary>
        public void PlayDelayed(float delay)
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animation : Component
    {
        string playing;

        /// <summary>
        /// Any name plays and true is returned, where Unity returns false for a missing clip; the
        /// animation never ends, so IsPlaying stays true until another Play.
        /// </summary>
        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return playing == name;
        }
    }
}
