/*
 * Shows the league promotion or demotion sequence at most once for each previous league.
 * checkForLeaguePromotionPopUp starts a coroutine that waits until the tournament manager reports
 * the current week's data as loaded. It then maps the current and old division names to indexes in
 * the tournament league data. It returns early for a first-time player or when the popup was
 * already recorded for this previous league ID. Otherwise it records the ID, raises the reward
 * manager's promotion flag, opens the league-completed division view and passes both indexes to
 * PromoteOrDemoteDivision.
 */
using UnityEngine;
using System.Collections;
using com.quavovel.bball.tournament;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.api;
using com.quavovel.bball.util;

public class LeaguePromotionPopUpController : Singleton<LeaguePromotionPopUpController>
{
	private int oldDivisionIndex= -1;
	private int currentDivisionIndex= -1;

    public void checkForLeaguePromotionPopUp()
    {
        StartCoroutine(showLeaguePromotionPopUp());
    }

    private IEnumerator showLeaguePromotionPopUp()
    {
        // Polls once per frame, because the division lookup below reads the tournament data.
        while (!UIManager.Instance.tournamentManager.currentWeekDataLoaded)
        {
            yield return null;
        }

		initializeDivisionIndex ();
        //first time user automatically in iron league, so reset this
        bool userInLeagueForFirstTime=(DashboardManager.Instance.dashboardInfo.UserProfileData.UserGameData.BestDivision.CompareTo(" ")==0);
        int oldLeagueID = DashboardManager.Instance.dashboardInfo.previousLeagueID;
        // A BestDivision equal to a single space counts as a first time in a league; either that
        // or an already recorded previous league ID ends the coroutine with no popup.
        if (PlayerPrefs.GetInt("PopUPShownForLeagueId", -1) == oldLeagueID || userInLeagueForFirstTime)
        {
            yield break;
        }
        // Saved before anything is shown, so a later call for the same previous league stops at
        // the check above.
        PlayerPrefs.SetInt("PopUPShownForLeagueId", oldLeagueID);

		TournamentRewardManager.Instance.LEAGUE_PROMOTION_InAction = true;

		UIManager.Instance.tournamentManager.ShowDivisionOnly(DivisionOnlyPlaces.LEAGUE_COMPLETED, delegate(bool firstTime) {

		});


		// The current index comes first and the old index second; either one is -1 if its name is
		// missing from the league data.
		StartCoroutine(UIManager.Instance.tournamentManager.PromoteOrDemoteDivision(currentDivisionIndex,oldDivisionIndex));
    }


	private void initializeDivisionIndex(){
		currentDivisionIndex=	getDivisionIndex(DashboardManager.Instance.dashboardInfo.Division);
		oldDivisionIndex=	getDivisionIndex(DashboardManager.Instance.dashboardInfo.OldDivision);
	}
	
	/// <summary>
	/// Returns the position of the first league whose nameFromServer compares equal to division, or
	/// -1 when none matches.
	/// </summary>
	private int getDivisionIndex(string division){
		LeagueInfo []leagueInfo=UIManager.Instance.getTournamentItemsData<LeagueInfo[]>(tournamentDataRetType.tournamentLeagueWholeData,0);
		int index=-1;
		for(int counter=0;counter<leagueInfo.Length;counter++){
			if(division.CompareTo(leagueInfo[counter].nameFromServer)==0){
				index=counter;
				break;
			}
		}
		return index;
	}
}
