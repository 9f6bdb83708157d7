/*
 * Popup telling the player they lack diamonds or cred. While enabled it plays a warning sound,
 * turns off 3D touch and logs the screen; on disable it restores touch and unloads the sound.
 * Callers set cType and eventOrigin, which decide the message, which store opens on buy and what
 * extra cleanup buying does. Both buttons play a closing animation and destroy the popup after
 * 0.25 seconds.
 */
using UnityEngine;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.manager;

public class InsufficientPopUp : MonoBehaviour {

    InsufficientPopUpZone _mZone;
    public InsufficientPopUpZone mZone {
        get {
            if (_mZone == null) {
                _mZone = GetComponent<InsufficientPopUpZone>();
            }
            return _mZone;
        }
    }
    /// <summary>
    /// HARD means diamonds; every other value is treated as cred in the message.
    /// </summary>
    public CurrencyType cType;

    public enum EventOrigin
    {
        none = 0,
        M2G,
        SHOPBALL,
        THREEPC
    }

    /// <summary>
    /// Chooses the extra cleanup done in buy; none and THREEPC do nothing extra.
    /// </summary>
    public EventOrigin eventOrigin;

    void Start () {
        M2GManager.Instance.moveTopBarToDown();
	}

    void OnEnable()
    {
        // Volume is all-or-nothing, following whether the game sound volume is zero.
        if (GameAudioManager.Instance.getSoundVolume() != 0)
        {
            mZone.Holder.GetComponent<AudioSource>().volume = 1;
        }
        else
        {
            mZone.Holder.GetComponent<AudioSource>().volume = 0;
        }
        mZone.Holder.GetComponent<AudioSource>().clip = Resources.Load(GameConstants.INSUFFICIENT_CURRENCY_SOUND) as AudioClip;
        mZone.Holder.GetComponent<AudioSource>().Play();
        // Paired with OnDisable, which turns 3D touch back on and clears the clip.
        Touch3DManager.Instance.check3DTouch = false;
        GoogleAnalyticsManager.Instance.LogScreen(PopupType.InsufficientCurrencyPopup.ToString());
    }

    /// <summary>
    /// The label is appended after the fixed message, and the title is set afterwards from the same
    /// call.
    /// </summary>
    public void setLabel(string label, string title = "") {
        
        if (cType == CurrencyType.HARD) {
            mZone.discription.text = "YOU DON\'T HAVE ENOUGH DIAMONDS " + label;
        } else {
            mZone.discription.text = "YOU DON\'T HAVE ENOUGH CRED " + label;
        }
        setTitle(title);
    }

    private void OnDisable()
    {
        Touch3DManager.Instance.check3DTouch = true;
        // The clip is handed to GameAudioManager for unloading before the reference is cleared.
        GameAudioManager.Instance.coroutineCalledToUnLoadMusic(mZone.Holder.GetComponent<AudioSource>(), mZone.Holder.GetComponent<AudioSource>().clip);
        mZone.Holder.GetComponent<AudioSource>().clip = null;
    }

    /// <summary>
    /// In March to Glory mode the slide-up animation also plays before the popup closes.
    /// </summary>
    public void onClickLater() {
        if (ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY)
        {
            M2GManager.Instance.playSlideUPAnimation();
        }
        mZone.Holder.transform.GetComponent<Animator>().SetTrigger("DisablePopupAnimation");
        // The 0.25 second delay gives the closing animation time to play before the object goes.
        Invoke("destroyObjAfterSomeTime", 0.25f);
    }

    /// <summary>
    /// Also hides the black background, which the close animation alone does not touch.
    /// </summary>
    void destroyObjAfterSomeTime()
    {
        mZone.blackBg.SetActive(false);
        Destroy(gameObject);
    }

    /// <summary>
    /// An empty or whitespace-only title, such as "  ", falls back to "OOPS..!!".
    /// </summary>
    void setTitle(string title) {
        if (title.Trim().Length == 0) {
            mZone.title.text = "OOPS..!!";
        } else {
            mZone.title.text = title;
        }
    }

    public void buy() {

        M2GManager.Instance.moveTopBarToDown();
        // Opens the diamond store for HARD or the cred store for SOFT; any other type opens
        // neither.
        if (cType == CurrencyType.HARD) {
            UIManager.Instance.gameUIManager.OnDiamondClick_TopPanel(true);
        }
        else if (cType == CurrencyType.SOFT)
        {
            UIManager.Instance.gameUIManager.OnCredClick_TopPanel(true);
        }
        // M2G also exits the M2G map and SHOPBALL destroys the ball shop popup; other origins skip
        // straight to closing.
        switch (eventOrigin) {

            case EventOrigin.M2G:
                HandleM2GTasks();
                break;
            case EventOrigin.SHOPBALL:
                HandleShopBallTasks();
                break;
            case EventOrigin.THREEPC:
                break;
        }
        mZone.Holder.transform.GetComponent<Animator>().SetTrigger("DisablePopupAnimation");
        Invoke("destroyObjAfterSomeTime", 0.25f);
    }

    void HandleM2GTasks()
    {
        M2GManager.Instance.m2gMapManager.onExitFromM2G();
    }

    void HandleShopBallTasks()
    {
        Destroy(UIManager.Instance.gameUIManager.shopManager.sZone.specialShopCardManager.mZone.ballShopPopupManager);
    }
}
