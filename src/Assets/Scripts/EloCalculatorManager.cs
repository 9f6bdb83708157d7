/*
 * Updates the user's Elo rating after a match by listening for game results. Once startEngine
 * registers it, a win or loss callback records the outcome in user_win and calls calculateElo.
 * That reads both current ratings and runs the Elo steps in order: transformed ratings, expected
 * score shares, configured game scores, then new ratings scaled by a K-factor taken from
 * configured rating bands. The new user rating may be synced to the dashboard server and is then
 * written into the profile stats, while GameManager's session total is adjusted along the way.
 */
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.listener;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;
using UnityEngine.Events;

public class EloCalculatorManager : Singleton<EloCalculatorManager>, IGameResultStatus
{
	/// <summary>
	/// Set by OnUserWin or OnUserLoose before each calculation. SetGameScore and SetEloRatingScore
	/// read it, so the calculation has to run after one of those callbacks.
	/// </summary>
	private bool user_win;

	public void calculate_N_IncreaseElo(float eloUser, float eloRival, ScoreBoardInfo userScoreboard, ScoreBoardInfo rivalScoreboard)
	{
		float transformedRating_User = 0f;
		float transformedRating_Rival = 0f;
		float expectedScoreRatio_User = 0f;
		float expectedScoreRatio_Rival = 0f;
		float gameScore_User = 0f;
		float gameScore_Rival = 0f;
		float eloRating_User = 0f;
		float eloRating_Rival = 0f;
		ComputeTransformedRating(eloUser, eloRival, out transformedRating_User, out transformedRating_Rival);
		CalculateExpectedScoreRatio(transformedRating_User, transformedRating_Rival, out expectedScoreRatio_User, out expectedScoreRatio_Rival);
		SetGameScore(out gameScore_User, out gameScore_Rival);
		SetEloRatingScore(eloUser, eloRival, expectedScoreRatio_User, expectedScoreRatio_Rival, gameScore_User, gameScore_Rival, out eloRating_User, out eloRating_Rival);
		// The result goes to the server only when the local player ID is 0 or the rival has left.
		// The local profile is updated either way.
		if (BManager<GameManager>.Instance.getPlayerID() == 0 || BManager<GameManager>.Instance.isRivalOutOfGame)
		{
			Singleton<DashboardManager>.Instance.SyncMatchDetails_End(userScoreboard, rivalScoreboard, eloRating_User, eloRating_Rival, false, BManager<GameManager>.Instance.isRivalOutOfGame, delegate(string result)
			{
			});
		}
		IncreaseElo(eloRating_User);
	}

	private void ComputeTransformedRating(float eloUser, float eloRival, out float transformedRating_User, out float transformedRating_Rival)
	{
		// 10^(R/400): for example, 1200 gives 10^3 = 1000 and 1600 gives 10^4 = 10000.
		transformedRating_User = Mathf.Pow(10f, eloUser / 400f);
		transformedRating_Rival = Mathf.Pow(10f, eloRival / 400f);
	}

	private void CalculateExpectedScoreRatio(float transformedRating_User, float transformedRating_Rival, out float expectedScoreRatio_User, out float expectedScoreRatio_Rival)
	{
		// Each side's share of the summed transformed ratings, so the two expectations add up to
		// 1. With 1000 and 10000 the user expects about 0.09 and the rival about 0.91.
		expectedScoreRatio_User = transformedRating_User / (transformedRating_User + transformedRating_Rival);
		expectedScoreRatio_Rival = transformedRating_Rival / (transformedRating_User + transformedRating_Rival);
	}

	private void SetGameScore(out float gameScore_User, out float gameScore_Rival)
	{
		EloScore eloData = getEloData<EloScore>(eloDataRetType.eloScoreInfoContainer);
		gameScore_User = ((!user_win) ? eloData.LooseScore : eloData.WinScore);
		gameScore_Rival = ((!user_win) ? eloData.WinScore : eloData.LooseScore);
	}

	private void SetEloRatingScore(float eloUser, float eloRival, float expectedScoreRatio_User, float expectedScoreRatio_Rival, float gameScore_User, float gameScore_Rival, out float eloRating_User, out float eloRating_Rival)
	{
		// Elo step K*(S-E), multiplied by 1+K/100 for the winner and 1-K/100 for the loser. With K
		// 20, equal ratings (E 0.5) and a game score of 1, a 1200 winner gains 20*0.5*1.2 = 12.
		// With a score of 0, a 1200 loser drops 20*0.5*0.8 = 8.
		eloRating_User = eloUser + (float)get_Kfactor(eloUser) * (gameScore_User - expectedScoreRatio_User) * (1f + (float)((!user_win) ? (-1) : 1) * ((float)get_Kfactor(eloUser) / 100f));
		eloRating_Rival = eloRival + (float)get_Kfactor(eloRival) * (gameScore_Rival - expectedScoreRatio_Rival) * (1f + (float)((!user_win) ? 1 : (-1)) * ((float)get_Kfactor(eloRival) / 100f));
		// Only the user's rating is floored at 0. The rival's value is not clamped.
		eloRating_User = ((!(eloRating_User < 0f)) ? eloRating_User : 0f);
		int lastPlayedArena = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
		int sessionEloWin = Singleton<UIManager>.Instance.getBotData<BotPerGameData>(botDataRetType.botEloPerGameInfoContainer, lastPlayedArena).sessionEloWin;
		int sessionEloLose = Singleton<UIManager>.Instance.getBotData<BotPerGameData>(botDataRetType.botEloPerGameInfoContainer, lastPlayedArena).sessionEloLose;
		// Both ratings are truncated to int before subtracting, then the arena's per-game win or
		// loss bonus from the bot data is added. The total is floored at 0 on the next line.
		BManager<GameManager>.Instance.sessionELO = BManager<GameManager>.Instance.sessionELO + ((int)eloRating_User - (int)eloUser) + ((!user_win) ? sessionEloLose : sessionEloWin);
		BManager<GameManager>.Instance.sessionELO = ((BManager<GameManager>.Instance.sessionELO >= 0) ? BManager<GameManager>.Instance.sessionELO : 0);
	}

	/// <summary>
	/// Returns the kFactor of the first band whose eloCondition is at least the rating, so bands
	/// are read in ascending order. With conditions 1000 and 2000, a rating of 1500 gets the second
	/// band. Ratings above every band use the last band.
	/// </summary>
	private int get_Kfactor(float eloInfo)
	{
		int eloData = getEloData<int>(eloDataRetType.eloGroupCount);
		for (int i = 0; i < eloData; i++)
		{
			if (eloInfo <= (float)getEloData<EloGroup>(eloDataRetType.eloGroupInfoContainer, i).eloCondition)
			{
				EloGroup eloData2 = getEloData<EloGroup>(eloDataRetType.eloGroupInfoContainer, i);
				return eloData2.kFactor;
			}
		}
		return getEloData<EloGroup>(eloDataRetType.eloGroupInfoContainer, eloData - 1).kFactor;
	}

	private void IncreaseElo(float eloRating_User)
	{
		// Overwrites the stored rating with the truncated new value, which can be lower than
		// before.
		Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.EloRating = (int)eloRating_User;
	}

	public void startEngine()
	{
		// Adds this manager to the game-result listener list so it can receive the win and loss
		// callbacks below.
		Singleton<AllListeners>.Instance.Add(Singleton<AllListeners>.Instance.gameResultListeners, this);
	}

	public void OnUserWin(ScoreBoardInfo userScoreboard, ScoreBoardInfo rivalScoreboard)
	{
		user_win = true;
		calculateElo(userScoreboard, rivalScoreboard);
	}

	public void OnUserLoose(ScoreBoardInfo userScoreboard, ScoreBoardInfo rivalScoreboard)
	{
		user_win = false;
		calculateElo(userScoreboard, rivalScoreboard);
	}

	private void calculateElo(ScoreBoardInfo userScoreboard, ScoreBoardInfo rivalScoreboard)
	{
		float eloRating = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.EloRating;
		float eloRating2 = 0f;
		// The rival rating comes from RivalData, and the user's from the dashboard profile stats.
		eloRating2 = Singleton<RivalData>.Instance.ER;
		calculate_N_IncreaseElo(eloRating, eloRating2, userScoreboard, rivalScoreboard);
	}

	public bool OnUserDraw()
	{
		// Draws bring no rating change, and this always reports false.
		return false;
	}

	private T getEloData<T>(eloDataRetType typeElo, int index = -1)
	{
		// Forwards to the item data's Elo table. The index defaults to -1 for lookups that take
		// none, such as the group count or the score info.
		return Singleton<ItemsDataManager>.Instance.eloDataClass.ReturnEloData<T>(typeElo, index);
	}
}
