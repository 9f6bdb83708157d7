/*
 * Drives a leaderboard screen with a this-week list and a last-week list. Start and OnEnable
 * request the latest dashboard from DashboardManager. When the download succeeds, the last visited
 * tab is shown, and showTabOnOffSprites runs a coroutine that fills up to twenty reusable row
 * prefabs and sizes the scroll content. OnScrollValueChanged then recycles those rows as the list
 * scrolls and moves a pinned row for the player above or below the visible window. The last-week
 * panel builds one row per entry instead. Parsed JSON reaches the two data fields through
 * saveTournamentDashboard and saveLeagueName, and resetAllData reruns the whole startup path when
 * the countdown runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.manager;
using com.quavovel.bball.dataclasses;
using com.quavovel.bball.regularseason;

namespace com.quavovel.bball.tournament
{
	public class M2GLeaderboardManager : BMonoBehaviour
	{
		/// <summary>
		/// Replaced wholesale by saveTournamentDashboard and overwritten in place by
		/// saveLeagueName; the this-week list, timer parsing and loading checks all read this
		/// field.
		/// </summary>
		public AllM2GLeaderboardData allTournaments_ThisWeek;
		public AllM2GLeaderboardData allTournaments_PreviousWeek;

		/// <summary>
		/// Only set to allTournaments_ThisWeek in InitiatePanelValues when tab 0 is chosen, so
		/// after a new download replaces allTournaments_ThisWeek it still points at the old object
		/// until that method runs again.
		/// </summary>
		AllM2GLeaderboardData currentTournament;
		/// <summary>
		/// Becomes true after the first population and is cleared by resetAllData; while true and
		/// enough children exist, rows are reused rather than instantiated.
		/// </summary>
		bool prefabsInitiated;
		/// <summary>
		/// Set while a population coroutine runs so OnScrollValueChanged returns early; the handler
		/// also sets it around its own body to block re-entry.
		/// </summary>
		bool scrollThisWeek_Lock;
		bool scrollLastWeek_Lock;

		/// <summary>
		/// ShowTournamentScreen writes the caller's value just before activation so OnEnable can
		/// read it; OnEnable then puts it back to true.
		/// </summary>
		bool wasFromHome = true;
		/// <summary>
		/// False on the first enable because Start issues that first dashboard request; later
		/// enables fetch again from OnEnable.
		/// </summary>
		bool once;
		bool timerOnce;
		/// <summary>
		/// Both this and lastVisitedTab receive the tab index in showTabOnOffSprites; this one
		/// picks the empty-list message and the info popup, lastVisitedTab is what gets redisplayed
		/// after a download or enrollment.
		/// </summary>
		int tournamentIndex;
		int lastVisitedTab;

		/// <summary>
		/// Captured in Start and restored by resetLastWeekContentRect so the last-week list reopens
		/// at its starting scroll position.
		/// </summary>
		Vector2 initialPosLastWeekContentRect;
		/// <summary>
		/// Elapsed seconds from the previous parse; a smaller new value makes InitiatePanelValues
		/// request the previous-week dashboard again.
		/// </summary>
		double tournamentTimePassed_Cache;

		M2GLeaderboardZone _tZone;
		/// <summary>
		/// Lazily caches the sibling component; the null comparison uses Unity's overloaded
		/// equality, so a destroyed component is fetched again.
		/// </summary>
		public M2GLeaderboardZone tZone
		{
			get
			{
				if (null == _tZone)
				{
					_tZone = GetComponent<M2GLeaderboardZone> ();
				}
				return _tZone;
			}
		}

		/// <summary>
		/// playSound samples the content's y every call; isScroll records whether the looping audio
		/// is already playing.
		/// </summary>
		bool isScroll = false;
		float localPositionScroll = 0;

		/// <summary>
		/// Handle to the running population coroutine, kept so a new tab selection can stop it
		/// before two runs write into the same rows.
		/// </summary>
		IEnumerator InitiatePlayerInfoPrefabs;

		/// <summary>
		/// While true, OnNewUniversityEnrollment keeps the logo hidden and delays redisplaying the
		/// tab.
		/// </summary>
		public bool newUniversityEnrollInProgress = false;
		double timeElapsedInSecond = 0;
		double m_tournamentRemainingTime_InSecond = 0;
		/// <summary>
		/// Index of the row that was at the top when the scroll handler last changed anything;
		/// reset to 0 after each population.
		/// </summary>
		int lastScrollContentNo_ThisWeek = 0;
		int lastScrollContentNo_LastWeek = 0;
		/// <summary>
		/// Row pitch used to turn a scroll offset into a row index; it stays 0 until a population
		/// finishes, when it is set to 199.
		/// </summary>
		float eachContentWidth_ThisWeek = 0;
		float eachContentWidth_LastWeek = 0;
		RectTransform scrollContentRect_ThisWeek;
		RectTransform scrollContentRect_LastWeek;

		/// <summary>
		/// Rows visible at once; the recycling thresholds in OnScrollValueChanged are this plus 4
		/// (moving down) and plus 3 (moving up).
		/// </summary>
		const int maxItemInScreen = 6;
		const int maxItemInScreen_LastWeek = 7;
		/// <summary>
		/// Anchored y positions for the pinned player row: the upper value pins it to the top of
		/// the view, the down value to the bottom.
		/// </summary>
		const float userProfileUpperHeight = 1381.18f;
		const float userProfileDownHeight = 191.33f;
		const float userProfileUpperHeight_LastWeek = 1502.79f;
		const float userProfileDownHeight_LastWeek = 107.0f;

		private enum LogoType
		{
			SchoolConf,
			QualiChamp,
		}

		/// <summary>
		/// Points at allTournaments_PreviousWeek once showLastWeekData runs; the last-week scroll
		/// handler and showValues read it.
		/// </summary>
		AllM2GLeaderboardData lastWeekTour = null;
		bool demo;
		/// <summary>
		/// Cap on the rows created for the this-week list; entries past this count are shown by
		/// recycling rows in OnScrollValueChanged.
		/// </summary>
		const int blockThreshHold = 20;

		/// <summary>
		/// designRange casts a clamped position to this enum and uses ToString as the ordinal
		/// suffix: 1 gives "st", 3 gives "rd", and anything from 4 up is clamped to 4 and gives
		/// "th".
		/// </summary>
		public enum number_Prefix
		{
			st = 1,
			nd, 
			rd,
			th,
		}

		/// <summary>
		/// Shows the loading screen before the first frame, so it stays up until a download
		/// callback hides it.
		/// </summary>
		private void Awake ()
		{
			showLoadingScreen (true);
		}

		/// <summary>
		/// The cached rect transforms must exist before any scroll handler or population coroutine
		/// runs, so they are read here before the first dashboard request.
		/// </summary>
		private void Start ()
		{
			allTournaments_ThisWeek.startTime = DateTime.UtcNow;
			scrollContentRect_ThisWeek = tZone.scrollPanel.contentParent.GetComponent<RectTransform> ();
			scrollContentRect_LastWeek = tZone.lastWeek.ScrollContent.GetComponent<RectTransform> ();
			initialPosLastWeekContentRect = tZone.lastWeek.ScrollContent.GetComponent<RectTransform> ().anchoredPosition;
			GetLatestTournamentDasboard (true);
		}
		/// <summary>
		/// Requests the previous week's dashboard; the callback does nothing, so this method does
		/// not touch the stored data itself.
		/// </summary>
		public void StartEngine ()
		{
			GetPreviousWeekTournamentDashboard ();
		}

		private void OnEnable ()
		{
			// An empty this-week list means no data has arrived yet, so the loading screen goes
			// back up.
			if (allTournaments_ThisWeek.leaderBoard.segmentSpecificData.Length == 0) {
				showLoadingScreen (true);
			}
			if (wasFromHome) {
				AllListeners.Instance.tournamentListener.ForEach (x => x.OnTournamentWindowOpen ());
				// Skipped on the first enable, because Start makes that request right after.
				if (once) 
				{
					GetLatestTournamentDasboard (false);
				}
				once = true;
				// Before the first population the download callback shows the tab instead, so
				// repopulating here would run ahead of any data.
				if (prefabsInitiated) {
					if (newUniversityEnrollInProgress) {
						StartCoroutine (OnNewUniversityEnrollment ());
					} else {
						showTabOnOffSprites (0);
					}
				}

				// Hidden while the leaderboard is open; OnDisable turns it back on.
				var bZone = UIManager.Instance.gameUIManager.mZone.bZone;
				if (null != bZone.particleObj)
				{
					bZone.particleObj.SetActive(false);
				}
			}
			// Loaded from Resources on every enable; OnCancel unloads it again.
			tZone.mainMapImage.sprite = Resources.Load<Sprite>("leaderboardGraphic");
			wasFromHome = true;
			GoogleAnalyticsManager.Instance.LogScreen ("M2G Leaderboard Screen");
		}

		/// <summary>
		/// Stores the origin flag and activates the object; Unity only calls OnEnable on an
		/// inactive-to-active change, so an already active screen keeps its previous flag handling.
		/// </summary>
		public void ShowTournamentScreen (bool show , bool fromHome = false)
		{
			wasFromHome = fromHome;
			this.gameObject.SetActive (true);
		}

		/// <summary>
		/// An active dot animation means a request is already in flight, so a second call returns
		/// without requesting again. On the error string only the dots stop; on success the loading
		/// screen and spinner are hidden and the last visited tab is repopulated.
		/// </summary>
		void GetLatestTournamentDasboard (bool firstCall = false)
		{
			if (IsInvoking ("AnimateLoadingIndicator")) {
				return;
			}
			tZone.Loding_IndicatorText.alignment = TextAnchor.MiddleLeft;
			// Adds a dot pair every 0.2 seconds until one of the callback branches cancels it.
			InvokeRepeating ("AnimateLoadingIndicator", 0.0f, 0.2f);
			StartCoroutine (RotateLoader ());
			DashboardManager.Instance.GetTournamentDashboard_M2G (delegate( string returnString ) {
				if (returnString.Equals ("Error_In_Download")) {
					CancelInvoke ("AnimateLoadingIndicator");
					return;
				}
				CancelInvoke ("AnimateLoadingIndicator");
				showLoadingScreen (false);
				tZone.loader.SetActive (false);
				showTabOnOffSprites (lastVisitedTab);
			}, true);
		}

		void GetPreviousWeekTournamentDashboard ()
		{
			DashboardManager.Instance.GetTournamentDashboard_PrevWeek_M2G (delegate (string returnString) {
			});
		}

		/// <summary>
		/// Spins the loader about z at 150 degrees per second, yielding once per frame; the loop
		/// never ends, so only a StopCoroutine call or disabling the object stops it.
		/// </summary>
		IEnumerator RotateLoader ()
		{
			tZone.loader.SetActive (true);
			while (true) {
				tZone.loader.localEulerAngles -= new Vector3 (0, 0, Time.deltaTime * 150);
				yield return 0;
			}
		}

		/// <summary>
		/// Text grows "", ". ", ". . ", ". . . " and at 8 characters reaches the limit of 7, so it
		/// is cleared; the cycle shows three dot steps then blank.
		/// </summary>
		void AnimateLoadingIndicator ()
		{
			tZone.Loding_IndicatorText.text += ". ";
			if (tZone.Loding_IndicatorText.text.Length >= 7) {
				tZone.Loding_IndicatorText.text = string.Empty;
			}
		}

		/// <summary>
		/// Restores the particle object that OnEnable hid.
		/// </summary>
		void OnDisable ()
		{
			var bZone = UIManager.Instance.gameUIManager.mZone.bZone;
			if (null != bZone.particleObj)
			{
				bZone.particleObj.SetActive(true);
			}
		}

		/// <summary>
		/// Polled every 0.1 seconds after CheckSoundStatus. A change in content y since the last
		/// sample starts looping audio once, and an unchanged sample stops it. localPositionScroll
		/// must be updated last so the next call compares against this sample.
		/// </summary>
		public void playSound ()
		{
			if (!isScroll) {
				if (tZone.content.transform.position.y - localPositionScroll != 0) {
					isScroll = true;
					this.GetComponent<AudioSource> ().loop = true;
					this.GetComponent<AudioSource> ().Play ();
				}
			}
			if (tZone.content.transform.position.y - localPositionScroll == 0) {
				this.GetComponent<AudioSource> ().loop = false;
				this.GetComponent<AudioSource> ().Stop ();
				isScroll = false;
			}
			localPositionScroll = tZone.content.transform.position.y;
		}

		/// <summary>
		/// Each call adds another repeating invoke; resetAllData's CancelInvoke clears them all.
		/// </summary>
		public void CheckSoundStatus ()
		{
			InvokeRepeating ("playSound", 0, 0.1f);
		}

		/// <summary>
		/// Stops the audio only when the content is off y zero; at exactly zero this does nothing.
		/// </summary>
		public void stopSound ()
		{
			if (tZone.content.transform.position.y != 0) {
				isScroll = false;
				this.GetComponent<AudioSource> ().loop = false;
				this.GetComponent<AudioSource> ().Stop ();
			}
		}

		/// <summary>
		/// Stops any unfinished population before starting a new one, highlights the chosen tab in
		/// yellow at 1.25 scale and resets the others to white at scale 1.
		/// </summary>
		public void showTabOnOffSprites (int myIndex)
		{
			if (null != InitiatePlayerInfoPrefabs) {
				StopCoroutine (InitiatePlayerInfoPrefabs);
			}
			var NoOfTabs = tZone.tournamentTabs.Length;
			lastVisitedTab = myIndex;
			tournamentIndex = myIndex;
			for (int i = 0; i < NoOfTabs; i++) {
				if (i != myIndex) {
					tZone.tournamentTabs [i].BGImage.SetActive (false);
					tZone.tournamentTabs [i].tournamentText.color = Color.white;
					tZone.tournamentTabs [i].tournamentText.rectTransform.localScale = new Vector3 (1, 1, 1);
				} else {
					tZone.tournamentTabs [i].BGImage.SetActive (true);
					tZone.tournamentTabs [i].tournamentText.color = Color.yellow;
					tZone.tournamentTabs [i].tournamentText.rectTransform.localScale = new Vector3 (1.25f, 1.25f, 1.25f);
				}
			}
			InitiatePlayerInfoPrefabs = initiatePlayerInfoPrefabs (myIndex);
			StartCoroutine (InitiatePlayerInfoPrefabs);
		}

		/// <summary>
		/// Rows are placed by the grid layout and fitter while they are created or reused, then
		/// both are switched off after the frame so the scroll handler can position rows by hand.
		/// Content height is 199 per entry, plus one extra row when the list holds exactly 100
		/// entries and the player ranks below 100: for example 100 entries with rank 250 gives 101
		/// * 199 = 20099.
		/// </summary>
		IEnumerator initiatePlayerInfoPrefabs (int tournamentTypeIndex)
		{
			scrollThisWeek_Lock = true;

			int NoOfProfile = 0;
			Transform contentParent;
			// Resets the list to the top before refilling.
			initializaContentPos (out contentParent);
			//InitiatePanelValues :reassign currentTournament
			InitiatePanelValues (tournamentTypeIndex);
			getNoOfProfile (tournamentTypeIndex, out NoOfProfile);
			tZone.scrollPanel.contentParent.GetComponent<ContentSizeFitter> ().enabled = true;
			tZone.scrollPanel.contentParent.GetComponent<GridLayoutGroup> ().enabled = true;
			int childCount = contentParent.transform.childCount;
			// With no rows the message depends on the tab: index 2 and 3 have their own text,
			// every other index shows the generic one.
			bool showNotPartOfText = !(NoOfProfile > 0);
			tZone.NotPartOfText.SetActive (showNotPartOfText);
			if (showNotPartOfText) {
				if (tournamentIndex == 2) {
					tZone.NotPartOfText.text = "You have qualified for the Championship this week. Good Luck!";
				} else if (tournamentIndex == 3) {
					tZone.NotPartOfText.text = "Finish in the top 25 in your season to play here in the Championship next week!";
				} else {
					tZone.NotPartOfText.text = "You are not part of this LEADERBOARD";
				}
			}

			for (int i = 0; i < NoOfProfile; i++) {
				GameObject profilePrefab = null;
				// New prefabs are instantiated only for indexes past the current child count;
				// lower indexes reuse existing children in order.
				if (!prefabsInitiated || childCount < NoOfProfile) {
					if (i > childCount - 1) {
						profilePrefab = Instantiate (tZone.scrollPanel.profilePrefab) as GameObject;
						profilePrefab.transform.SetParent (contentParent, false);
					} else {
						profilePrefab = contentParent.GetChild (i).gameObject;
					}
				} else {
					profilePrefab = contentParent.GetChild (i).gameObject;
				}
				profilePrefab.GetComponent<TournamentPrefabManager> ().ResetBackgroundImages (true);
				// A blank nickname is replaced in the data itself: "USER" for the signed-in
				// player, otherwise "ROOKIE_" plus six upper-cased characters starting at index 2
				// of the user ID, which needs an ID of at least 8 characters.
				if (string.IsNullOrEmpty (currentTournament.leaderBoard.segmentSpecificData [i].nickName.Trim ())) {
					if (currentTournament.leaderBoard.segmentSpecificData [i].userID == DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.userID) {
						currentTournament.leaderBoard.segmentSpecificData [i].nickName = "USER";
					} else {
						string tID = currentTournament.leaderBoard.segmentSpecificData [i].userID;
						currentTournament.leaderBoard.segmentSpecificData [i].nickName = "ROOKIE_" + tID.Substring (2, 6).ToUpper ();
					}
				}
				contentParent.GetChild (i).gameObject.SetActive (true);
				showValues (profilePrefab, i, false);
			}
			// IncreaseContentWindowHeight measures spacing between children 0 and 1, so it runs
			// only when more than two rows exist.
			if (NoOfProfile > 2) {
				StartCoroutine (IncreaseContentWindowHeight (NoOfProfile, maxItemInScreen));
			}

			// Hides rows left over from an earlier, longer list instead of destroying them, so
			// they can be reused later.
			if (NoOfProfile < childCount) {
				for (int i = NoOfProfile; i < childCount; i++) {
					contentParent.GetChild (i).gameObject.SetActive (false);
				}
			}

			if (!prefabsInitiated) {
				prefabsInitiated = true;
			}
			// Waiting one frame lets the grid and fitter lay out the rows before they are
			// disabled.
			yield return new WaitForEndOfFrame ();

			tZone.scrollPanel.contentParent.GetComponent<ContentSizeFitter> ().enabled = false;
			tZone.scrollPanel.contentParent.GetComponent<GridLayoutGroup> ().enabled = false;
			eachContentWidth_ThisWeek = 199.0f;
			int length = (currentTournament.leaderBoard.segmentSpecificData.Length == 100 && currentTournament.leaderBoard.userSpecificData.rank > 100) ? currentTournament.leaderBoard.segmentSpecificData.Length + 1 : currentTournament.leaderBoard.segmentSpecificData.Length;
			scrollContentRect_ThisWeek.sizeDelta = new Vector2 (scrollContentRect_ThisWeek.sizeDelta.x, eachContentWidth_ThisWeek * length);
			lastScrollContentNo_ThisWeek = 0;
			scrollThisWeek_Lock = false;
			yield return 0;
		}

		/// <summary>
		/// A rank of 7 or better means the player is in the first screen, so the pinned row is
		/// hidden and parked at the bottom position. Rank 1 with at least 7 entries then shows it
		/// at the top position. Example: rank 1 with 10 entries is hidden and then shown at the
		/// top, rank 5 stays hidden, and rank 30 keeps the show argument.
		/// </summary>
		private void showUserSpecificPrefab (bool show)
		{
			tZone.userPrefabProfile.SetActive (show);
			if (currentTournament.leaderBoard.userSpecificData.rank <= 7) {
				tZone.userPrefabProfile.SetActive (false);
				//set to size - down
				tZone.userPrefabProfile.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (tZone.userPrefabProfile.transform.GetComponent<RectTransform> ().anchoredPosition.x, userProfileDownHeight);
			}
			if (currentTournament.leaderBoard.segmentSpecificData.Length >= 7 && currentTournament.leaderBoard.userSpecificData.rank == 1) {
				tZone.userPrefabProfile.SetActive (true);
				//set to size - up
				tZone.userPrefabProfile.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (tZone.userPrefabProfile.transform.GetComponent<RectTransform> ().anchoredPosition.x, userProfileUpperHeight);
			}
		}

		/// <summary>
		/// Only tab 0 changes currentTournament; other indexes keep the previous reference. An
		/// elapsedTime string that fails to parse leaves a zero span, which is below any positive
		/// cached value and so also triggers the previous-week request.
		/// </summary>
		private void InitiatePanelValues (int tournamentTypeIndex)
		{
			//set current tournament : show values and size
			if (tournamentTypeIndex == 0) {
				currentTournament = allTournaments_ThisWeek;
			}
			TimeSpan tournamentTimePassed = new TimeSpan ();
			TournamentTypeInfo tInfo = UIManager.Instance.getTournamentItemsData<TournamentTypeInfo> (tournamentDataRetType.tournamentTypeInfoM2G, tournamentTypeIndex);
			showPrizeTab (tInfo);
			try {
				tournamentTimePassed = TimeSpan.Parse (allTournaments_ThisWeek.elapsedTime);
			} catch (System.Exception) {
			}
			if (tournamentTimePassed.TotalSeconds < tournamentTimePassed_Cache) {
				GetPreviousWeekTournamentDashboard ();
			}
			tournamentTimePassed_Cache = tournamentTimePassed.TotalSeconds;
			// Fills the pinned player row when the response includes a user ID.
			if (currentTournament.leaderBoard.userSpecificData.userID != null) {
				tZone.userPrefabProfile.ResetBackgroundImages (true);
				StartCoroutine (tZone.userPrefabProfile.showValues_Prefab (0, currentTournament.leaderBoard.userSpecificData, currentTournament.leaderBoard.userSpecificData.rank));
			}
		}

		/// <summary>
		/// Switches both the this-week and last-week logo slots to one of two images, then gives
		/// both the icon at the tab index, so that index must be within TournamentIcons.
		/// </summary>
		void changeLogo (LogoType logoType, int tournamentTypeIndex)
		{
			if (logoType == LogoType.SchoolConf) {
				tZone.ScreenLogo = tZone.SchoolConf_Logo;
				tZone.SchoolConf_Logo.gameObject.SetActive (true);
				tZone.QualifiChamp_Logo.gameObject.SetActive (false);

				tZone.lastWeek.ScreenLogo = tZone.lastWeek.SchoolConf_Logo;
				tZone.lastWeek.SchoolConf_Logo.gameObject.SetActive (true);
				tZone.lastWeek.QualifiChamp_Logo.gameObject.SetActive (false);

			} else if (logoType == LogoType.QualiChamp) {
				tZone.ScreenLogo = tZone.QualifiChamp_Logo;
				tZone.SchoolConf_Logo.gameObject.SetActive (false);
				tZone.QualifiChamp_Logo.gameObject.SetActive (true);

				tZone.lastWeek.ScreenLogo = tZone.lastWeek.QualifiChamp_Logo;
				tZone.lastWeek.SchoolConf_Logo.gameObject.SetActive (false);
				tZone.lastWeek.QualifiChamp_Logo.gameObject.SetActive (true);
			}
			tZone.ScreenLogo.sprite = tZone.TournamentIcons [tournamentTypeIndex];
			tZone.lastWeek.ScreenLogo.sprite = tZone.TournamentIcons [tournamentTypeIndex];
		}

		/// <summary>
		/// Reads prize[i] for every prize tab slot, so the prize array must be at least as long as
		/// prizeTab. Percent ranges show "Top N%", others use designRange. Bag prizes show count,
		/// "x " and the bag name, with "S" appended when the count is above 1, for example 2 gives
		/// "2x " plus the name plus "S".
		/// </summary>
		void showPrizeTab (TournamentTypeInfo tInfo)
		{
			var l = tZone.prizeTab.Length;
			for (int i = 0; i < l; i++) {
				var bagString = tInfo.prize [i].winBag.ToString ();
				var positionString = (tInfo.prize [i].PositionRangeType == PositionRangeType.PERCENT) ? "Top " + tInfo.prize [i].maxRange + "%" : designRange (tInfo.prize [i].minRange, tInfo.prize [i].maxRange);

				if (tInfo.prize [i].prizeItem == ShopItemType.BAGS) {

					tZone.prizeTab [i].prizeAmount.text = tInfo.prize [i].bagCount.ToString () + "x " + tInfo.prize [i].bagName + ((tInfo.prize [i].bagCount <= 1) ? string.Empty : "S");
					tZone.prizeTab [i].prizeIcon.sprite = UIManager.Instance.gameUIManager.shopManager.sZone.bagsImages.BaseImages [Singleton<BagManager>.Instance.bagIndexFromString (bagString)];

				} else if (tInfo.prize [i].prizeItem == ShopItemType.CREDS) {

					tZone.prizeTab [i].prizeIcon.sprite = tZone.credImages;
					tZone.prizeTab [i].prizeAmount.text = tInfo.prize [i].currencyCount.ToString ();

				} else if (tInfo.prize [i].prizeItem == ShopItemType.DIAMONDS) {

					tZone.prizeTab [i].prizeIcon.sprite = tZone.DiamondImages;
					tZone.prizeTab [i].prizeAmount.text = tInfo.prize [i].currencyCount.ToString ();
				}

				tZone.prizeTab [i].position.text = positionString;
			}
		}

		/// <summary>
		/// Equal bounds give a single ordinal, such as 1 and 1 giving "1st". Otherwise both ends
		/// are joined, such as 2 and 3 giving "2nd - 3rd" and 4 and 10 giving "4th - 10th".
		/// </summary>
		string designRange (int min, int max)
		{
			string range = string.Empty;
			string postfix = string.Empty;
			int postfixCalcHelper=0;

			if (min == max) {
				postfixCalcHelper = Mathf.Min (4, max);
				number_Prefix sfx = (number_Prefix)(postfixCalcHelper);
				postfix = sfx.ToString ();
				range = max + postfix + string.Empty;

			} else {
				range = min + ((number_Prefix)Mathf.Min (4, min)).ToString () + " - " + max + ((number_Prefix)Mathf.Min (4, max)).ToString ();
			}
			return range;
		}

		void countTimer ()
		{
			allTournaments_ThisWeek.startTime = Convert.ToDateTime (DashboardManager.Instance.dashboardInfo.ServerTime);
			TimeSpan sinceStarted = Convert.ToDateTime (DashboardManager.Instance.dashboardInfo.ServerTime) - allTournaments_ThisWeek.startTime;
			double time = sinceStarted.TotalSeconds;
			timeElapsedInSecond = time;
		}

		/// <summary>
		/// Advances elapsed time by one second per call and shows the remainder as days, hours,
		/// minutes and seconds: 93784 seconds gives "1D 2H 3M 4S ". At zero or below it shows all
		/// zeros and restarts everything through resetAllData.
		/// </summary>
		void showTimer ()
		{
			timeElapsedInSecond++;
			double tournamentTimerRemaining = (m_tournamentRemainingTime_InSecond - timeElapsedInSecond);

			TimeSpan t = TimeSpan.FromSeconds (tournamentTimerRemaining);

			string tournamentTimerString = new StringBuilder ()
					.Append (t.Days)
					.Append ("D ")
					.Append (t.Hours)
					.Append ("H ")
					.Append (t.Minutes)
					.Append ("M ")
					.Append (t.Seconds)
					.Append ("S ")
					.ToString ();

			if (t.TotalSeconds > 0) {
				tZone.TournamentTimer.text = tournamentTimerString;
			} else {
				tournamentTimerString = new StringBuilder ()
						.Append (0)
						.Append ("D ")
						.Append (0)
						.Append ("H ")
						.Append (0)
						.Append ("M ")
						.Append (0)
						.Append ("S ")
						.ToString ();
				tZone.TournamentTimer.text = tournamentTimerString;
				resetAllData ();
			}
		}

		/// <summary>
		/// Cancels every Invoke on this component, including the dot animation and sound polling.
		/// It clears the flags before calling OnEnable and Start by hand, so OnEnable takes the
		/// first-enable path and Start makes the fresh dashboard request.
		/// </summary>
		public void resetAllData ()
		{
			CancelInvoke ();
			prefabsInitiated = false;
			scrollThisWeek_Lock = false;
			once = false;
			wasFromHome = true;
			timerOnce = false;
			Singleton<M2GManager>.Instance.m2gMapManager.resetM2GExceptUI (true);
			Singleton<M2GManager>.Instance.m2gMapManager.populateNodes ();
			StartEngine ();
			OnEnable ();
			Start ();
		}

		/// <summary>
		/// Out-of-range indexes return early and leave the row showing its previous values; the
		/// recycling code can ask for indexes past the data.
		/// </summary>
		void showValues (GameObject profilePrefab, int index, bool lastWeek = false)
		{
			if (lastWeek) {
				if (index > lastWeekTour.leaderBoard.segmentSpecificData.Length - 1 || index < 0) {
					return;
				}
				StartCoroutine (profilePrefab.GetComponent<TournamentPrefabManager> ().showValues_Prefab (index, lastWeekTour.leaderBoard.segmentSpecificData [index], lastWeekTour.leaderBoard.userSpecificData.rank));
			} else {
				if (index > currentTournament.leaderBoard.segmentSpecificData.Length - 1 || index < 0) {
					return;
				}
				StartCoroutine (profilePrefab.GetComponent<TournamentPrefabManager> ().showValues_Prefab (index, currentTournament.leaderBoard.segmentSpecificData [index], currentTournament.leaderBoard.userSpecificData.rank));
		
			}
		}

		/// <summary>
		/// Row height is the vertical gap between the first two children, and content height covers
		/// the rows beyond one screen. For example a 199 gap with 20 profiles gives 199 * (20 - 6)
		/// = 2786, and fewer than 6 profiles clamp to 0. After one frame the content y is reset to
		/// the top.
		/// </summary>
		IEnumerator IncreaseContentWindowHeight (int NoOfProfile, float prefabsInOneScreen = 6f)
		{
			var contentParent = tZone.scrollPanel.contentParent;
			var childAnchorposition = contentParent.transform.GetChild (0).GetComponent<RectTransform> ().anchoredPosition;
			var childHeight = Mathf.Abs (childAnchorposition.y - contentParent.transform.GetChild (1).GetComponent<RectTransform> ().anchoredPosition.y);
			var sizeY = ((childHeight) * ((NoOfProfile - prefabsInOneScreen)));
			sizeY = (sizeY >= 0)?sizeY:0;
			contentParent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (contentParent.GetComponent<RectTransform> ().sizeDelta.x, sizeY);
			yield return new WaitForEndOfFrame ();
			contentParent.GetComponent<RectTransform> ().localPosition = new Vector2 (contentParent.transform.localPosition.x, 0f);
		}

		/// <summary>
		/// Avatar touch rotation is turned off while the screen is shown and back on when it is
		/// hidden.
		/// </summary>
		public void toggleTournamentScreen (bool status)
		{
			tZone.TournamentScreen.SetActive (status);
			ChallengeManager.Instance.teamManager.setTouchToRotateAvatar (!status);
		}

		/// <summary>
		/// Turns the layout components back on so the next population can lay rows out again, and
		/// unloads the map sprite that OnEnable loaded.
		/// </summary>
		public void OnCancel ()
		{
			toggleTournamentScreen (false);
			AllListeners.Instance.tournamentListener.ForEach (x => x.OnTournamentWindowClosed ());
			tZone.scrollPanel.contentParent.GetComponent<ContentSizeFitter> ().enabled = true;
			tZone.scrollPanel.contentParent.GetComponent<GridLayoutGroup> ().enabled = true;
			tZone.resetZoneState ();
			Resources.UnloadAsset(tZone.mainMapImage.sprite);
			tZone.mainMapImage.sprite = null;
			Resources.UnloadUnusedAssets();
			GoogleAnalyticsManager.Instance.LogScreen ("M2G Home Screen");
		}
			
		/// <summary>
		/// Converts the content offset to a top row index at 199 per row. A jump of more than one
		/// row is cut to one row and the content is snapped there, for example from 12 to a
		/// computed 15 gives 13 at 2587. Past row 10 moving down, the first child is refilled with
		/// entry y + 10 and moved last, so y 11 fills entry 21 at -105 - 4179 = -4284. Moving up
		/// from row 9 on, the last child is refilled with entry y - 9 and moved first.
		/// </summary>
		public void OnScrollValueChanged ()
		{
			if (scrollThisWeek_Lock) {
				return;
			}
			scrollThisWeek_Lock = true;

			int y;
			Vector2 firstEntryPosition = scrollContentRect_ThisWeek.anchoredPosition;
			y = (int)(firstEntryPosition.y / eachContentWidth_ThisWeek);
			if (y != lastScrollContentNo_ThisWeek) {
				if (y >= 0 && Mathf.Abs (y - lastScrollContentNo_ThisWeek) > 1) {

					if (y > lastScrollContentNo_ThisWeek) {
						y = lastScrollContentNo_ThisWeek + 1;
					} else if (y <= lastScrollContentNo_ThisWeek) {
						y = lastScrollContentNo_ThisWeek - 1;
					}
					scrollContentRect_ThisWeek.anchoredPosition = new Vector2 (scrollContentRect_ThisWeek.anchoredPosition.x, y * eachContentWidth_ThisWeek);
				}
				if (y >= (maxItemInScreen + 4) && y > lastScrollContentNo_ThisWeek) {
					for (int j = 0; j < y - lastScrollContentNo_ThisWeek; j++) {

						var scrollContentNo = y + (maxItemInScreen + 4) + j * -1;
						GameObject profilePrefab = scrollContentRect_ThisWeek.transform.GetChild (0).gameObject;
						showValues (profilePrefab, scrollContentNo);
						profilePrefab.transform.SetAsLastSibling ();
						profilePrefab.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f, (-105.0f) - eachContentWidth_ThisWeek * scrollContentNo);
					}
				} else if (y >= (maxItemInScreen + 3) && y < lastScrollContentNo_ThisWeek) {
					for (int j = 0; j < lastScrollContentNo_ThisWeek - y; j++) {
						var scrollContentNo = y - (maxItemInScreen + 3) - j * -1;
						GameObject profilePrefab = scrollContentRect_ThisWeek.transform.GetChild (scrollContentRect_ThisWeek.transform.childCount - 1).gameObject;
						showValues (profilePrefab, scrollContentNo);
						profilePrefab.transform.SetAsFirstSibling ();
						profilePrefab.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f, (-105.0f) - eachContentWidth_ThisWeek * scrollContentNo);
					}
				}
				lastScrollContentNo_ThisWeek = y;
				// Pinned row for rank 30: at y 22 or less the player is below the window and
				// pinned at the bottom, at 29 or more they have scrolled past and are pinned at
				// the top, and between those the player's own list row is visible so the pin is
				// hidden.
				if (currentTournament.leaderBoard.segmentSpecificData.Length >= 7) {
					if (y <= (currentTournament.leaderBoard.userSpecificData.rank - 1) - 6 - (1)) {
						tZone.userPrefabProfile.SetActive (true);
						//set to size - down
						tZone.userPrefabProfile.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (tZone.userPrefabProfile.transform.GetComponent<RectTransform> ().anchoredPosition.x, userProfileDownHeight);
					} else if (y >= currentTournament.leaderBoard.userSpecificData.rank - 1) {
						tZone.userPrefabProfile.SetActive (true);
						//set to size - up

						tZone.userPrefabProfile.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (tZone.userPrefabProfile.transform.GetComponent<RectTransform> ().anchoredPosition.x, userProfileUpperHeight);
					} else {
						tZone.userPrefabProfile.SetActive (false);
					}
				}
			}
			scrollThisWeek_Lock = false;
		}

		/// <summary>
		/// Only the pinned row moves here, because the last-week list creates a row for every
		/// entry. The lower bound is rank minus 9, so rank 30 pins at the bottom up to y 21 and at
		/// the top from y 29.
		/// </summary>
		public void OnScrollValueChangedLastWeek ()
		{
			if (scrollLastWeek_Lock) {
				return;
			}
			scrollLastWeek_Lock = true;

			int y;
			Vector2 firstEntryPosition = scrollContentRect_LastWeek.anchoredPosition;
			y = (int)(firstEntryPosition.y / eachContentWidth_LastWeek);
			if (y != lastScrollContentNo_LastWeek) {
				lastScrollContentNo_LastWeek = y;
				if (lastWeekTour.leaderBoard.segmentSpecificData.Length >= 7) {
					if (y <= (lastWeekTour.leaderBoard.userSpecificData.rank - 1) - maxItemInScreen_LastWeek - 1) {
						tZone.lastWeek.userInfo.SetActive (true);
						//set to size - down
						tZone.lastWeek.userInfo.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (tZone.lastWeek.userInfo.transform.GetComponent<RectTransform> ().anchoredPosition.x, userProfileDownHeight_LastWeek);
					} else if (y >= lastWeekTour.leaderBoard.userSpecificData.rank - 1) {
						tZone.lastWeek.userInfo.SetActive (true);
						//set to size - up
						tZone.lastWeek.userInfo.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (tZone.lastWeek.userInfo.transform.GetComponent<RectTransform> ().anchoredPosition.x, userProfileUpperHeight_LastWeek);
					} else {
						tZone.lastWeek.userInfo.SetActive (false);	
					}
				}
			}
			scrollLastWeek_Lock = false;
		}

		public void OnLastWeekButtonClicked ()
		{
			GoogleAnalyticsManager.Instance.LogScreen ("M2G Tournament Last Week Results Screen");
			StartCoroutine (showLastWeekData ());
		}

		/// <summary>
		/// Holds the scroll lock while it rebuilds. With no entries it shows the "didn't play" text
		/// and stops. Otherwise it destroys old rows, creates one per entry with no cap, fills the
		/// pinned row, and after one frame freezes the layout and sizes the content as the
		/// this-week list does. Rank 8 or better hides the pin at the bottom position, and rank 1
		/// shows it at the top.
		/// </summary>
		IEnumerator showLastWeekData ()
		{
			scrollLastWeek_Lock = true;
			tZone.lastWeek.self.SetActive (true);
			lastWeekTour = null;
			lastWeekTour = allTournaments_PreviousWeek;

			if (lastWeekTour.leaderBoard.segmentSpecificData == null) {
				tZone.lastWeek.userInfo.gameObject.SetActive (false);
				tZone.lastWeek.notPartOfText.SetActive (true);
				tZone.lastWeek.userInfo.gameObject.SetActive (false);
				if (allTournaments_PreviousWeek.leaderBoard.segmentSpecificData == null) {
					tZone.lastWeek.notPartOfText.GetComponent<Text>().text = "You didn't play last week";
				}
				yield break;
			}
			int profileLength = lastWeekTour.leaderBoard.segmentSpecificData.Length;
			Transform contentParent = tZone.lastWeek.ScrollContent.transform;
			contentParent.DestroyChilds ();
			for (int i = 0; i < profileLength; i++) {
				GameObject profilePrefab = null;
				profilePrefab = Instantiate (tZone.scrollPanel.profilePrefabLastWeek) as GameObject;
				profilePrefab.transform.SetParent (contentParent, false);
				// Background reset runs only on prefabs that carry this component.
				if(profilePrefab.GetComponent<LeaderboardPlayerInfoManager>() != null)
				profilePrefab.GetComponent<LeaderboardPlayerInfoManager> ().ResetBackgroundImages (false);
				contentParent.GetChild (i).gameObject.SetActive (true);
				profilePrefab.transform.localScale = Vector3.one;
				StartCoroutine (profilePrefab.GetComponent<TournamentPrefabManager> ().showValues_Prefab (i, lastWeekTour.leaderBoard.segmentSpecificData [i], lastWeekTour.leaderBoard.userSpecificData.rank));
			}
			tZone.lastWeek.userInfo.gameObject.SetActive (true);
			StartCoroutine (tZone.lastWeek.userInfo.showValues_Prefab (0, lastWeekTour.leaderBoard.userSpecificData, lastWeekTour.leaderBoard.userSpecificData.rank));
			yield return new WaitForEndOfFrame ();
			tZone.lastWeek.ScrollContent.GetComponent<ContentSizeFitter> ().enabled = false;
			tZone.lastWeek.ScrollContent.GetComponent<GridLayoutGroup> ().enabled = false;
			eachContentWidth_LastWeek = 199.0f;
			int length = (lastWeekTour.leaderBoard.segmentSpecificData.Length == 100 && lastWeekTour.leaderBoard.userSpecificData.rank > 100) ? lastWeekTour.leaderBoard.segmentSpecificData.Length + 1 : lastWeekTour.leaderBoard.segmentSpecificData.Length;
			scrollContentRect_LastWeek.sizeDelta = new Vector2 (scrollContentRect_LastWeek.sizeDelta.x, eachContentWidth_LastWeek * length);
			lastScrollContentNo_LastWeek = 0;
			scrollLastWeek_Lock = false;

			//show
			if (lastWeekTour != null) {
				if (lastWeekTour.leaderBoard.userSpecificData.rank <= (maxItemInScreen_LastWeek + 1)) {
					tZone.lastWeek.userInfo.SetActive (false);
					tZone.lastWeek.userInfo.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (tZone.lastWeek.userInfo.transform.GetComponent<RectTransform> ().anchoredPosition.x, userProfileDownHeight_LastWeek);
				}
				if (lastWeekTour.leaderBoard.userSpecificData.rank == 1) {
					tZone.lastWeek.userInfo.SetActive (true);
					//set to size - up
					tZone.lastWeek.userInfo.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (tZone.lastWeek.userInfo.transform.GetComponent<RectTransform> ().anchoredPosition.x, userProfileUpperHeight_LastWeek);
				}
			}
			yield return 0;
		}

		/// <summary>
		/// Destroys the rows and restores layout and scroll position so the next open rebuilds from
		/// the top.
		/// </summary>
		public void OnCancelLastWeek ()
		{
			tZone.lastWeek.self.SetActive (false);
			tZone.lastWeek.notPartOfText.SetActive (false);
			tZone.lastWeek.ScrollContent.transform.DestroyChilds ();
			resetLastWeekContentRect ();
			GoogleAnalyticsManager.Instance.LogScreen ("M2G Leaderboard Screen");
		}

		void resetLastWeekContentRect ()
		{
			tZone.lastWeek.ScrollContent.GetComponent<ContentSizeFitter> ().enabled = true;
			tZone.lastWeek.ScrollContent.GetComponent<GridLayoutGroup> ().enabled = true;
			tZone.lastWeek.ScrollContent.GetComponent<RectTransform> ().anchoredPosition = initialPosLastWeekContentRect;
		}

		/// <summary>
		/// Hides the logo while the flag stays true, checking once per frame, then shows it and
		/// repopulates the last visited tab.
		/// </summary>
		IEnumerator OnNewUniversityEnrollment ()
		{
			tZone.ScreenLogo.SetActive (false);
			while (newUniversityEnrollInProgress) {
				yield return null;
			}
			tZone.ScreenLogo.SetActive (true);
			showTabOnOffSprites (lastVisitedTab);
		}

		/// <summary>
		/// FromJsonOverwrite changes only the fields present in the JSON and keeps the rest of the
		/// existing object; a non-empty league name is copied into the player's stats.
		/// </summary>
		public void saveLeagueName (string syncJsonResponse)
		{
			JsonUtility.FromJsonOverwrite (syncJsonResponse, allTournaments_ThisWeek);
			if (!string.IsNullOrEmpty (allTournaments_ThisWeek.leagueName)) {
				DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.leagueName = allTournaments_ThisWeek.leagueName;
			}
		}

		/// <summary>
		/// Parse errors are swallowed and a null result keeps the existing data. A successful parse
		/// swaps in a new object, which currentTournament sees only after InitiatePanelValues runs
		/// again.
		/// </summary>
		public void saveTournamentDashboard (string tournaJsonDashboard, bool thisWeekData)
		{
			AllM2GLeaderboardData tempAllM2GLeaderboard = null;
			try {
				tempAllM2GLeaderboard = JsonUtility.FromJson<AllM2GLeaderboardData>(tournaJsonDashboard);
			} catch (Exception) {
			}
			if (tempAllM2GLeaderboard == null)
				return;
			if (thisWeekData) {
				allTournaments_ThisWeek = tempAllM2GLeaderboard;
			} else {
				allTournaments_PreviousWeek = tempAllM2GLeaderboard;
			}
		}

		/// <summary>
		/// Opens a generic popup under the main canvas with the fixed info text and no heading.
		/// </summary>
		public void onInfoButtonClickedM2G ()
		{
			Transform canvas = UIManager.Instance.gameUIManager.mZone.canvas;
			Transform popup = Instantiate (UIManager.Instance.gameUIManager.mZone.popUpGeneric) as Transform;
			popup.transform.SetParentReset (canvas.transform);
			GenericPopUpZone popUpGeneric = popup.GetComponent<GenericPopUpZone> ();
			popUpGeneric.bodyText.text = GameConstants.LEADERBOARD_M2G_Info_Text;
			popUpGeneric.heading.text = string.Empty;
		}

		/// <summary>
		/// For tab 0 every " at" in the text gets the player's school ID after it. The heading is
		/// chosen by case-insensitive substring: conference becomes "world", qualifier "season",
		/// final "championship", for example "Conference Tournament" gives "world info". The new
		/// name is written back into the returned object.
		/// </summary>
		public void onInfoButtonClicked ()
		{
			Transform canvas = UIManager.Instance.gameUIManager.mZone.canvas;
			Transform popup = Instantiate (UIManager.Instance.gameUIManager.mZone.popUpGeneric) as Transform;
			popup.transform.SetParentReset (canvas.transform);
			GenericPopUpZone popUpGeneric = popup.GetComponent<GenericPopUpZone> ();

			TournamentTypeInfo tInfo = UIManager.Instance.getTournamentItemsData<TournamentTypeInfo> (tournamentDataRetType.tournamentTypeInfoM2G, tournamentIndex);
			string text = tInfo.tounamentPopUpInfo;
			if (tournamentIndex == 0) {
				string mText = text.Replace(" at", " at "+currentTournament.leaderBoard.userSpecificData.schoolID);
				popUpGeneric.bodyText.text = mText;
			} else {
				popUpGeneric.bodyText.text = tInfo.tounamentPopUpInfo;
			}

			string tType = tInfo.tournamentType.ToLower ();
			if (tType.Contains("conference")) {
				tInfo.tournamentType = "world";
			} else if (tType.Contains("qualifier")) {
				tInfo.tournamentType = "season";
			}else if(tType.Contains("final"))
			{
				tInfo.tournamentType = "championship";
			}
			popUpGeneric.heading.text = tInfo.tournamentType + " info";
		}

		/// <summary>
		/// Shows the loading screen and parks the pinned row at the bottom position until fresh
		/// data repopulates the list.
		/// </summary>
		public void OnUniversityChanged ()
		{
			showLoadingScreen (true);
			tZone.userPrefabProfile.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (tZone.userPrefabProfile.transform.GetComponent<RectTransform> ().anchoredPosition.x, userProfileDownHeight);
		}

		public void showLoadingScreen (bool show)
		{
			tZone.Loading_Screen.SetActive (show);
		}

		/// <summary>
		/// Sets the out parameter to the list content and moves it back to y zero so a refill
		/// starts at the top.
		/// </summary>
		void initializaContentPos (out Transform contentParent)
		{
			contentParent = tZone.scrollPanel.contentParent.transform;
			contentParent.GetComponent<RectTransform> ().localPosition = new Vector2 (contentParent.localPosition.x, 0f);
		}

		/// <summary>
		/// Only tab 0 counts entries; every other index yields 0, which brings up the empty-list
		/// message. A rank above zero shows the pinned row. The count is capped at blockThreshHold,
		/// so 100 entries give 20 rows.
		/// </summary>
		void getNoOfProfile (int tournamentTypeIndex, out int NoOfProfile)
		{
			NoOfProfile = 0;
			if (tournamentTypeIndex == 0) {
				if (allTournaments_ThisWeek.leaderBoard.segmentSpecificData != null) {
					NoOfProfile = allTournaments_ThisWeek.leaderBoard.segmentSpecificData.Length;
					if (allTournaments_ThisWeek.leaderBoard.userSpecificData.rank > 0) {
						showUserSpecificPrefab (true);
					} else {
						showUserSpecificPrefab (false);
					}
				} else {
					showUserSpecificPrefab (false);
				}
			}
			NoOfProfile = Mathf.Min (blockThreshHold, NoOfProfile);
		}
	}
}
