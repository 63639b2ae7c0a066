using UnityEngine;

public class adcalling : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Requests fresh ads and then shows the interstitial at once.
	/// </summary>
	public void calladmobIn()
	{
		adsManager.Instance.intializeAllAds ();
		adsManager.Instance.showAdmobIntertitial ();
	}

}
