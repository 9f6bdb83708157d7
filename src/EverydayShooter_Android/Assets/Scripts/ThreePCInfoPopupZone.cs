/*
 * Holds inspector references for the 3PC info popup: a rules panel, a rounds panel with tab
 * buttons, a prizes panel and a loader. The only behaviour is tab highlighting. activeBtn first
 * returns both tabs to their plain look, then highlights the chosen one, so exactly one tab looks
 * selected.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.tournament;


public class ThreePCInfoPopupZone : BZone {

	public RulePanel rulePanel;
	public RoundsInfoPanel roundInfoPanel;
	public PrizePanel prizePanel;
	public GameObject loader;
	public Text loaderIndicator;

	void resetBtnImages ()
	{
		roundInfoPanel.tabBtn.roundsBtnBg.SetActive (false);
		roundInfoPanel.tabBtn.prizesBtnBg.SetActive (false);

		roundInfoPanel.tabBtn.roundsText.SetActive (true);
		roundInfoPanel.tabBtn.prizesText.SetActive (true);
	}

	/// <summary>
	/// true highlights the rounds tab and false the prizes tab. The selected tab shows its
	/// background and hides its plain label.
	/// </summary>
	public void activeBtn(bool roundTabOpen)
	{
		resetBtnImages ();
		if (roundTabOpen) {
			roundInfoPanel.tabBtn.roundsBtnBg.SetActive (true);
			roundInfoPanel.tabBtn.roundsText.SetActive (false);
		}
		else {
			roundInfoPanel.tabBtn.prizesBtnBg.SetActive (true);
			roundInfoPanel.tabBtn.prizesText.SetActive (false);
		}
	}

	public override void resetZoneState ()
	{
		
	}
	
	/// <summary>
	/// Serializable so the Unity inspector can show and save these nested fields on the zone.
	/// </summary>
	[System.Serializable]
	public struct RulePanel
	{
		public GameObject mObj;
		public TweenRotation tweenObj;
		public Button button_Continue;
		public Button button_Locked;
	}
	
	[System.Serializable]
	public struct RoundsInfoPanel
	{
		public GameObject mObj;
		public TweenRotation tweenObj;
		public RoundInfoTab tabBtn;
		public Text disabledButtonText;
		public GameObject enabledPlayBtn;
		public GameObject disabledPlayBtn;
		public GameObject continueBtn;
		public GameObject roundInfoPrefab;
		public GameObject scrollViewContent;
		public GameObject bottomPanel;
		public GameObject middlePanel;

		public GameObject prizeRoundsBtnContainer;
		public GameObject congratzContainer;
	}

	/// <summary>
	/// Each tab pairs a highlight background with a plain label, and only the selected tab shows
	/// its background.
	/// </summary>
	[System.Serializable]
	public struct RoundInfoTab
	{
		public Transform roundsBtnBg;
		public Transform prizesBtnBg;
		public GameObject roundsText;
		public GameObject prizesText;
	}
	
	[System.Serializable]
	public struct PrizePanel
	{
		public GameObject mObj;
		public TournamentZone.ScrollPanel scrollPanel;
	}
}
