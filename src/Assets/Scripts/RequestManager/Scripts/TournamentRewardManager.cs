/*
 * Fetches last week's tournament rewards and shows them as a chain of popups, one per reward.
 * GetTournamentReward orders the rewards, sets rewardInQueueToClaim to their count and starts
 * showRewards. While that count is above zero, further requests are ignored; DecreaseRewardInQueue
 * lowers it as each reward is claimed. showRewards waits until the SDR and league promotion flags
 * are both false, then builds all popups, links each to the next and shows only the first.
 */
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.quavovel.bball.tournament
{
    public class TournamentRewardManager : com.quavovel.util.Singleton<TournamentRewardManager>
    {
        public GameObject tournamentRewardPrefab;

        bool rewardAlreadyInProgress = false;

        /// <summary>
        /// Number of rewards still to claim; any value above zero blocks new reward requests.
        /// </summary>
        public int rewardInQueueToClaim;
        bool onceInAppLifetime = false;

        /// <summary>
        /// While either flag is true, showRewards holds its popups back.
        /// </summary>
        public bool SDR_InAction;
        public bool LEAGUE_PROMOTION_InAction;
        public int remainingPrizePopup = 0;

        /// <summary>
        /// On return to the foreground, rewards are requested only with the loading screen hidden,
        /// more than 4 total matches, the home screen active and no rewards waiting.
        /// </summary>
        void OnApplicationFocus(bool status)
        {
            if (status)
            {
                Debug.Log("Application is in foreground... so asking for tournament reward");

                if (!com.quavovel.util.Singleton<manager.UIManager>.Instance.loadingManger.gameObject.activeSelf &&
                    com.quavovel.util.Singleton<DashboardManager>.Instance.dashboardInfo.TOTAL_MATCHES() > 4 &&
					com.quavovel.util.Singleton<manager.UIManager>.Instance.homeScreenDisplayManager.gameObject.activeSelf &&
					rewardInQueueToClaim <= 0)
                {
                    GetTournamentReward();
                    com.quavovel.util.Singleton<LeaguePromotionPopUpController>.Instance.checkForLeaguePromotionPopUp();
                }
            }
        }

        public void GetTournamentReward()
        {
            if (rewardInQueueToClaim > 0)
                return;

            com.quavovel.util.Singleton<DashboardManager>.Instance.GetTournamentReward((result) =>
            {
                // Checked again in the callback because a reward batch may have started while the
                // request was pending.
                if (rewardInQueueToClaim > 0)
                    return;

                Debug.LogError("Tournament reward received: " + result);
                TournamentLastWeekRewardInfo lastWeekReward = JsonUtility.FromJson<TournamentLastWeekRewardInfo>(result);
				// A reply without a Rewards array shows nothing and leaves the counter unchanged.
				if (lastWeekReward.Rewards == null)
					return;

                RearrangeOrder(ref lastWeekReward);
                rewardInQueueToClaim = lastWeekReward.Rewards.Length;
                rewardAlreadyInProgress = true;
                StartCoroutine(showRewards(lastWeekReward));
            });
        }

        public void DecreaseRewardInQueue()
        {
            rewardInQueueToClaim--;
            Debug.LogError("***************** rewardInQueueToClaim: " + rewardInQueueToClaim);
        }

        /// <summary>
        /// Keeps one reward per type and puts them in a fixed order: threePC, division, m2g, season
        /// or championship, conference, school. Types outside this list are dropped. For [school,
        /// threePC, conference] the slots hold 0, 2 and 1 in slots 0, 1 and 5, and the result is
        /// [threePC, conference, school].
        /// </summary>
        private void RearrangeOrder(ref TournamentLastWeekRewardInfo lastWeekReward)
        {
            TournamentLastWeekRewardInfo sortedReward = new TournamentLastWeekRewardInfo();
            int len = lastWeekReward.Rewards.Length;
            sortedReward.Rewards = new LastWeekStandings[len];
            int[] arr = new int[] { -1, -1, -1, -1, -1, -1 };

            for (int i = 0; i < len; i++)
            {
                // A later reward of the same type overwrites the earlier index; "season" and
                // "championship" share one slot, so only the later of the two is kept.
                switch (lastWeekReward.Rewards[i].rewardType)
                {
                    case "school":
                        arr[0] = i;
                        break;
                    case "conference":
                        arr[1] = i;
                        break;
                    case "season":
                    case "championship":
                        arr[2] = i;
                        break;
                    case "m2g":
                        arr[3] = i;
                        break;
                    case "division":
                        arr[4] = i;
                        break;
                    case "threePC":
                        arr[5] = i;
                        break;
                }
            }

            int j = 0;
            // Walking the slots from last to first gives the order threePC first and school last.
            for (int i = arr.Length - 1; i >= 0; i--)
            {
                if (arr[i] > -1)
                {
                    sortedReward.Rewards[j] = lastWeekReward.Rewards[arr[i]];
                    j++;
                }
            }

            // Cuts the array down to the rewards actually kept.
            Array.Resize(ref sortedReward.Rewards, j);
            lastWeekReward = sortedReward;
        }

        /// <summary>
        /// Coroutine that waits for the other popups, then builds one popup per reward.
        /// </summary>
        IEnumerator showRewards(TournamentLastWeekRewardInfo lastWeekReward)
        {
            if (lastWeekReward.Rewards != null)
            {
                while (SDR_InAction || LEAGUE_PROMOTION_InAction)
                {
                    yield return new WaitForEndOfFrame();
                }
                try
                {
                    int len = lastWeekReward.Rewards.Length;
                    // Counts down as popups close, starting from the number of rewards.
                    remainingPrizePopup = len;
                    GameObject[] arr = new GameObject[len];
                    int i = 0;
                    for (i = 0; i < len; i++)
                    {
                        com.quavovel.util.Singleton<manager.UIManager>.Instance.removeCredBoostPrefab();
                        GameObject go = Instantiate(tournamentRewardPrefab) as GameObject;
                        go.name += lastWeekReward.Rewards[i].rewardType;
                        arr[i] = go;
                        go.transform.SetParent(com.quavovel.util.Singleton<manager.UIManager>.Instance.mZone.tournamentRewards, false);
                        // The top edge is held 200 units below the parent's top.
                        go.GetComponent<RectTransform>().offsetMax = new Vector2(0f, -200f);
                        go.GetComponent<TournamentRewardPrefabManager>().ShowValues(lastWeekReward.Rewards[i]);
                    }

                    // Every popup starts hidden; each one except the last links to the next, so
                    // closing one can bring up the next.
                    for (i = 0; i < len; i++)
                    {
                        arr[i].SetActive(false);
                        if (i != (len - 1))
                        {
                            arr[i].GetComponent<TournamentRewardPrefabManager>().linkedPopup = arr[i + 1];
                        }
                    }
                    arr[0].SetActive(true);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Works out the 3PC prize for a rank. The pool share is totalPrizePool times
        /// prizePoolPercentage / 100, and it halves with each step of rank.
        /// </summary>
        public ThreePCRewardContent get3PCRewards(int totalPrizePool, int rank)
        {
            var rewardsParameters = com.quavovel.util.Singleton<ItemsDataManager>.Instance.threePCParamsClass.getRewardsParameters();

            float prizePoolPercentage = rewardsParameters.prizePoolPercentage/100f;
            var prizeGiven = totalPrizePool * prizePoolPercentage;
            // With a pool of 1000, a 50 percent share and rank 2, this is ceil(500 / 4) = 125;
            // rank 0 keeps the whole 500.
            var winLoose = Mathf.CeilToInt(prizeGiven / Mathf.Pow(2, rank));

            // Cred and each card count are never below 1. Cred is the prize times credPercentage,
            // and each card count is the prize divided by its percentage, rounded down.
            return new ThreePCRewardContent
            {
                cred = Math.Max(winLoose * rewardsParameters.credPercentage, 1),
                epicCard = Math.Max(Mathf.FloorToInt(winLoose / rewardsParameters.epicCardPercentage), 1),
                rareCard = Math.Max(Mathf.FloorToInt(winLoose / rewardsParameters.rareCardPercentage), 1),
                commonCard = Math.Max(Mathf.FloorToInt(winLoose / rewardsParameters.commonCardPercentage), 1),
                totalPrizeWorth = winLoose
            };
        }
    }
}
