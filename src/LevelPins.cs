/*
 * Once GameManager reports level 1, runs a single zoom animation on the object named "BankPin"
 * through GameManager.ZoomInOutModifier. isFirstTime stops it from repeating on later frames; the
 * other three pins are found but not animated.
 */
using UnityEngine;

public class LevelPins : MonoBehaviour {

    GameObject bankPin;
    GameObject mallPin;
    GameObject parkPin;
    GameObject policeStationPin;
    bool isFirstTime;
	void Start () {
        bankPin = GameObject.Find("BankPin");
        mallPin = GameObject.Find("MallPin");
        parkPin = GameObject.Find("ParkPin");
        policeStationPin = GameObject.Find("PoliceStationPin");
        isFirstTime = true;
	}
	
	// Update is called once per frame
	void Update () {
        if (GameManager.Instance.currentLevel == 1 && isFirstTime == true)
        {
            GameManager.Instance.ZoomInOutModifier(bankPin, 0.5f, 40f, 1f, 40f);
            isFirstTime = false;
        }
    }
}
