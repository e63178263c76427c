/*
 * Shows and hides an ad dialog while blocking taps on the listed buttons. Showing disables each
 * button's collider and click detector, waits one second, activates the dialog and hides the
 * banner in use. Hiding re-enables the buttons, shrinks the dialog's first child over half a
 * second, deactivates the dialog and brings a banner back. The Helper methods start the
 * coroutines, so a plain method call such as SendMessage can trigger them. The PlayerPrefs value
 * "CanShowPromotionBanner" chooses between the scene's own promotion banner and the AdMob banner.
 */
using UnityEngine;
using System.Collections;

public class AdDialogHandler : MonoBehaviour {
    public GameObject[] Buttons;

    public GameObject mainBanner;

    public GameObject adDialog;

    public void DisableAllButtons() {
        Debug.LogError("make Sound And play button disbale");
        for (int i = 0; i < Buttons.Length; i++)
        {
            // Each component is checked separately, since a button may have a collider, a
            // ClickedDetactorAds, both or neither; a disabled ClickedDetactorAds gets no Update
            // calls, so it stops sending its message.
            if (Buttons[i].GetComponent<BoxCollider2D>())
            {
                Buttons[i].GetComponent<BoxCollider2D>().enabled = false;
            }
            if (Buttons[i].GetComponent<ClickedDetactorAds>())
            {
                Buttons[i].GetComponent<ClickedDetactorAds>().enabled = false;
            }
        }
    }

    public void EnableAllButons() {
        Debug.LogError("make Sound And play button enable");

        for (int i = 0; i < Buttons.Length; i++)
        {
            if (Buttons[i].GetComponent<BoxCollider2D>())
            {
                Buttons[i].GetComponent<BoxCollider2D>().enabled = true;
            }
            if (Buttons[i].GetComponent<ClickedDetactorAds>())
            {
                Buttons[i].GetComponent<ClickedDetactorAds>().enabled = true;
            }
        }
    }

    private void DestroyBanner() {
        // Only the exact text "YES" selects the promotion banner; any other stored value, or none,
        // falls to hiding the AdMob banner.
        if(PlayerPrefs.GetString("CanShowPromotionBanner")=="YES") {
            Debug.Log("cross");
            mainBanner.SetActive(false);
        } else {
            AdMob.HideBanner();
        }
    }

    private void ShowBanner() {

		// A stored RemoveAds of 1 skips bringing back either banner.
		if(PlayerPrefs.GetInt("RemoveAds")!=1)
		{

	        if(PlayerPrefs.GetString("CanShowPromotionBanner")=="YES") {
	            mainBanner.SetActive(true);
	        } else {
	            AdMob.RequestBanner();
	        }
 
		}    
    }

    public IEnumerator ShowAdDialog() {

        DisableAllButtons();
        // Buttons are already disabled during this one-second wait, so taps are blocked before the
        // dialog appears.
        yield return new WaitForSeconds(1.0f);
        adDialog.SetActive(true);
        DestroyBanner();
    }
    public void ShowAdDialogHelper()
    {
        StartCoroutine(ShowAdDialog());
    }

    public IEnumerator HideAdDialog()
    {
        EnableAllButons();

        // The dialog's first child shrinks in x and y while z stays 1. The 0.5 second wait below
        // matches the tween time, so the dialog is deactivated only after the shrink ends.
        iTween.ScaleTo(adDialog.transform.GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "z", 1, "time", 0.5, "easetype", iTween.EaseType.linear, "delay", 0, "looptype", iTween.LoopType.none));

        yield return new WaitForSeconds(0.5f);

        adDialog.SetActive(false);
        ShowBanner();
    }
    public void HideAdDialogHelper()
    {
        StartCoroutine(HideAdDialog());
    }
}
