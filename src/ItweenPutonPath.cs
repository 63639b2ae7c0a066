/*
 * Moves this object along the waypoint path with iTween, advancing 2% of the path per second, so a
 * lap takes 50 seconds. It faces a point 10% further along the path and wraps back to the start at
 * the end.
 */
using UnityEngine;

public class ItweenPutonPath : MonoBehaviour
{
    public Transform[] waypointArray;
    private float percentsPerSecond = 0.02f;
    private float currentPathPercent;
    public Quaternion rotation;
    private RaycastHit hit;


    void Update()
    {
        currentPathPercent += percentsPerSecond * Time.deltaTime;
        iTween.PutOnPath(gameObject, waypointArray, currentPathPercent);
        transform.LookAt(iTween.PointOnPath(waypointArray, currentPathPercent + .1f));
        if (currentPathPercent >= 1) currentPathPercent = 0;
    }
    void OnDrawGizmos()
    {

    }

}
