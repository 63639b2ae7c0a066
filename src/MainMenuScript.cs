/*
 * Drives the main menu. Panels slide in by tweening their x to 0 and slide out by tweening it to
 * -10. The chosen mode is stored on GameManager before scene 1 loads, and the Android back key
 * brings up the exit dialog.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour
{
    public GameObject helpScreen;
    public GameObject ExitDialog;
    public GameObject RateUs;
    public GameObject ModeSelect;
    // Use this for initialization
    void Start()
    {
        // Resets time scale and audio pause so the menu runs at normal speed with sound, then
        // requests fresh ads and shows the banner.
        Time.timeScale = 1f;
        AudioListener.pause = false;
        adsManager.Instance.intializeAllAds();
        adsManager.Instance.visibleAdmob();
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame the key is held, so the exit tween is restarted each of
        // those frames.
        if (Application.platform== RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            iTween.MoveTo(ExitDialog, iTween.Hash("x", 0));
        }
    }

    public void RaceBtnUp()
    {
        iTween.MoveTo(ModeSelect, iTween.Hash("x", 0));
    }

    public void SelectMode(int mode)
    {
        GameManager.Instance.selectedMode = mode;
        Application.LoadLevel(1);
    }
    public void HelpBtnUp()
    {
        iTween.MoveTo(helpScreen, iTween.Hash("x", 0));
    }
    public void HideHelpScreen()
    {
        // Hiding the help screen also slides the mode selection out.
        iTween.MoveTo(helpScreen, iTween.Hash("x", -10));
        iTween.MoveTo(ModeSelect, iTween.Hash("x", -10));
    }

    public void HideMode()
    {
        iTween.MoveTo(ModeSelect, iTween.Hash("x", -10));
    }

    public void YesButtonUp()
    {
        Application.Quit();
    }

    public void NoButtonUp()
    {
        iTween.MoveTo(ExitDialog, iTween.Hash("x", -10));
    }

    public void SendEmail()
    {
        RateUs.SetActive(false);
        string email = "support@studio.example";
        // MyEscapeURL is used so that spaces in the subject and body reach the mailto link as %20.
        string subject = MyEscapeURL("Feeback");
        string body = MyEscapeURL("");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    string MyEscapeURL(string url)
    {
        // EscapeURL writes spaces as '+', which this swaps for %20; for example "a b" becomes
        // "a+b" and then "a%20b".
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public void RateUsBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    }
    public void morefunBtn() 
    {
   		 Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
    }
}
