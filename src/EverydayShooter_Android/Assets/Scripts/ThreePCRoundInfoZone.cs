/*
 * Shows one 3PC round in the rounds list: the round name, a qualification message, the user's
 * picture and four timer panels. Outside code chooses which panels show through showRoundStatus
 * and the show*Timer flags. It then keeps pushing time strings into the set* methods, which write
 * only while their flag is on. resetZoneState clears flags, texts and panels.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.data;
using com.quavovel.bball.manager;
using com.quavovel.bball.api;

public class ThreePCRoundInfoZone : BZone {
	public Text heading;
	
	/// <summary>
	/// Each TimerInfo pairs a panel object with its heading and countdown text.
	/// </summary>
	public TimerInfo resultWaitingInfo;
	
	public TimerInfo roundStartInfo;

	public TimerInfo roundEndInfo;

	public TimerInfo playWindowInfo;

	public Image Bg;

	public RawImage profilePic;

	public GameObject minScoreInfo;
	public GameObject qualifiedText;
	public GameObject notQualifiedObj;
	
	/// <summary>
	/// These flags gate the set* timer methods, so ticks for a timer that is switched off leave the
	/// text unchanged.
	/// </summary>
	bool currentEventTimerOn;
	bool nextEventTimerOn;
	bool waitingTimerOn;
	bool playWindowTimerOn;

	public Sprite activeBg;
	public Sprite inactiveBg;
	
	/// <summary>
	/// round is 1-based and indexes the rounds data at round-1. For round 2 of 3, the heading comes
	/// from entry 1 and the message names entry 2, the next round. The last round instead says the
	/// top half earns a prize.
	/// </summary>
	public void setValues(int round) {
		heading.text = Singleton<ItemsDataManager>.Instance.threePCParamsClass.getThreePCRoundsData()[round-1].roundName.ToUpper ();
		if (round == Singleton<ItemsDataManager>.Instance.threePCParamsClass.getThreePCRoundsData ().Length) {
			minScoreInfo.GetComponent<Text> ().text = "Finish in top 50% to earn a prize".ToUpper();
		} else {
			minScoreInfo.GetComponent<Text> ().text = "Finish in top 50% to qualify for " + Singleton<ItemsDataManager>.Instance.threePCParamsClass.getThreePCRoundsData()[round].roundName.ToUpper();
		}

		Bg.sprite = inactiveBg;
		// Copies the picture already loaded in the game UI's top panel.
		profilePic.texture = Singleton<UIManager>.Instance.gameUIManager.mZone.topPanel.ProPic.texture;
	}
	
	public void showCurrentEventTimer(bool status)
	{
		currentEventTimerOn = status;
	}
	
	public void showNextEventTimer(bool status)
	{
		nextEventTimerOn = status;
	}
	
	public void showWaitingTimer(bool status)
	{
		waitingTimerOn = status;
	}
	
	public void showPlayWindowTimer(bool status)
	{
		playWindowTimerOn = status;
	}

	/// <summary>
	/// Sets the visibility of the four timer panels and turns on the play-window flag along with
	/// its panel.
	/// </summary>
	public void showRoundStatus(bool roundStart, bool roundEnd, bool waitForResults, bool showPlayWindowTime)
	{
		roundStartInfo.mObj.SetActive(roundStart);
		roundEndInfo.mObj.SetActive (roundEnd);
		resultWaitingInfo.mObj.SetActive (waitForResults);
		playWindowInfo.mObj.SetActive (showPlayWindowTime);
		showPlayWindowTimer (showPlayWindowTime);
	}

	public void setActiveBg()
	{
		Bg.sprite = activeBg;
	}
	public void showProfilePic(bool show)
	{
		profilePic.SetActive (show);
	}

	public void showPlayerStatusInRound(bool showMinScore, bool showQualified, bool showNotQualified)
	{
		minScoreInfo.SetActive (showMinScore);
		qualifiedText.SetActive (showQualified);
		notQualifiedObj.SetActive (showNotQualified);
	}
	
	public void setCurrentEventStartTimer(string time)
	{
		if(currentEventTimerOn)
			roundStartInfo.timer.text = time;
	}
	
	/// <summary>
	/// The current event's end time also feeds the results-waiting panel.
	/// </summary>
	public void setCurrentEventEndTimer(string time)
	{
		if(currentEventTimerOn) {
			roundEndInfo.timer.text = time;
			resultWaitingInfo.timer.text = time;
		}
	}
	
	public void setNextEventStartTimer(string time)
	{
		if(nextEventTimerOn)
			roundStartInfo.timer.text = time;
	}
	
	public void setNextEventEndTimer(string time)
	{
		if(nextEventTimerOn)
			roundEndInfo.timer.text = time;
	}
	
	public void setPlayWindowTimer(string time)
	{
		if(playWindowTimerOn)
			playWindowInfo.timer.text = time;
	}
	
	/// <summary>
	/// Besides clearing flags, texts and panels, this shows only the minimum-score line, hides the
	/// picture and restores the inactive background.
	/// </summary>
	public override void resetZoneState ()
	{
		currentEventTimerOn = false;
		nextEventTimerOn = false;
		waitingTimerOn = false;
		playWindowTimerOn = false;
		resultWaitingInfo.timer.text = string.Empty;
		roundStartInfo.timer.text = string.Empty;
		roundEndInfo.timer.text = string.Empty;
		playWindowInfo.timer.text = string.Empty;
		
		resultWaitingInfo.mObj.SetActive (false);
		roundStartInfo.mObj.SetActive (false);
		roundEndInfo.mObj.SetActive (false);
		playWindowInfo.mObj.SetActive (false);

		showPlayerStatusInRound (true,false,false);
		showProfilePic (false);
		Bg.sprite = inactiveBg;
	}

	[Serializable]
	public struct TimerInfo{
		public GameObject mObj;
		public Text heading;
		public Text timer;
	}
}
