/*
 * Fills one leaderboard row from a TournamentInfo: rank, name, score, level from XP, a highlighted
 * background for the signed-in user, and the prize worth and bag icon for the top ten. It then
 * downloads the profile picture, falling back to the tournament default picture on error.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.api;
using com.quavovel.bball.tournament;
public class ThreePCLeaderboardRow : MonoBehaviour {
	
	public Text rank;
	public Text name;
	public Text level;
	public Text score;
	public Text rewardCount;
	public Image rewardIcon;
	public RawImage profilePic;
	public GameObject playerInfoObj;
	public GameObject emptyIndicator;

	public GameObject flashAnimObj;
	public Image Bg;
	public Sprite myProfileBG;
	public Sprite userProfileBg;

	public Sprite diamondIcon;
	public Sprite credIcon;
	public Sprite[] bagImages;

	string picUrl;
	
	void Start()
	{
	}
	
	public void setValues(TournamentInfo tournamentInfo)
	{
		rank.text = tournamentInfo.rank.ToString();
		name.text = tournamentInfo.nickName.ToUpper();
		score.text = tournamentInfo.score.ToString();
		level.text = Singleton<LevelManager>.Instance.getLevel(tournamentInfo.xp).ToString();
		picUrl = tournamentInfo.pic_URL;

		// The row of the signed-in user gets its own background sprite.
		if(tournamentInfo.userID == Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.userID)
			Bg.sprite = myProfileBG;
		else
			Bg.sprite = userProfileBg;

		// Ranks 1 to 10 show a reward. Ranks 1 to 3 use bagImages[rank-1] (rank 2 uses index 1),
		// ranks 4 to 10 share index 3, so bagImages needs at least four entries. Ranks above 10
		// hide the reward text and icon.
		if (tournamentInfo.rank <= 10)
		{
			ThreePCRewardContent rewardContent = Singleton<TournamentRewardManager>.Instance.get3PCRewards(Singleton<DashboardManager>.Instance.dashboardInfo.threePC.threePCliveEventTime.MoreInfo_.PrizePool,tournamentInfo.rank);
			rewardCount.text = rewardContent.totalPrizeWorth+ string.Empty;

			if(tournamentInfo.rank <= 3)
			{
				rewardIcon.sprite = bagImages[tournamentInfo.rank-1];
			}
			else
			{
				rewardIcon.sprite =  bagImages[3];
			}

		}
		else
		{
			rewardCount.SetActive(false);
			rewardIcon.SetActive(false);
		}
		StartCoroutine(DownloadProPic());
	}

	IEnumerator DownloadProPic()
	{
		WWW www_Pic = null;
		// A value containing "http" is used as a full address; anything else is treated as a
		// Facebook user id. picUrl must not be null here.
		if (picUrl.Contains ("http")) {
			www_Pic = new WWW(picUrl);
		}else{
			www_Pic = new WWW("http://graph.facebook.com/"+ picUrl +"/picture?type=small");
		}

		yield return www_Pic;
		
		// A failed request shows the tournament zone's default picture instead of leaving the old
		// one.
		if(www_Pic.error != null)
		{
			profilePic.texture = Singleton<UIManager>.Instance.tournamentManager.tZone.defaultProPic;
		}
		else
		{
			profilePic.texture = www_Pic.texture;
		}
	}

	public void ResetBackgroundImages(bool show)
	{
	}
}
