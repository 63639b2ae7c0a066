// Stand-in for the iTween plug-in: a small replacement with only the calls that the scripts make.
// A move is a straight line with no easing, played frame by frame as a component on the object it
// moves; a path runs straight between its points.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Hashtable args;
    float elapsed;
    bool running;
    Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hashTable = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hashTable[args[i]] = args[i + 1];
        }
        return hashTable;
    }

    /// <summary>
    /// Moves to "x", "y", "z" or "position" over "time" seconds (1 when absent), after "delay"
    /// seconds (0 when absent).
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        target.AddComponent<iTween>().args = args;
    }

    float Arg(string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float delay = Arg("delay", 0f);
        if (elapsed < delay)
        {
            return;
        }
        if (!running)
        {
            // A move that starts stops the others already moving the same object.
            foreach (iTween other in FindObjectsOfType<iTween>())
            {
                if (other.running && other.gameObject == gameObject)
                {
                    Destroy(other);
                }
            }
            running = true;
            from = transform.position;
            to = args.ContainsKey("position") ? (Vector3)args["position"] : new Vector3(Arg("x", from.x), Arg("y", from.y), Arg("z", from.z));
        }
        float done = (elapsed - delay) / Arg("time", 1f);
        transform.position = Vector3.Lerp(from, to, done);
        if (done >= 1f)
        {
            Destroy(this);
        }
    }

    /// <summary>
    /// The point that far along the path, percent held within 0 to 1.
    /// </summary>
    public static Vector3 PointOnPath(Transform[] path, float percent)
    {
        float along = Math.Clamp(percent, 0f, 1f) * (path.Length - 1);
        int index = Math.Min((int)along, path.Length - 2);
        return Vector3.Lerp(path[index].position, path[index + 1].position, along - index);
    }

    public static void PutOnPath(GameObject target, Transform[] path, float percent)
    {
        target.transform.position = PointOnPath(path, percent);
    }

    // Draws editor gizmos only; there is no renderer here.
    public static void DrawPath(Transform[] path)
    {
    }
}
