using UnityEngine;

/// <summary>
/// Plain singleton, so what the scenes keep here lives across scene loads.
/// </summary>
public class GameManager
{
    private static GameManager instance;
    public bool myState;
    public int selectedMode;
    public int currentLevel;
    private GameManager() { }

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Moves the main camera zoomInDistance toward the target, then zoomOutDistance back away from
    /// it once the zoom in is over.
    /// </summary>
    public void ZoomInOutModifier(GameObject target, float zoomInTime, float zoomInDistance, float zoomOutTime, float zoomOutDistance)
    {
        GameObject mainCamera = Camera.main.gameObject;
        Vector3 toTarget = (target.transform.position - mainCamera.transform.position).normalized;
        Vector3 zoomedIn = mainCamera.transform.position + toTarget * zoomInDistance;
        iTween.MoveTo(mainCamera, iTween.Hash("position", zoomedIn, "time", zoomInTime));
        iTween.MoveTo(mainCamera, iTween.Hash("position", zoomedIn - toTarget * zoomOutDistance, "time", zoomOutTime, "delay", zoomInTime));
    }
}
