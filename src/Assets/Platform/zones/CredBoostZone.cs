/*
 * Holds the references for a currency boost screen: timers, claim panels, video ad containers, a
 * no-ads popup, button sprites and effect prefabs. Several serializable structs group related
 * fields so the Inspector can fill them as nested sections. Its logic covers only toggling the
 * video ad timer, hiding buttons, and showing and closing the no-ads popup. Resetting the zone
 * does nothing.
 */
using UnityEngine;
using com.quavovel.util;
using UnityEngine.UI;
using UnityEngine.Events;
using com.quavovel.bball.manager;

public class CredBoostZone : BZone
{
    public GameObject CredTimerText;
    public GameObject credText;
    public Image credBoostNFImage;
    public GameObject credBoostVfxPrefab;
    public GameObject credBoostVfx;
    public GameObject diamondVfxPrefab;
    public GameObject credVfxPrefab;

    public ClaimPanel claimPanel;
    public ClaimAmountPanel claimAmountPanel;

    public Text showclaimValues;
    public AudioClip clip1;
    public GameObject credBoostGolden;
    public GameObject[] buttonType;
    public Sprite[] currencyImage;

    [System.Serializable]
    public struct ClaimPanel
    {
        public GameObject ClaimPanelObj;
        public Text Title;
        public Text Description;
        public Text Value;
        public Text Button_Text;
        public Image Button_BG;
        public Button claimOkbutton;
    }

    [System.Serializable]
    public struct ClaimAmountPanel
    {
        public GameObject myObj;
        public GameObject beforeCredCollect;
        public GameObject afterCredCollect;
        public GameObject credAdditionEffect;
        public Text watchVideoPrice;
        public GameObject container_FC1;
        public GameObject container_FC2;
        public GameObject container_V1;
        public GameObject container_V2;
        public GameObject ImageObjVideo;
        public GameObject ImageObjFC;
    }

    [System.Serializable]
    public struct ShowVideoSeries
    {
        public GameObject myObj;
        public Text freeCredText;
        public Image currencyImage;
        public Text description;
        public Button Ok;
        public Button cancel;
        public Image bottomIcon;
    }
    public ShowVideoSeries showVideoSeries;

    public Text TimerOnCredCollect;
    public Text TimerOnWatchVideo;
    public Text TimerOnWatchVideoBtn;
    public GameObject containerVideo;
    public GameObject containerCredBoost;
    public Image currencyImageONWatchVideo;
    public Text freeCredEarned;

    [System.Serializable]
    public struct ShowVideoDescFirstTime
    {
        public Text desc;
        public Image currencyImage;
    }
    public ShowVideoDescFirstTime showVideoDescFirstTime;

    [System.Serializable]
    public struct ShowNoAddPopUP
    {
        public GameObject mObj;
        public GameObject popUp;
        public Text desc1;
        public Text desc2;
        public Button okButton;
    }
    public ShowNoAddPopUP showNoAddPopUp;

    public GameObject watchVideoTimerContainer;
    public GameObject blackImg;
    public Sprite activeBtnSprite;
    public Sprite deActiveBtnSprite;
    public Image btnImg;
    public GameObject collectNowText;

    /// <summary>
    /// Shows or hides the timer container and picks the opposite-looking sprite. When the timer is
    /// active, the button gets deActiveBtnSprite, and when it is inactive it gets activeBtnSprite.
    /// </summary>
    public void activateTimerForVideoAd(bool isActive)
    {
        watchVideoTimerContainer.SetActive(isActive);
        btnImg.sprite = !isActive ? activeBtnSprite : deActiveBtnSprite;
    }



    /// <summary>
    /// Hides every object listed in buttonType and leaves none of them active.
    /// </summary>
    public void disableAllButtons()
    {
        for (int i = 0; i < buttonType.Length; i++)
        {
            buttonType[i].SetActive(false);
        }
    }

    /// <summary>
    /// Shows the popup root and popup, fills both texts, and attaches a click handler to the OK
    /// button that closes the popup.
    /// </summary>
    public void SetShowNoAddPopUpDesc()
    {

        showNoAddPopUp.mObj.SetActive(true);
        showNoAddPopUp.popUp.SetActive(true);
        showNoAddPopUp.desc1.text = "NO VIDEO ADS AVAILABLE.";
        showNoAddPopUp.desc2.text = "RETURN SOON!";
        showNoAddPopUp.okButton.onClick.AddListener(() =>
        {
            // Both lookups read the popUp object itself, so it needs both a
            // PopUpAnimationController and an Animator for the trigger to fire.
            showNoAddPopUp.popUp.GetComponent<PopUpAnimationController>().GetComponent<Animator>().SetTrigger("DisablePopupAnimation");
            // The 0.3 second delay gives the triggered animation time to run before the root is
            // hidden. The target is named by string, so renaming disbableNoaddMainObj would
            // silently stop this call.
            Invoke("disbableNoaddMainObj", 0.3f);
        });
    }

    void disbableNoaddMainObj()
    {
        showNoAddPopUp.mObj.SetActive(false);
    }

    public override void resetZoneState()
    {
    }
}
