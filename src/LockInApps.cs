/*
 * On the first run, detected by the "isFirstTime" flag not yet being true, writes default
 * preferences. Three flags are set false, rating_dialog is set to 0, and trackcounter is set to 1,
 * which SelectionScript reads as the highest unlocked track.
 */
using UnityEngine;
using Soomla.Store;

public class LockInApps : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
        if (PlayerPrefsX.GetBool("isFirstTime") == false)
        {
           PlayerPrefsX.SetBool("isFirstTime", true);
           PlayerPrefsX.SetBool("tr_marshcar", false);
           PlayerPrefsX.SetBool("tr_hummercar", false);
           PlayerPrefsX.SetBool("unlock_remove_ads", false);
           PlayerPrefs.SetInt("rating_dialog", 0);
           PlayerPrefs.SetInt("trackcounter", 1);
        }
	}
}
