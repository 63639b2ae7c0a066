/*
 * Logs a win on each frame in which both left wheels, found as "WheelFL" and "WheelRL", lie inside
 * this object's collider bounds. All four wheels are looked up in Start, but only those two are
 * tested.
 */
using UnityEngine;

public class Testing : MonoBehaviour
{

    GameObject Car;
    Collider carCollider;

    GameObject FLTyre;
    GameObject FRTyre;
    GameObject RLTyre;
    GameObject RRTyre;

    // Use this for initialization
    void Start()
    {
        FLTyre = GameObject.Find("WheelFL");
        FRTyre = GameObject.Find("WheelFR");
        RLTyre = GameObject.Find("WheelRL");
        RRTyre = GameObject.Find("WheelRR");
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPointlieInRect(FLTyre.transform.position))
        {
            if (isPointlieInRect(RLTyre.transform.position))
            {
                Debug.Log("You win !");
            }
        }
    }


    /// <summary>
    /// Tests against the collider's world-space axis-aligned bounds, so for a rotated collider the
    /// box tested is larger than the shape itself.
    /// </summary>
    bool isPointlieInRect(Vector3 points)
    {
        if (gameObject.GetComponent<Collider>().bounds.Contains(points))
        {
            return true;
        }
        return false;
    }
}
