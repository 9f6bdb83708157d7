/*
 * Runs the university selection screen: it fills a scrolling list with one prefab row per
 * university, filters those rows from a search box, and enrolls the player by fetching the chosen
 * university's asset bundle. Opening the screen through setUniversityScreen calls
 * RefillUniversityData, which sorts the data by name into sortedList and keeps the spawned rows in
 * universityList, also keyed by name. Searching only switches those rows on or off.
 * downloadUniversityAssets registers this object as a download listener and stores selectedUniv.
 * downloadingComplete then runs afterEnrollment, which refreshes the profile logo and removes the
 * listener again. CheckSoundStatus starts a repeating poll that plays a scroll sound while the
 * list moves, and stopSound ends it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.ui;
using com.quavovel.bball.data;
using com.quavovel.bball.api;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.util;
using com.quavovel.bball.listener;

public class UniversityManager : BManager, IProfile, IDownloadListener, IUIListener
{
    private UniversityZone _mZone = null;

    public UniversityZone mZone {
        get {
            // Looked up on first access from this same GameObject, then cached.
            if(_mZone == null) {
                _mZone = GetComponent<UniversityZone>();
            }
            return _mZone;
        }
    }
    private bool universityPanelInstantiated = false;
    private bool enterFirstTime = false;
    /// <summary>
    /// Placeholder text. searchkey and clearText compare the field against it, so changing it
    /// changes what counts as empty input.
    /// </summary>
    private String defaultString = "search...";
    private GameUIManager gmanager;	
	private UniversityData selectedUniv;
    private SortedList<string,Transform> universityList = new SortedList<string, Transform>();
    private SortedList<string,UniversityData> sortedList = new SortedList<string, UniversityData>();
    private UniversitySelectionZone sZone;

    public void downloadingStarted() {
		UIManager.Instance.showLoader();
    }

    void OnEnable()
	{
        mZone.searchText.GetComponent<InputField>().text = defaultString;
        // An alpha of 0.4 dims the placeholder. searchkey restores full opacity once real text is
        // typed.
        mZone.searchText.GetComponent<Text>().color=new Color(1f,1f,1f,0.4f);
        mZone.searchText.GetComponent<InputField>().shouldHideMobileInput = true;
        		
		// The cancel button is hidden only in TUTORIAL mode.
		if(BManager<GameManager>.Instance.mode == GameMode.TUTORIAL) {
            mZone.cancelButton.SetActive(false);
		}
		else {
            mZone.cancelButton.SetActive(true);
		}
        GoogleAnalyticsManager.Instance.LogScreen("University Screen");
	}
    void Start()
	{
        // Registering in iProfileListener is why onSelectUniversity must skip itself when it
        // forwards to that same list.
        Singleton<AllListeners>.Instance.Add<IProfile>(Singleton<AllListeners>.Instance.iProfileListener,this);
        mZone.searchText.text=defaultString;
	}
    private Color getUniversityColor(UniversityData univData) {
        return univData.universityColor;
    }
	public void setUniversityScreen(bool status, bool fromProfile=false)
	{
        ExtensionMethods.SetActive(mZone.UniversityScreen,status);
        if(status) {
            // Recorded only when showing the screen. OnCrossButtonClicked reads it to reopen the
            // profile.
            wasFromProfile = fromProfile;
			onUniversityClicked();
        }
	}
    bool wasFromProfile = false;    //whether came from profile screen - used in cancel

	public void OnCrossButtonClicked()
	{		
        ((mZone.contentPanel).transform.transform.GetComponent<RectTransform>()).anchoredPosition = new Vector2(0, 0);

        mZone.resetZoneState();
        // Both lists are emptied so the next refill can Add the same names without SortedList
        // throwing on a duplicate key.
        universityList.Clear();
        sortedList.Clear();

        ExtensionMethods.SetActive(mZone.UniversityScreen,false);

        //if came from profile screen
        if(wasFromProfile) {
            ExtensionMethods.SetActive(Singleton<UIManager>.Instance.gameUIManager.profileManager,wasFromProfile);
        }
	}

	public void onUniversityClicked()
	{	
        RefillUniversityData();
	}

    private void RefillUniversityData() {

        // Cleared before refilling, because SortedList.Add throws on a duplicate name.
        universityList.Clear();
        sortedList.Clear();

        mZone.resetZoneState();

        UniversityData[] UD_arr = Singleton<UIManager>.Instance.getUnivData<UniversityData[]>(univDataRetType.univArray);

        String baseURL = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.UniversityLogos;
        AssetBundle bundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(baseURL);

        foreach(UniversityData udata in UD_arr) {
            // Two universities with the same name throw here, so names must be unique.
            sortedList.Add(udata.name, udata);
        }

        foreach (KeyValuePair<string,UniversityData> unstd in sortedList)
		{
            var gmanager = Singleton<UIManager>.Instance.gameUIManager;
			Transform temp = Instantiate(gmanager.universityManager.mZone.universityPrefab) as Transform;
			UniversitySelectionZone sZone = temp.GetComponent<UniversitySelectionZone>();

            sZone.uText.text=unstd.Value.name;
            sZone.myid = unstd.Value.id;
            // The logo sprite is looked up in the logo bundle by the university id used as the
            // asset name.
            sZone.uLogo.sprite = bundle.LoadAsset<Sprite>(unstd.Value.id);

            universityList.Add(unstd.Value.name, temp);
            
            ExtensionMethods.SetParentReset(temp,gmanager.universityManager.mZone.contentPanel);

            String selId = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId;
            // Only the row whose id matches the saved selection shows the enrolled stamp and
            // background, with its enroll button hidden. Every other row gets the reverse.
            if(unstd.Value.id.Equals(selId)) {
                ExtensionMethods.SetActive(sZone.enrollButton, false);
                ExtensionMethods.SetActive(sZone.enrollStamp, true);
                ExtensionMethods.SetActive(sZone.enrolledBg, true);
            }
            else {
                ExtensionMethods.SetActive(sZone.enrollButton, true);
                ExtensionMethods.SetActive(sZone.enrollStamp, false);
                ExtensionMethods.SetActive(sZone.enrolledBg, false);
            }
		}

    }

	public void checkIfUniversityEnrolled()
    {
    }

    public void onSelectUniversity(int univId) {
        Singleton<AllListeners>.Instance.iProfileListener.ForEach(x => {
            // This object is also in the list, so without the check it would call itself
            // recursively.
            if(!ReferenceEquals(x, this)) {
                x.onSelectUniversity(univId);       //keep profile listener in loop so that when university is selected, respective university trophies are displayed immediately in profile
            }
        });
    }

    public void clearText(Text searchText) {
        List<Transform> tempUni = new List<Transform>();
                foreach (KeyValuePair<string,Transform> unstd in universityList) {
                    tempUni.Add(unstd.Value);
                }
                showSchool(tempUni);
                // The placeholder goes into the field passed in, but the dimming below applies to
                // mZone.searchText.
                searchText.GetComponent<InputField>().text = defaultString;

        mZone.searchText.GetComponent<Text>().color=new Color(1f,1f,1f,0.4f);
    }

    public void searchkey() {
        ((mZone.contentPanel).transform.transform.GetComponent<RectTransform>()).anchoredPosition = new Vector2(0, 0);

        // The placeholder is already lower case, so the first test matches it exactly. That text
        // is cleared instead of being searched for.
        if(mZone.searchText.GetComponent<InputField>().text==defaultString.ToLower() || mZone.searchText.GetComponent<InputField>().text==defaultString.ToUpper()){
                mZone.searchText.GetComponent<InputField>().text=string.Empty;
            }

        string key=mZone.searchText.text.ToLower();
        mZone.searchText.GetComponent<Text>().color=new Color(1f,1f,1f,1f);

        if (string.IsNullOrEmpty(key))
        {
            List<Transform> tempUni = new List<Transform>();
            foreach (KeyValuePair<string,Transform> unstd in universityList)
            {
                tempUni.Add(unstd.Value);
            }
            showSchool(tempUni);
        }
        
        else
        {
            // A key equal to the placeholder is not searched, and visibility stays as it was.
            if (key != defaultString)
            {
                searchSchool(key);
            }
        }
    }

    private void searchSchool(string key)
    {
        List<Transform> tempUni = new List<Transform>();
        foreach (KeyValuePair<string,Transform> unstd in universityList)
        {
            string str_unstd_key = unstd.Key.ToLower();

            // Case-insensitive substring match: key "ridge" keeps a row named "North Ridge".
            if (str_unstd_key.Contains(key))
            {
                tempUni.Add(unstd.Value);
            }
        }
        showSchool(tempUni);
    }

    private void showSchool(List<Transform> list)
    {
        // After deActivateSchools, only rows in the given list are switched on here.
        mZone.deActivateSchools();
        foreach (Transform item in list)
        {
            item.gameObject.SetActive(true);
        }
    }

    public void downloadUniversityAssets(String id) {
        // Registered on every call. afterEnrollment_ removes it after a completed download, but an
        // id with no match leaves it registered.
        Singleton<AllListeners>.Instance.Add<IDownloadListener>(Singleton<AllListeners>.Instance.univDownloadListener, this);

        UniversityData[] UD_arr = Singleton<UIManager>.Instance.getUnivData<UniversityData[]>(univDataRetType.univArray);
        foreach(UniversityData udata in UD_arr) {
            if(id.Equals(udata.id)) {
                selectedUniv = udata;        //will use this variable for some operations. like updating university totals list
                // A coroutine starts for each university whose id matches.
                StartCoroutine(downloadUniversityAssets_());
            }
        }
    }

    private void unloadPrevUnivData() {
        //unload prev university data
        if(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId.Trim().Length > 0)
        {
            Int32 bundleId = Singleton<EnvironmentManager>.Instance.getUnivData<Int32>(univDataRetType.univBundleId, Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId);
            string urlPrevUniv = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.getUniversityBundleURL(bundleId);

            Singleton<AssetBundleManager>.Instance.UnloadBundle(urlPrevUniv, true);      //unload prev. univ assets
        }
    }

    IEnumerator downloadUniversityAssets_() {
        String urlAssetsUniv = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.getUniversityBundleURL(selectedUniv.AssetBundleArrayId);
        AssetBundle bundleUnivAssets = Singleton<AssetBundleManager>.Instance.getAssetBundle(urlAssetsUniv);

        if(bundleUnivAssets == null) {
            // The selection is saved before the download starts, so afterEnrollment_ and the
            // profile logo read the new id.
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId = selectedUniv.id;
            StartCoroutine(Singleton<AssetBundleManager>.Instance.downloadAssetbundle(urlAssetsUniv, true)); //true - university can be downloaded later w/o disturbing the game. hence true

            // Fetched straight after starting the download, which by then has only run up to its
            // first yield.
            bundleUnivAssets = Singleton<AssetBundleManager>.Instance.getAssetBundle(urlAssetsUniv);
            yield return new WaitForEndOfFrame();
        }
        else {
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId = selectedUniv.id;
            // When the bundle is already loaded, completion is sent at once to every download
            // listener. The empty url gets past the check at the top of downloadingComplete.
            Singleton<AllListeners>.Instance.univDownloadListener.ForEach(x => {
                x.downloadingComplete(String.Empty);
            });
        }
    }

    public void afterEnrollment(UniversityData university) {
        StartCoroutine(afterEnrollment_(university));
    }

    public IEnumerator afterEnrollment_(UniversityData university) {
        // Only in the FTUE tutorial does enrolling close the screen and send REM_UNIVSCREEN to the
        // tutorial listeners.
        if(BManager<GameManager>.Instance.tutorialType == TutorialType.FTUE) {
            mZone.resetZoneState();
            universityList.Clear();
            sortedList.Clear();

            ExtensionMethods.SetActive(mZone.UniversityScreen,false);

            Singleton<AllListeners>.Instance.tutEventsListener.ForEach(x => {
                x.onMsgEvent(TutEvents.REM_UNIVSCREEN);
            });
        }

        //minor ui updation
        String baseURL = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.UniversityLogos;
        AssetBundle bundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(baseURL);
        // Waits one frame before the logo refresh and the listener removal.
        yield return new WaitForEndOfFrame();

        // Reads the id saved in downloadUniversityAssets_, not the university argument.
        Singleton<UIManager>.Instance.gameUIManager.profileManager.RefreshUniversityLogo(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId);
        // Pairs with the Add in downloadUniversityAssets.
        Singleton<AllListeners>.Instance.Remove<IDownloadListener>(Singleton<AllListeners>.Instance.univDownloadListener, this);
    }

    //callback - university download complete
    public void downloadingComplete(string url) {
        if(url.Equals("AssetBundle/aburl_list_and")) {
            return;     //ignore stale download request from post install downloads
        }

        afterEnrollment(selectedUniv);
        // Sends showEnrolledBg to every row under the content panel.
        mZone.contentPanel.BroadcastMessage("showEnrolledBg");
        UIManager.Instance.hideLoader();

        /*
			Special Condition:
			if a user is a member of a m2g tournament, and he change the university, 
			then move him immediately to Map.
		*/
        String userID = Singleton<UIManager>.Instance.m2gLeaderboardManager.allTournaments_ThisWeek.leaderBoard.userSpecificData.userID;
        if (userID!=null && userID.Length>0)
        {
            Singleton<M2GManager>.Instance.m2gMapManager.resetM2GExceptUI(true);
        }
    }

    public void downloadingGoingOn(Single percentage) {
        // Shows the loader's first child and hides its second, then labels progress with
        // selectedUniv's name. selectedUniv must already be set.
        ExtensionMethods.SetActive(Singleton<UIManager>.Instance.gameUIManager.mZone.loader.myObj.transform.GetChild(0), true);
        ExtensionMethods.SetActive(Singleton<UIManager>.Instance.gameUIManager.mZone.loader.myObj.transform.GetChild(1), false);

        Singleton<UIManager>.Instance.updateLoader(percentage, selectedUniv.name);
    }

    public void playSound() {
        // Called every 0.1 s by InvokeRepeating and compares the content's y with the value saved
        // on the previous tick. If the last tick saved 100 and y is now 120, a looping sound
        // starts; isScroll stops it from restarting each tick.
        if(!isScroll && this.mZone.content.transform.position.y - localPositionScroll != 0) {
            this.isScroll = true;
            this.GetComponent<AudioSource>().loop = true;
            this.GetComponent<AudioSource>().Play();
        }else {

            // Exact float equality: any movement at all keeps the sound going, and only a tick
            // with no change stops it.
            if(this.mZone.content.transform.position.y-localPositionScroll == 0)
            {
                this.GetComponent<AudioSource>().loop = false;
                this.GetComponent<AudioSource>().Stop();
                this.isScroll = false;
            }
        }
        this.localPositionScroll = this.mZone.content.transform.position.y;
    }
    public void CheckSoundStatus(){
        // Each call adds another repeating invoke. stopSound's CancelInvoke clears all of them.
        InvokeRepeating("playSound", 0f, 0.1f);
    }
    private bool isScroll = false;
    private float localPositionScroll;
    public void stopSound()
    {
        // The audio is stopped only when y is non-zero. The polling is cancelled in every case.
        if(this.mZone.content.transform.position.y != 0){
            this.isScroll = false;
            this.GetComponent<AudioSource>().loop = false;
            this.GetComponent<AudioSource>().Stop();
        }
        CancelInvoke();
    }
}
