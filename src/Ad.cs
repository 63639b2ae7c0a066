using tk2dRuntime;
using UnityEngine;

/// <summary>
/// Empty component with no behaviour.
/// </summary>
public class Ad : MonoBehaviour {

        // Use this for initialization

        void Start()
        {
        }
        void OnGUI()
        {
        }
    // Update is called once per frame
    void Update () {
		
	}
}
