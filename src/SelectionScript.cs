/*
 * Runs the track selection screen. Start overlays a lock sprite on each of Track1 to Track6 whose
 * number exceeds the saved trackcounter. SelectTrack stores an unlocked track as
 * GameManager.currentLevel and loads scene 2. Entering the screen requests new ads and shows an
 * interstitial.
 */
using UnityEngine;
using Soomla.Store;
using tk2dRuntime.TileMap;
public class SelectionScript : MonoBehaviour
{

    GameObject progressDialog;
    public int i;
    public tk2dSpriteCollectionData collection;
    GameObject loadObject;

    // Use this for initialization
    void Start()
    {
        progressDialog = GameObject.Find("ProgressDialog");
        loadObject = GameObject.Find("Load-1");
        // Hidden only after Find, since Find cannot locate an inactive object; SelectTrack shows
        // it again while the next scene loads.
        progressDialog.SetActive(false);

        i = 1;
        while (i <= 6)
        {
            // With trackcounter 3, tracks 4, 5 and 6 get lock sprites; a missing key reads 0 and
            // locks all six.
            if (i > PlayerPrefs.GetInt("trackcounter", 0)) 
            {
                    GameObject lock_level = new GameObject("lock_level");
                    tk2dSprite tk2dSprObjectProperties = lock_level.AddComponent<tk2dSprite>();
                    tk2dSprObjectProperties.Collection = collection;
                    tk2dSprObjectProperties.transform.parent = GameObject.Find("Track" + i).transform;
                    tk2dSprObjectProperties.SetSprite(tk2dSprObjectProperties.Collection.GetSpriteIdByName("lock_level"));
                    // A z scale of 0 and a z position of 0 keep the sprite flat on the track
                    // button's x and y; a sorting order of 10 draws it over lower-ordered sprites.
                    tk2dSprObjectProperties.transform.localScale = new Vector3(1, 1, 0);
                    tk2dSprObjectProperties.transform.position = new Vector3(GameObject.Find("Track" + i).transform.position.x, GameObject.Find("Track" + i).transform.position.y, 0);
                    tk2dSprObjectProperties.SortingOrder = 10;
                
            }
            i++;
        }
        AudioListener.pause = false;
        adsManager.Instance.intializeAllAds();
        adsManager.Instance.showAdmobIntertitial();
    }

    public void SelectTrack(int trackNum)
    {
        // Locked tracks are ignored here, matching the overlays drawn in Start.
        if (trackNum <= PlayerPrefs.GetInt("trackcounter", 0))
        {
            progressDialog.SetActive(true);
            GameManager.Instance.currentLevel = trackNum;
            Application.LoadLevel(2);
        }
    }
    public void BackButton()
    {
        Application.LoadLevel(0);
        adsManager.Instance.showAppLovin();
    }
}
