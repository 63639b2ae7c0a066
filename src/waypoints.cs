/*
 * Drives a rigidbody car through the target transforms in order. Update turns it toward the
 * current waypoint and sets a fixed forward velocity. Reaching that waypoint's trigger hides it
 * and activates the next one, wrapping after the last. Colliders whose names contain "Car" or
 * "Body" stop the car while inside its trigger, counted by carsInside.
 */
using UnityEngine;

public class waypoints : MonoBehaviour
{
    [HideInInspector]
    public int waypoint = 0;
    public Transform[] target;
    public Transform[] Wheelmesh;
    public float speed = 2.0f;
    public float brake = 0.0f;
    public Quaternion rotation;
    public Transform temp;
    private RaycastHit hit;
    bool stop = true;
    public Vector3 fwd;
    public Transform[] wheelCollders;
    bool isMov = false;
    int carsInside = 0;

    void Start()
    {
        isMov = true;
    }

    void OnDrawGizmos()
    {
        iTween.DrawPath(target);
    }
    void Update()
    {
        // temp caches the current waypoint for move and for hiding it when it is reached.
        temp = target[waypoint];
        if (isMov)
        {
            move(true);
        }
        else
        {
            move(false);
        }

    }

    void OnTriggerEnter(Collider c)
    {
        //If the collider hitting is waypoint then proceed with next waypoint

        if ((c.GetComponent<Collider>().gameObject == target[waypoint].gameObject))
        {
            temp.gameObject.SetActive(false);
            waypoint++;

            // With four targets, reaching index 3 makes waypoint 4, which wraps to 0.
            if (waypoint == target.Length)
            {
                waypoint = 0;
            }
            target[waypoint].gameObject.SetActive(true);
        }
        else if ((c.GetComponent<Collider>().gameObject.name.Contains("Car")) || (c.GetComponent<Collider>().gameObject.name.Contains("Body")))
        {
            Debug.Log("Car_2 collides");
            carsInside++;
            isMov = false;
        }
    }

    void OnTriggerExit(Collider c)
    {
        if ((c.GetComponent<Collider>().gameObject.name.Contains("Car")) || (c.GetComponent<Collider>().gameObject.name.Contains("Body")))
        {
            carsInside--;
            // Two cars entering make the count 2; the first leaving leaves 1 and the car stays
            // stopped, and only when the count reaches 0 does it move again.
            isMov = carsInside == 0;
        }
    }

    void move(bool move)
    {
        if (move)
        {
            rotation = Quaternion.LookRotation(temp.position - transform.position);
            // Blending with factor deltaTime times 2, about 1/30 at 60 fps, turns the car
            // gradually rather than snapping it to the target.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2.0f);
            // Velocity is overwritten every frame along the current facing, speed units per
            // second, so forces cannot build up speed.
            transform.GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.forward * speed);
            for (int i = 0; i < Wheelmesh.Length; i++)
            {
                wheelRotate(Wheelmesh[i]);
            }

        }
        else
        {

            Debug.Log("Traffic detected..!");
            transform.GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.forward * 0.0f);
        }
    }

    public void wheelRotate(Transform wheel)
    {
        // Spins a wheel mesh by a fixed -10 degrees about Y on each frame, whatever the speed.
        wheel.transform.Rotate(0, -10, 0);
    }
}
