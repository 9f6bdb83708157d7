/*
 * Drives the end-of-match result screen from fields wired in the Inspector. showGameEndPanel is
 * the entry point: it re-enables rematch and chat, picks which match buttons show and what they
 * say, chooses the centre button and hides the credit rows. changeBG styles the background by
 * around-the-world mode, and OnDisable puts the credit rows back when the object is deactivated.
 * Chat state lives on ChatManager.Instance.cZone, so this zone also changes another zone's
 * objects.
 */
using UnityEngine;
using com.quavovel.util;
using UnityEngine.UI;
using System;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using com.quavovel.bball.play.manager;

public class GameEndZone : BZone 
{
	[System.Serializable]
	public class ResultScreen
	{
		public GameObject background;
		public GameObject foreground;
		public GameObject middleLayer;
		public Color m2gBgColor;
		public Color normalBgColor;
		public GameObject normalMatchBg;
		public GameObject m2gMatchBg;
		public Image bg;

		[System.Serializable]
		public struct PlayerData
		{
			public Text name;
			public Text univName;
			public Text level;
			public Text score;
			public Image univLogo;
			public Image univColor;
			public RawImage proPic;
			public GameObject userBallInfo;
			public GameObject crown;
			public GameObject winnerText;
			public UIPlayTween imageTweenObj;
			public UIPlayTween winnerTweenObj;
		}
		public PlayerData userNode;
		public PlayerData rivalNode;

		public GameObject userWonUI;
		public GameObject rivalWonUI;

		public GameObject userSpotLight;
		public GameObject rivalSpotLight;

		public GameObject youWonText;
		public GameObject youLoseText;

		public GameObject bagInfo;
		public Text bagName;
		public Image bagImage;

		public GameObject dividerUpperBlock_Space;
		public GameObject dividerUpperBlock_NoSpace;
		public GameObject dividerLowerBlock;
		public Text credAmount;
		public Text xpAmount;
		public Image XP_ProgressBar;
		public GameObject homePanel;
		public GameObject credImage;
		public GameObject credEarnedText;
		public GameObject credLostText;
		public UnityEngine.UI.Button homeButton;
		public GameObject bestScore;
		public UIPlayTween newMatchTween;
		public UIPlayTween rematchTween;
		public GameObject[] rarityLines;
	}

	public GameObject gameEndScreen, TryOutCourtPanel;
	public GameObject rematch_button;
	public Transform xpAnimationStartPos, xpAnimationEndPos;

	public GameObject xpText,CredAdditionVFX_GameEnd;
	public GameObject GameEndPlayerInfo;
	public GameObject GameEndRivalInfo;
	public GameObject ButtonPanels;
	public GameObject ChatHandle;
	public GameObject NewMatchButton1;
	public GameObject NewMatchCenterButton;
	public GameObject PlayAgainCenterButton;
	public ResultScreen resultScreen;
	
	#region BZone implemntation
	public override void resetZoneState()
	{

	}
	#endregion

	public void showGameEndPanel(bool newMatch, bool rematch, bool chat, bool newMatchCenter, int isWin) 
	{
		// Runs first so the rematch and chat buttons are interactable again, whatever an earlier
		// call with false left them as.
		ChangeRematchAndChatStatus(true);

		rematch_button.SetActive(rematch);
		NewMatchButton1.SetActive(newMatch);

		// Each button's label is the Text on its first child; if that child has no Text,
		// GetComponent returns null and setting text throws.
		if(ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY)
		{
			NewMatchButton1.transform.GetChild(0).GetComponent<Text>().text = "NEXT MATCH";
			NewMatchCenterButton.transform.GetChild(0).GetComponent<Text>().text = "NEXT MATCH";
		}
		else
		{
			NewMatchButton1.transform.GetChild(0).GetComponent<Text>().text = "NEW MATCH";
			NewMatchCenterButton.transform.GetChild(0).GetComponent<Text>().text = "NEW MATCH";
		}
		ChatManager.Instance.cZone.chatHandle.transform.parent.SetActive(chat);
		
		// With newMatchCenter false both centre buttons are hidden; otherwise exactly one of them
		// is shown.
		if (newMatchCenter) {
			setNewMatchCenterButton (isWin);
		} else {
			NewMatchCenterButton.SetActive (false);
			PlayAgainCenterButton.SetActive (false);
		}
		// Hides the credit and divider rows and shows the home panel; OnDisable reverses this.
		showMatchResultText (false);

		// Both tweens depend only on newMatch, not on the rematch flag.
		if (newMatch) {
			resultScreen.newMatchTween.Play (true);
			resultScreen.rematchTween.Play (true);
		}
	}

	public void changeBG()
	{
		// Both backgrounds are switched off first so exactly one is active after the branch below.
		resultScreen.normalMatchBg.SetActive(false);
		resultScreen.m2gMatchBg.SetActive(false);

		if (ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY)
		{
			resultScreen.bg.color = resultScreen.m2gBgColor;
			resultScreen.m2gMatchBg.SetActive(true);
		}
		else
		{
			resultScreen.bg.color = resultScreen.normalBgColor;
			resultScreen.normalMatchBg.SetActive(true);
		}
	}

	/// <summary>
	/// Defaults to false, which disables both buttons.
	/// </summary>
	public void ChangeRematchAndChatStatus(bool isInteractable = false)
	{
		rematch_button.GetComponent<BButton>().interactable = isInteractable;
		ChatManager.Instance.cZone.chatHandle.GetComponent<BButton>().interactable = isInteractable;
		// Only the disabling path swaps the chat sprite to chatOff and hides ChatSelectionPanel;
		// passing true restores neither.
		if(isInteractable==false)
		{
			ChatManager.Instance.cZone.chatHandle.sprite = ChatManager.Instance.cZone.chatOff;
			ChatManager.Instance.cZone.ChatSelectionPanel.SetActive(isInteractable);
		}
	}

	public override void setAvatarAndCamAttributes()
	{	
		ChallengeManager.Instance.uiAvatarRuleManager.setAvatarAndCameraAttributes(this); 
	}
	
	/// <summary>
	/// Unity calls OnDisable when this component is disabled or its object becomes inactive.
	/// </summary>
	void OnDisable()
	{
		// activeSelf is false only when this object itself was deactivated; disabling just the
		// component, or deactivating a parent, leaves it true and skips the restore.
		if(!this.gameObject.activeSelf)
		{
			showMatchResultText(true);
		}
	}

	void setNewMatchCenterButton(int isWin)
	{
		// Example: in MARCH_TO_GLORY with isWin 0, PlayAgainCenterButton shows; with isWin 1, or
		// in any other mode, NewMatchCenterButton shows.
		if(ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY && isWin == 0) {
			NewMatchCenterButton.SetActive (false);
			PlayAgainCenterButton.SetActive (true);
		} else {
			NewMatchCenterButton.SetActive (true);
			PlayAgainCenterButton.SetActive (false);
		}
	}

	public void showMatchResultText(bool show)
	{
		// show true displays the divider, credit amount, credit icon and both the earned and lost
		// texts, and hides homePanel; false does the opposite.
		resultScreen.dividerLowerBlock.SetActive(show);
		resultScreen.credAmount.SetActive(show);
		resultScreen.credImage.SetActive(show);
		resultScreen.credEarnedText.SetActive(show);
		resultScreen.credLostText.SetActive(show);
		resultScreen.homePanel.SetActive(!show);
	}

	void StartAnimation()
	{
		// Calls Play(true) on the UIPlayTween of the foreground, the background and both won
		// panels; each of these objects must carry that component.
		resultScreen.foreground.GetComponent<UIPlayTween>().Play(true);
		resultScreen.background.GetComponent<UIPlayTween>().Play(true);
		resultScreen.userWonUI.GetComponent<UIPlayTween>().Play(true);
		resultScreen.rivalWonUI.GetComponent<UIPlayTween>().Play(true);
	}

	void resetTweenGroup()
	{
		// Each target is moved back to its TweenPosition from value, so a replayed tween begins at
		// its starting point; toPos holds that from value.
		Vector3 toPos = resultScreen.foreground.GetComponent<UIPlayTween>().tweenTarget.GetComponent<TweenPosition>().from;
		resultScreen.foreground.GetComponent<UIPlayTween>().tweenTarget.transform.localPosition = toPos;

		toPos = resultScreen.background.GetComponent<UIPlayTween>().tweenTarget.GetComponent<TweenPosition>().from;
		resultScreen.background.GetComponent<UIPlayTween>().tweenTarget.transform.localPosition = toPos;

		toPos = resultScreen.youWonText.GetComponent<TweenPosition>().from;
		resultScreen.youWonText.transform.localPosition = toPos;

		toPos = resultScreen.youLoseText.GetComponent<TweenPosition>().from;
		resultScreen.youLoseText.transform.localPosition = toPos;
	}
}
