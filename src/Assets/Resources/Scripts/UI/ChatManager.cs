/*
 * Runs the in-match chat panel and the post-game rematch exchange. On first open it builds pages
 * of message buttons from the panel data, and selecting one shows it in the user's popup and, in
 * multiplayer, sends it to the rival. Rival messages arrive through GetRivalChatMessage, where the
 * text "Rematch" opens the rematch flow and "Not Now" is used as a refusal. The flags
 * hasRematchRequestReceived and hasRematchRequestSend, reset in OnEnable, decide how
 * RematchGotTimeout ends that flow. Dragging the button strip snaps it to one of two pages and
 * updates the page dots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.manager;
using com.quavovel.bball.achievement;
using com.quavovel.bball.listener;
using com.quavovel.bball.util;
using com.quavovel.bball.api;

public class ChatManager : Singleton<ChatManager>,IButtonClick,AudioChangeListener {
	private float margin =15;
	bool once, hasRematchRequestReceived, hasRematchRequestSend;

	[HideInInspector]
	private ChatZone _cZone;

	/// <summary>
	/// Looks up the ChatZone on this object on first use and caches it for later calls.
	/// </summary>
	public ChatZone cZone {
		get {
			if (_cZone == null) {
				_cZone = GetComponent<ChatZone> ();
			}
			return _cZone;
		}
	}
	public void AllListenerRemoved (Button button)
	{
	}
	float gameEndTime;

	/// <summary>
	/// Hides the list, stops audio callbacks and clears the selection highlight from every message
	/// button, so no button stays dimmed the next time the panel is shown.
	/// </summary>
	void OnDisable()
	{
		cZone.ScrollView.SetActive (false);
		Singleton<AllListeners>.Instance.Remove<AudioChangeListener>(Singleton<AllListeners>.Instance.audioChangeListeners,this);
		Transform content = cZone.scrollContent.transform;
		for (int i = 0; i < content.childCount; i++) {
			for (int j = 0; j < content.GetChild (i).childCount; j++) {
				content.GetChild (i).GetChild (j).GetComponent<Image> ().color = Color.white;
			}
		}
	}

	void OnEnable ()
	{
		cZone.resetZoneState ();
		hasRematchRequestReceived = false;
		hasRematchRequestSend = false;
		Singleton<AllListeners>.Instance.Add<AudioChangeListener>(Singleton<AllListeners>.Instance.audioChangeListeners,this);
		// This time starts the 7-second window in which a bot may accept a rematch.
		gameEndTime = Time.realtimeSinceStartup;
		cZone.ScrollView.GetComponentInChildren<ScrollRect> ().horizontalNormalizedPosition = 0.0f;
		cZone.chatHandle.sprite = cZone.chatOff;
		chatSentInThisGame = false;
	}
    
	public void RestartEngine () {
		cZone.resetZoneState ();
		if (BManager <GameManager>.Instance.gameType==GameType.BOT) {
			handleAIchat ();
		}
	}

	/// <summary>
	/// The draw uses the bot's chat probability: at 0.3, about three restarts in ten show a bot
	/// message. Invoke finds showAIchat by its name, so renaming that method would stop this.
	/// </summary>
	public void handleAIchat () {
		float chatProbability = Singleton<UIManager>.Instance.getBotData<float> (botDataRetType.chatProbability);
		float random = UnityEngine.Random.value;
		if (random <= chatProbability) {
			Invoke ("showAIchat", 2.5f);
		}
	}
	void showAIchat ()
	{
		int chatLength = Singleton<UIManager>.Instance.getPanelData <int> (panelDataRetType.chatLength);
		int chatIndex = UnityEngine.Random.Range (0, chatLength - 1);
		string chatText = Singleton<UIManager>.Instance.getPanelData <ChatArray>(panelDataRetType.chatInfoContainer, chatIndex).Text;
		showChatMessage (cZone.chatRival, chatText);
	}

	public void OnOpenChat (){
		cZone.ScrollView.gameObject.SetActive (!cZone.ScrollView.gameObject.activeSelf);
		if (cZone.ScrollView.gameObject.activeSelf) {
			cZone.chatHandle.sprite = cZone.chatOn;
		}else{
			cZone.chatHandle.sprite = cZone.chatOff;
		}
		selectchat ();
	}
	/// <summary>
	/// Maps the flat index num to a page and a slot, using the first page's child count for every
	/// page: with 6 buttons per page, num 8 gives page 1, slot 2.
	/// </summary>
	public void OnChatMessageSelected (int num){
		
		Transform contentHolder = cZone.scrollContent.transform;
		for (int i = 0; i < contentHolder.childCount; i++) {
			for (int j = 0; j < contentHolder.GetChild (i).childCount; j++) {
				contentHolder.GetChild (i).GetChild (j).GetComponent<Image> ().color = Color.white;
			}
		}

		int childNum = contentHolder.GetChild (0).childCount; 
		int ScrollParentNumber = num / childNum;
		int childno = num - (ScrollParentNumber * childNum);
		// Multiplying Color.white by 0.8 scales alpha as well, so the picked button is both grey
		// and partly transparent.
		cZone.scrollContent.transform.GetChild (ScrollParentNumber).transform.GetChild (childno).GetComponent<Image> ().color = Color.white * 0.8f;

		ChatArray chatInfo = Singleton<UIManager>.Instance.getPanelData <ChatArray>(panelDataRetType.chatInfoContainer,num);
		string chatMsg = chatInfo.Text;
		string moodMsg = Singleton<UIManager>.Instance.getPanelData <ChatArray>(panelDataRetType.chatInfoContainer,num).moodMsg;

		// The SendEmotes achievement is reported only for the first message of a game; OnEnable
		// clears the flag.
		if(!chatSentInThisGame)
        {
			Singleton<AllListeners>.Instance.achievementController.ForEach (x => {
				x.handleGameEndAchievements (InGameAchievements.SendEmotes);
			});
			chatSentInThisGame = true;
		}

		showChatMessage (cZone.chatUser, chatMsg);

		if (BManager <GameManager>.Instance.gameType==GameType.MULTIPLAYER) {
			sendChatMessageToRival (chatMsg);
		}
		AudioClip chatSound = Resources.Load (GameConstants.HAPPY_MOOD_SOUND) as AudioClip;
		Singleton<GameAudioManager>.Instance.moodMusic (chatSound);
	}

	public void OnSelfLeft ()
	{
		RematchButton_Disable ();
		RematchButton_Animate (false);
	}
	/// <summary>
	/// Only the exact text "Rematch" starts the rematch UI. It also listens for the next button
	/// press, which AnyButtonClicked treats as the answer. The message is shown in every case.
	/// </summary>
	public void GetRivalChatMessage (string message) {
		
		if (message == "Rematch") {
			hasRematchRequestReceived = true;
			RematchUIHandle (cZone.chatRival);
			RematchButton_Animate (true);
			ListenToButtonClick ();
		}
		showChatMessage (cZone.chatRival, message);
	}
	public void OnRematchChatSend ()
	{
		string chatMsg = "Rematch";
		showChatMessage (cZone.chatUser, chatMsg);
		RematchUIHandle (cZone.chatUser);
		RematchButton_Disable ();
		hasRematchRequestSend = true;
		// With exactly one human in the match data, the rival's answer is made locally by
		// handleBOTRematch instead of being sent.
		if (Singleton<SocketManager>.Instance.mpdata.Human.Count == 1) {
			StartCoroutine (handleBOTRematch());
		} else {
			sendChatMessageToRival (chatMsg);
		}
	}
	public void OnRematchYesClicked ()
	{
		BManager <GameManager>.Instance.OnRematch ();
			
	}
	public void OnRematchNoClicked ()
	{
		string chatMsg = "Not Now";
		showChatMessage (cZone.chatUser, chatMsg);
		sendChatMessageToRival (chatMsg);
	}
	public void OnRematchAccepted ()
	{
		cZone.chatRival.Chat_PopUpParent.SetActive (true);
		cZone.chatRival.Chat_PopUpText.text = "Let's Go";
		Singleton<UIManager>.Instance.gameUIManager.hudManager.HUDVisibility(true);
		Singleton<UIManager>.Instance.gameUIManager.hudManager.PlayHUDAnim ("HUD");
		Singleton<UIManager>.Instance.gameUIManager.gameEndManager.SetActive(false);
		Singleton<UIManager>.Instance.gameUIManager.mZone.setGameUI (false, false,false);
		Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.setTopHud.topHud.SetActive (true);
		Singleton<UIManager>.Instance.tournamentManager.SetActive (false);

	}
	/// <summary>
	/// A received request is declined by sending "Not Now" and closing both popups. Otherwise the
	/// rival is shown saying "Not Now", after 4.5 s if the user had asked and 2.5 s if not.
	/// </summary>
	public void RematchGotTimeout () {
		if (hasRematchRequestReceived) {
			string chatMsg = "Not Now";
			sendChatMessageToRival (chatMsg);
			cZone.chatUser.Chat_PopUpParent.SetActive (false);
			cZone.chatRival.Chat_PopUpParent.SetActive (false);
		} else if(hasRematchRequestSend){
            StartCoroutine (DelayTimeOutPopup(4.5f));
		} else {
			StartCoroutine (DelayTimeOutPopup(2.5f));
		}
	}
	/// <summary>
	/// After the wait it sets hasRematchRequestReceived and calls RematchGotTimeout again, which
	/// takes the first branch: it sends "Not Now" and closes both popups.
	/// </summary>
	IEnumerator DelayTimeOutPopup (float timeout)
	{
        GetRivalChatMessage("Not Now");
        yield return new WaitForSeconds (timeout);
		hasRematchRequestReceived = true;
		RematchGotTimeout ();
	}
	/// <summary>
	/// Handles only one click: the listener is removed first, and any button but the rematch button
	/// counts as a refusal.
	/// </summary>
	public void AnyButtonClicked (string buttonName)
	{
		Singleton<AllListeners>.Instance.Remove<IButtonClick>(Singleton<AllListeners>.Instance.anyButtonClickListener,this);
		if (buttonName != "REMATCH_Button") {
			RematchGotTimeout ();
		}
	}

	float dragStartTime;
	public void OnDragStarted ()
	{
		dragStartTime = Time.realtimeSinceStartup;
	}
	public void OnContentDragFinished ()
	{
		// StopAllCoroutines ends every coroutine on this component, including a pending
		// handleBOTRematch or DelayTimeOutPopup, not only an earlier snap.
		StopAllCoroutines ();
		ScrollRect SR = GetComponentInChildren<ScrollRect> ();
		StartCoroutine (MoveInMiddle (SR));
	}
	float lasthoriNormlzPos;
	/// <summary>
	/// Snaps the two-page strip to position 0 or 1. Moving at least 0.05 since the last snap picks
	/// the page in the drag direction. A drag of 0.5 s or more instead goes to the nearest page
	/// over 40 frames, and a shorter one takes 25. Example: from 0.3 on a quick forward drag,
	/// target 1 and increase 0.028; the loop runs 26 times, reaching 1.028, then the end check sets
	/// it to 1.
	/// </summary>
	IEnumerator MoveInMiddle (ScrollRect SR)
	{
		int target = Mathf.RoundToInt(SR.horizontalNormalizedPosition);
		float step=0;


		if (Mathf.Abs(SR.horizontalNormalizedPosition - lasthoriNormlzPos) >= 0.05f)  // dont animate when only touched
		{
			if (SR.horizontalNormalizedPosition - lasthoriNormlzPos > 0)  // forward dragging
			{
				target = 1;
			}
			else if (SR.horizontalNormalizedPosition - lasthoriNormlzPos < 0) // backward dragging
			{
				target = 0;
			}
		}

		// A slow drag overrides the direction choice made above and rounds to the nearer page.
		if ((Time.realtimeSinceStartup - dragStartTime) >= 0.5f)
		{
			target = Mathf.RoundToInt(SR.horizontalNormalizedPosition);
			step = 40;
		}
		else
		{
			step = 25;
		}

		float increase = (Mathf.RoundToInt(target) - SR.horizontalNormalizedPosition) / step;

		// Counting step down through 0 runs the loop step + 1 times, so it overshoots by one
		// increase, which the checks below correct.
		while (step >= 0)
		{
			SR.horizontalNormalizedPosition += increase;
			lasthoriNormlzPos = SR.horizontalNormalizedPosition;
			step--;
			yield return 0;
		}
		if (SR.horizontalNormalizedPosition < 0.5)
			SR.horizontalNormalizedPosition = 0;
		else if (SR.horizontalNormalizedPosition >= 0.5)
			SR.horizontalNormalizedPosition = 1;
		for (int i = 0; i < cZone.dots.Length; i++)  // to set all dots off initially
		{
			cZone.dots [i].sprite = cZone.dotOff;
		}
		if (SR.horizontalNormalizedPosition <= 0.5f)
			cZone.dots [0].sprite = cZone.dotOn;

		else
			cZone.dots [1].sprite = cZone.dotOn;

	}
	/// <summary>
	/// The buttons are built only on the first open, since once is never reset, even by OnEnable.
	/// </summary>
	void selectchat ()
	{
		if (!once) {
			once = true;
			GameObject chatPreafb = cZone.chatPrefab;
			int chatLength = Singleton<UIManager>.Instance.getPanelData<int>(panelDataRetType.chatLength);
			InstantiatePrefabs(chatLength,chatPreafb);
		}
	}
	int panelCount;
	void InstantiatePrefabs(int chatCount,GameObject chatPreafb)  //Instantiate the total number of Prefabs as per requirement
	{
		// Pages needed for the message count: 14 messages on a prefab with 6 children give 3
		// pages, and the last page hides its slots for indexes 14 to 17.
		panelCount = Mathf.CeilToInt ((float)chatCount /  (float) chatPreafb.transform.childCount);
		for (int i = 0; i < panelCount; i++) 
		{
			GameObject Obj = Instantiate(chatPreafb) as GameObject;
			Obj.transform.SetParent (cZone.ScrollParent.transform,false);
			for (int j = 0; j < Obj.transform.childCount; j++) {

				int childIndex = i * chatPreafb.transform.childCount + j;
				if (childIndex < chatCount)
				{
					// Each visible child gets its global message index, which it later passes back
					// to OnChatMessageSelected.
					showChatSpecificValues(Obj.transform.GetChild (j).gameObject, ((i) * chatPreafb.transform.childCount + j));
				}
				else
				{
					Obj.transform.GetChild (j).gameObject.SetActive (false);
				}

			}

			if (i < chatCount - 1)
			{
				RepositionScrollContent (Obj);
			}
		}

	}
	void showChatSpecificValues(GameObject chatPefab,int count)
	{
		chatPefab.GetComponent<ChatPrefabManager> ().showValues(count);
	}
	float ScrollParentStartX;
	float ScrollParentWidth;
	/// <summary>
	/// Turning the popup off and then on makes it go through disabling and enabling again, even
	/// when it is already showing, before the new text is set.
	/// </summary>
	void showChatMessage (ChatZone.chatPopUp chatPerson, string message) {
		chatPerson.Chat_PopUpParent.SetActive (false);
		chatPerson.Chat_PopUpParent.SetActive (true);
		chatPerson.Chat_PopUpText.text = message;
	}
	void sendChatMessageToRival (string message) {
		BManager <GameManager>.Instance.onChatMessage (message);
	}
		
	private void AddInScript(GameObject Obj,int count)
	{
			Obj.transform.SetParent (cZone.ScrollParent.transform,false);
	}

	/// <summary>
	/// Hides the message list and the chat handle so only the rematch popups stay, and shakes the
	/// popup of the person who asked.
	/// </summary>
	void RematchUIHandle (ChatZone.chatPopUp chatPerson)
	{
		cZone.ChatSelectionPanel.SetActive (false);
		chatPerson.Chat_PopUpParent.GetComponent <Animator> ().SetTrigger ("PopVibrate");
		Singleton<UIManager>.Instance.gameUIManager.gameEndManager.mZone.ChatHandle.SetActive (false);
	}
	void RematchButton_Disable () {
		cZone.RematchButton.gameObject.SetActive (false);
	}
	void RematchButton_Animate (bool animate) {
		if (animate) {
			cZone.RematchButton.GetComponent<Animator> ().enabled = true;
		} else {
			cZone.RematchButton.GetComponent<Animator> ().enabled = false;
			cZone.RematchButton.transform.localScale = Vector3.one;
		}
	}
	void ListenToButtonClick ()
	{
		Singleton<AllListeners>.Instance.Add<IButtonClick>(Singleton<AllListeners>.Instance.anyButtonClickListener,this);
	}
	bool chatSentInThisGame = false;
	int numberCache;
	/// <summary>
	/// After 3 s the bot accepts only if no rematch has yet been counted and the answer comes
	/// within 7 s of gameEndTime. Random.Range(0, 10) gives 0 to 9, so the base chance of 5 accepts
	/// on 6 values in ten. A close game, with the scores within 7 and both at least 10, raises it
	/// to 7, which accepts on 8 values.
	/// </summary>
	IEnumerator handleBOTRematch ()
	{
		yield return new WaitForSeconds (3);
		int chance = UnityEngine.Random.Range (0, 10);
		int m_Chance = 5;
		if (Mathf.Abs (ScoreManager.Instance.scoreInfoUser.score - ScoreManager.Instance.scoreInfoRival.score) <= 7 && ScoreManager.Instance.scoreInfoUser.score >= 10 && ScoreManager.Instance.scoreInfoRival.score >= 10) {
			m_Chance = 7;
		}
		if (BManager <GameManager>.Instance.rematchCount < 1 && chance <= m_Chance && (Time.realtimeSinceStartup - gameEndTime) <= 7) {
			// Copies the user's Elo rating into the first human entry before the bot rematch
			// starts.
			SocketManager.Instance.mpdata.Human [0].ER = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.EloRating;
			BManager <GameManager>.Instance.StartRematch_BOT ();
		} else {
			GetRivalChatMessage ("Not Now");
			cZone.chatUser.Chat_PopUpParent.SetActive (false);
		}
	}

	void Reposition (GameObject Obj,int count)
	{
	}
	void RepositionScrollContent (GameObject Obj)
	{
	}
	public void setVolume()
	{
		Singleton<GameAudioManager>.Instance.getSoundVolume();
	}
}
