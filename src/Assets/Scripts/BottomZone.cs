/*
 * Drives the bottom navigation bar with its Home, Stash and Shop toggles. It sets their sprites
 * and interactability, animates the selected label, shows the bag and stash badges, removes the
 * shop particle, and shows or hides that particle when the canvas mode changes.
 * animatingBottomBarText stores the selection flags that animateButton reads later, either at once
 * or half a second later through Invoke. It also moves the shine to the selected button.
 * setStashCount reads the profile's stash lists and fills both this bar's stash badge and the
 * StashZone ball and gear counters.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.util;
using com.quavovel.bball.zone;
using com.quavovel.bball.manager;
using com.quavovel.bball.api;
using com.quavovel.api;
using System.Collections.Generic;

public class BottomZone : BZone ,UICanvasModeChangeListener
{
	public Toggle home;
	public Toggle shop;
    public Toggle stash; 
	public Text bagCount;
    public Text stashCount;
	// Adding for FTUE
	public GameObject ftueBlackBg;
	/// <summary>
	/// startPosition and endPosition are used as label scales: endPosition for the selected label
	/// and startPosition for the others.
	/// </summary>
	public Vector3 startPosition;
	public Sprite buttonPressed;
	public Sprite buttonNormal;
	public Vector3 endPosition;
	public Animator shopAnimator; // Animator attached With prefab ShopButtonParticle ;  
	public GameObject shopButtonParticle_Prefab; // Prefab for Shop Button Particle

	public BText homeText;
	public BText stashText;
	public BText shopText;

    /// <summary>
    /// oldPos is the shine's anchored position, captured on each enable; newPos is the position of
    /// the last selected button.
    /// </summary>
    Vector3 oldPos;
    Vector3 newPos;

    public GameObject particleObj;
    public GameObject shine;
    public GameObject shadowCommon;

    public Image BG;
    public Sprite bgBlue;
    public Sprite bgGray;

    /// <summary>
    /// Saved by animatingBottomBarText so that animateButton can apply them even when it runs later
    /// through Invoke.
    /// </summary>
    bool homeBtnStatus;
    bool stashBtnStatus;
    bool shopBtnStatus;

    public Text[] textShadow;

    /// <summary>
    /// The first size is for the selected label and the second for the unselected ones.
    /// </summary>
    Vector2 bottomTextSize1 = new Vector2(500, 265);
    Vector2 bottomTextSize2 = new Vector2(500, 500);

    /// <summary>
    /// Shine target positions for each button.
    /// </summary>
    Vector3 posHome = new Vector3(0, 0, 0);
    Vector3 posStash = new Vector3(-436, 0, 0);
    Vector3 posShop = new Vector3(411, 0, 0);

    public override void resetZoneState ()
	{

	}

    void OnEnable()
    {
        oldPos = shine.GetComponent<RectTransform>().anchoredPosition;
    }

    void Awake()
    {
       
		// Registering in Awake lets the canvas-mode callbacks below reach this bar.
		AllListeners.Instance.uiCanvasModeChangeListener.Add (this);
    }

	/// <summary>
	/// In overlay mode the particle's first child is always shown.
	/// </summary>
	public void Canvas_OverlaySpace() 
	{
		if(particleObj)
		{
			particleObj.transform.GetChild(0).SetActive(true);
		}
	}

	public void Canvas_CameraSpace(float camDepth) 
	{
		// In camera mode the first child shows only when the camera depth is above 2.
		if(camDepth > 2)
		{
			if(particleObj)
			{
				particleObj.transform.GetChild(0).SetActive(true);
			}
		}
		else
		{
			if(particleObj)
			{
				particleObj.transform.GetChild(0).SetActive(false);
			}
		}
	}
	/// <summary>
	/// The matching button gets the pressed sprite and the others the normal one; any other value,
	/// such as a combination of flags, sets all three to normal.
	/// </summary>
	public void setBottomColor(ToggleBottom b)
	{
		if(b==ToggleBottom.Home)
		{
			home.GetComponent<BImage>().sprite = buttonPressed;
			stash.GetComponent<BImage>().sprite = buttonNormal;
			shop.GetComponent<BImage>().sprite = buttonNormal;
		}
		else if (b == ToggleBottom.Stash)
		{
			stash.GetComponent<BImage>().sprite = buttonPressed;
			home.GetComponent<BImage>().sprite = buttonNormal;
			shop.GetComponent<BImage>().sprite = buttonNormal;
			
		}
		else if (b == ToggleBottom.Shop)
		{
			shop.GetComponent<BImage>().sprite = buttonPressed;
			home.GetComponent<BImage>().sprite = buttonNormal;
            stash.GetComponent<BImage>().sprite = buttonNormal;
			
		}
		else
		{
			

			
			shop.GetComponent<BImage>().sprite = buttonNormal;
			home.GetComponent<BImage>().sprite = buttonNormal;
			stash.GetComponent<BImage>().sprite = buttonNormal;
		}
		
	}

	public void reset()
	{
        stash.interactable = shop.interactable = home.interactable = true;
        stash.isOn = shop.isOn =home.isOn = false;
    }


	/// <summary>
	/// A button becomes non-interactable when its flag is set in b; Home | Shop leaves only stash
	/// usable.
	/// </summary>
	public void setBottom(com.quavovel.bball.util.ToggleBottom b)
	{
			stash.interactable = (b & com.quavovel.bball.util.ToggleBottom.Stash) != com.quavovel.bball.util.ToggleBottom.Stash;
			home.interactable = (b & com.quavovel.bball.util.ToggleBottom.Home) != com.quavovel.bball.util.ToggleBottom.Home;
			shop.interactable = (b & com.quavovel.bball.util.ToggleBottom.Shop) != com.quavovel.bball.util.ToggleBottom.Shop;
	}

	public void setBagCount(int count)
	{
		// A zero count hides the badge and destroys the shop particle.
		if(count == 0)
        {
			bagCount.transform.parent.SetActive(false);
			ShopButtonAnimatorController (false);
		}
        else
        {
			bagCount.transform.parent.SetActive(true);
			if(!shop.isOn)
			{
				// Condition added to stop shopbutton particle happening in shop screen
				ShopButtonAnimatorController (true);
			}
		}
		// getBagCount parses this text back, so the badge text is where the count is stored.
		bagCount.text = "" + count;
	}

    public void setStashCount()
    {
        int gear;
        int ball;
        StashZone st = UIManager.Instance.stashManager.sZone;

        // For Only Stash Notification
        #region only stash notifications
        ProfileData.myStash stashData = DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash;
        // Gear counts new jerseys, shoes and shorts. The ball counter shows new balls if there are
        // any, otherwise upgradable balls with the upgrade sprite.
        gear = stashData.NewlyAddedJersies.Count + stashData.NewlyAddedShoes.Count + stashData.NewlyAddedShorts.Count;
        if (stashData.NewlyAddedBalls.Count != 0)
        {
            ball = stashData.NewlyAddedBalls.Count;
            st.ballCountParent.GetComponent<BImage>().sprite = st.newBall;
        }
        else
        {
            ball = stashData.UpgradableBalls.Count;
            st.ballCountParent.GetComponent<BImage>().sprite = st.upgrade;
        }
        #endregion

        #region Main Stash Notification
        // Precedence for the main badge: the total of new items with the newBall sprite, then
        // upgradable balls with the upgrade sprite, otherwise hidden. Zero new items and two
        // upgradable balls show "2" with the upgrade sprite.
        int count = stashData.NewlyAddedJersies.Count + stashData.NewlyAddedShoes.Count + stashData.NewlyAddedShorts.Count + stashData.NewlyAddedBalls.Count;
        if (count != 0)
        {
            stashCount.transform.parent.SetActive(true);
            stashCount.transform.parent.GetComponent<BImage>().sprite = st.newBall;
            stashCount.text = "" + count;
        }
        else if (stashData.UpgradableBalls.Count != 0)
        {
            stashCount.transform.parent.SetActive(true);
            stashCount.transform.parent.GetComponent<BImage>().sprite = st.upgrade;
            stashCount.text = "" + stashData.UpgradableBalls.Count; ;
        }
        else
        {
            // count is zero on this branch, so the badge is hidden and its text is "0".
            stashCount.transform.parent.SetActive(count == 0 ? false : true);
            stashCount.text = "" + count;
        }
        #endregion

        // Each StashZone counter is hidden when its value is zero.
        st.ballCounter.transform.parent.SetActive(ball == 0 ? false : true);
        st.gearCounter.transform.parent.SetActive(gear == 0 ? false : true);
        st.gearCountParent.GetComponent<BImage>().sprite = st.newBall;

        st.ballCounter.text = "" + ball;
        st.gearCounter.text = "" + gear;
    }

    public int getBagCount()
    {
        int count = 0;
        // Unparsable text leaves count at 0.
        int.TryParse(bagCount.text, out count);
		return count;
    }

    /// <summary>
    /// Expects at least two Shadow components: the first is enabled when status is true, the second
    /// when it is false.
    /// </summary>
    void setShadowForText(Text text, bool status)
    {
        Shadow[] shadows = text.GetComponents<Shadow>();
        shadows[0].enabled = status;
        shadows[1].enabled = !status;
    }

    /// <summary>
    /// Example: only statusStash true scales the stash label to endPosition, sizes it 500x265 at y
    /// -14 and sets newPos to posStash. When several flags are true, newPos ends at the last one in
    /// home, stash, shop order. The selected label gets its second shadow.
    /// </summary>
    public void animatingBottomBarText(bool statusHome,bool statusStash, bool statusShop)
    {
         
        if (statusHome)
         {
            homeText.transform.localScale = Vector3.Lerp(startPosition, endPosition, 2);
            homeText.rectTransform.sizeDelta = bottomTextSize1;
            homeText.rectTransform.anchoredPosition = new Vector3(0, -14, 0);
            newPos = posHome;
         }
         else
         {
            homeText.transform.localScale = Vector3.Lerp(endPosition, startPosition, 2);
            homeText.rectTransform.sizeDelta = bottomTextSize2;
            homeText.rectTransform.anchoredPosition = new Vector3(0, -28, 0);
        
         }
         setShadowForText(textShadow[0], !statusHome);

        if (statusStash)
        {
            stashText.transform.localScale = Vector3.Lerp(startPosition, endPosition, 2);
            stashText.rectTransform.sizeDelta = bottomTextSize1;
            stashText.rectTransform.anchoredPosition = new Vector3(0, -14, 0);
            newPos = posStash;
        }
        else
        {
            stashText.transform.localScale = Vector3.Lerp(endPosition, startPosition, 2);
            stashText.color = Color.white;
            stashText.rectTransform.sizeDelta = bottomTextSize2;
            stashText.rectTransform.anchoredPosition = new Vector3(0, -28, 0);
        }
        setShadowForText(textShadow[1], !statusStash);

        if (statusShop)
        {
            shopText.transform.localScale = Vector3.Lerp(startPosition, endPosition, 2);
            shopText.rectTransform.sizeDelta = bottomTextSize1;
            shopText.rectTransform.anchoredPosition = new Vector3(0, -14, 0);
            newPos = posShop;
            setShadowForText(textShadow[2], false);
        }
        else
        {
            shopText.transform.localScale = Vector3.Lerp(endPosition, startPosition, 2);
            shopText.color = Color.white;
            shopText.rectTransform.anchoredPosition = new Vector3(0, -28, 0);
            shopText.rectTransform.sizeDelta = bottomTextSize2;
            setShadowForText(textShadow[2], true);
        }
        setShadowForText(textShadow[2], !statusShop);

        homeBtnStatus = statusHome;
        stashBtnStatus = statusStash;
        shopBtnStatus = statusShop;

        
		// When the bar is inactive, the Animator update is deferred by half a second.
		if(gameObject.activeInHierarchy)
		{
            animateButton();
		}
		else
		{
            Invoke("animateButton", 0.5f);
		}

        StartCoroutine(startShineTranslation());

    }

    IEnumerator startShineTranslation()
    {
        {
            // A Lerp with t = 1 returns newPos, so the shine jumps to the selected button in one
            // step.
            shine.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(oldPos, newPos, 1);
        }
        yield return null;
    }

    void animateButton()
    {
        // Uses the stored flags, because this method can run through Invoke without arguments.
        home.gameObject.transform.GetComponent<Animator>().SetBool("isSelected", homeBtnStatus);
        stash.gameObject.transform.GetComponent<Animator>().SetBool("isSelected", stashBtnStatus);
        shop.gameObject.transform.GetComponent<Animator>().SetBool("isSelected", shopBtnStatus);

        StartCoroutine(RefreshImage());
    }

    /// <summary>
    /// Each button's BG child image is disabled and then re-enabled at the end of the frame.
    /// </summary>
    IEnumerator RefreshImage()
    {
        home.transform.FindChild("BG").GetComponent<Image>().enabled = false;
        stash.transform.FindChild("BG").GetComponent<Image>().enabled = false;
        shop.transform.FindChild("BG").GetComponent<Image>().enabled = false;

        yield return  new WaitForEndOfFrame();

        home.transform.FindChild("BG").GetComponent<Image>().enabled = true;
        stash.transform.FindChild("BG").GetComponent<Image>().enabled = true;
        shop.transform.FindChild("BG").GetComponent<Image>().enabled = true;
    }

    /// <summary>
    /// Only false acts: the particle is taken out of the DependentObjects list, ignoring any
    /// exception such as a missing component, and then destroyed.
    /// </summary>
    public void ShopButtonAnimatorController(bool activityStatus){
		// If activityStatus is FALSE then Game_Object ShopButtonParticle_prefab will be DESTROYED
		if (!activityStatus)
        {
            if (particleObj!=null)
            {
                try
                {
                    GetComponent<DependentObjects>().Dependencies.Remove(particleObj.transform);
                }
                catch (System.Exception)
                {
                }
                Destroy(particleObj);
            }
        }

    }
}
