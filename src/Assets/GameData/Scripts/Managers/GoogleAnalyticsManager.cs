using UnityEngine;
using com.quavovel.bball.api;

public class GoogleAnalyticsManager : MonoBehaviour {
	private static GoogleAnalyticsManager _instance;
	public GameObject AnayticsTrackerDev;
	public GameObject AnayticsTrackerProd;

	// When we 're using Singleton there are two possibilities and the 1st one
	// is when the instance is yet to create
	// and the 2nd one is to use the existing instance - this Property will return the instance
	public static GoogleAnalyticsManager Instance
	{
		get
		{
			// need to be created
			if (_instance == null)
			{
				// The instance is created lazily from the "GoogleAnalyticsManager" prefab in
				// Resources. Awake runs during Instantiate and already sets _instance.
				GameObject Obj = Instantiate(Resources.Load("GoogleAnalyticsManager")) as GameObject;
				_instance = Obj.GetComponent<GoogleAnalyticsManager>();
			}

			return _instance;
		}
	}

	// Making the Manager Persistance while the games changes scenes to retrieve the helping values
	void Awake () {

		// Each new copy overwrites _instance, so the most recently woken object becomes the one
		// returned.
		_instance = this;
	}

	void Start(){
		// This keeps the manager alive across scene loads.
		DontDestroyOnLoad(_instance);
		GameObject newObject = Instantiate(AnayticsTrackerProd) as GameObject;
	}
	
	public void LogScreen(string screenTitle)
	{
        // Screens are logged only when the tutorial is off and more than four matches have been
        // played. With TOTAL_MATCHES 4 nothing is logged; with 5 it is.
        if (!DashboardManager.Instance.dashboardInfo.isFTUE_Enabled() && DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES() > 4)	// Not to log for guys who didnot play any match
		if (GoogleAnalyticsV3.instance != null)
		{
			var appView = new AppViewHitBuilder().SetScreenName(screenTitle);
			GoogleAnalyticsV3.instance.LogScreen(appView);
		}
	}

	public void LogScreenForGameScreen(string screenTitle){
        // Game screens are logged from the first match onward, with no tutorial check.
        if(DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES() >= 1)
		if (GoogleAnalyticsV3.instance != null)
		{
			var appView = new AppViewHitBuilder().SetScreenName(screenTitle);
			GoogleAnalyticsV3.instance.LogScreen(appView);
		}
	}


    /// <summary>
    /// When this function will be called, analytics call will be sent
    /// irrespective of tutorial enabled or not
    /// </summary>
    public void LogScreenInFTUE(string screenTitle)
    {
        if (GoogleAnalyticsV3.instance != null)
        {
            var appView = new AppViewHitBuilder().SetScreenName(screenTitle);
            GoogleAnalyticsV3.instance.LogScreen(appView);
        }
    }

	public void LogEvent(string eventCategory, string eventAction){
		// Events use the same rule as LogScreen: no tutorial and at least five matches.
		if (!DashboardManager.Instance.dashboardInfo.isFTUE_Enabled() && DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES() > 4)	// Not to log for guys who didnot play any match
		if(GoogleAnalyticsV3.instance != null)
		{
			var builderStringUsage = new EventHitBuilder();
			builderStringUsage.SetEventAction(eventAction);
			builderStringUsage.SetEventCategory(eventCategory);

			GoogleAnalyticsV3.instance.LogEvent(builderStringUsage);
		}
	}
	
}
