/*
 * Holds inspector references for the 3PC leaderboard panel: the heading and timer for the league
 * finish, a scroll panel, loaders and an OK button.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.tournament;

public class ThreePCLeaderboardZone : BZone {
	public Text leagueFinishHeading;
	public Text leagueFinishTimer;
	public GameObject mObj;	
	public TournamentZone.ScrollPanel scrollPanel;
	public GameObject circularLoader;
	public GameObject Loading_Screen;
	public Text Loding_IndicatorText;
	public BButton okButton;
	
	public override void resetZoneState ()
	{
	}
}
