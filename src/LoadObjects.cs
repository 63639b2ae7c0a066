/*
 * Shows load-state markers as this object passes tagged triggers. Start hides "Loaded" and
 * "UnLoad". Entering a "Load" trigger sets GameManager.myState, shows Loaded and hides that
 * trigger. Entering "Unload" shows UnLoad and hides Loaded. Leaving a Load trigger shows UnLoad
 * after five seconds.
 */
using UnityEngine;

public class LoadObjects : MonoBehaviour {

	GameObject loadedObject;
	GameObject unLoadedObject;
	// Use this for initialization
	void Start () 
	{
		loadedObject = GameObject.Find ("Loaded");
		unLoadedObject = GameObject.Find ("UnLoad");
		
		loadedObject.SetActive (false);
		unLoadedObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Load") 
		{
			GameManager.Instance.myState = true;
			loadedObject.SetActive (true);
			other.gameObject.SetActive (false);
		}
		if (other.gameObject.tag == "Unload") 
		{
			unLoadedObject.SetActive (true);
			Debug.Log ("Unloaded");
			loadedObject.SetActive (false);
		}	
	}
	
	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag == "Load") 
		{
			Invoke ("ExitFun" , 5f);
		}	
		
	}
	
	void ExitFun ()
	{
		unLoadedObject.SetActive (true);	
	}
}
