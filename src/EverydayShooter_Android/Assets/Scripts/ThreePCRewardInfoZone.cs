/*
 * Shows the reward for one prize rank, with epic, rare and common card counts, cred, and a bag
 * image chosen by rank.
 */
using UnityEngine;
using com.quavovel.util;
using UnityEngine.UI;
using com.quavovel.bball.api;
using com.quavovel.bball.tournament;
public class ThreePCRewardInfoZone : BZone {

	public Text rank;
	public Text epicCount;
	public Text rareCount;
	public Text commonCount;
	public Text credCount;
	public Image rewardImage;

	public Sprite[] bagImages;
	
	public void setValues(int _rank)
	{
		// _rank is zero-based: the label and the reward lookup both use _rank+1. For example,
		// _rank 0 shows "1" and bagImages[0], and _rank 5 shows "6" and bagImages[3].
		rank.text = (_rank + 1)+ string.Empty;
		ThreePCRewardContent rewardContent = Singleton<TournamentRewardManager>.Instance.get3PCRewards(Singleton<DashboardManager>.Instance.dashboardInfo.threePC.threePCliveEventTime.MoreInfo_.PrizePool,_rank+1);
		epicCount.text = "x"+ rewardContent.epicCard;
		rareCount.text ="x"+ rewardContent.rareCard;
		commonCount.text ="x"+ rewardContent.commonCard;
		credCount.text ="+"+ rewardContent.cred;

		if(_rank <= 2)
		{
			rewardImage.sprite = bagImages[_rank];
		}
		else
		{
			rewardImage.sprite = bagImages[3];
		}
	}
	
	public override void resetZoneState ()
	{

	}
}
