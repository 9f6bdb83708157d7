// Stand-in game server: the starting values of a new player's profile (the server makes one on the first login of a
// device, email or Facebook id), and the names the hub gives its bots. Field names are the client's ProfileData
// fields (JsonUtility: private [SerializeField] names, numbers as strings).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServerStub
{
	static class Defaults
	{
		/// <summary>Starting values of a new player, as the client's code expects them of a new player (and as the game's own
		/// DashboardInfoProd seed has them): ftue "1" (new user), shoot mode "NA" (the client draws swipe or flick), the
		/// common gear "1000C" equipped and owned, ball "T1" (the first ball, level 1), avatar PM_0, arena 0, 3 M2G tickets,
		/// four empty reward-bag slots, the lowest league, no university yet. One BallData per ball and one achievement
		/// status per achievement of the catalog.</summary>
		public const int SoftCurrency = 500, HardCurrency = 20, EloRating = 1000, M2GTickets = 3;

		public static readonly string[] BotNames =
		{
			"HOOPER_MAX", "J_BUCKETS", "SWISH_KING", "TREY_DAY", "RIM_RUNNER", "DEEP_RANGE", "BANK_SHOT", "CLUTCH_CITY",
		};

		public static JObject Profile(string userID, string device, Catalog catalog, string now)
		{
			string nick = userID.Length >= 8 ? "ROOKIE_" + userID.Substring(2, 6).ToUpperInvariant() : "ROOKIE";
			JObject stats = new JObject
			{
				["userID"] = userID, ["emailID"] = device.Length > 0 ? device : userID, ["nickName"] = nick, ["loginType"] = "Guest",
				["leagueName"] = catalog.FirstLeague, ["xp"] = "0", ["eloRating"] = EloRating.ToString(),
				["softCurrency"] = SoftCurrency.ToString(), ["hardCurrency"] = HardCurrency.ToString(),
				["arenaUnlocked"] = "0", ["lastPlayedArena"] = "0",
				["selectedJerseyId"] = "1000C", ["selectedShortsId"] = "1000C", ["selectedShoesId"] = "1000C", ["selectedBallId"] = "T1",
				["playerId"] = "PM_0", ["avatarModel"] = "0", ["ftue"] = "1",
				["shootMode"] = "NA", ["defaultShootMode"] = " ", ["selectedShootMode"] = " ", ["credBoostClaimedCount"] = "0",
				["m2GTicketCount"] = M2GTickets.ToString(), ["m2GTicketLastGen"] = " ", ["m2GMatchesWon"] = "0", ["isM2GUnlimitedPeriodOn"] = "false",
				["firstIAP"] = "0", ["adWatched"] = "0", ["selectedUniversityId"] = string.Empty, ["liveEventRound"] = "0",
				["lastDailyLockerClaim"] = " ", ["credBoostLastOpenedTime"] = now, ["adLastClaimedTime"] = "0",
				["lastTimeUserRateUs"] = now, ["incldThisWeekChamp"] = "false", ["timestamp"] = " ", ["deviceKey"] = device,
			};
			JObject game = new JObject();
			foreach (string f in new[] { "bankShots", "rimShots", "longestStreak", "streakInCurrentMatch", "blocks", "shotsTaken", "wins", "winsInARow",
				"losses", "winPercent", "successfulShots", "winsQualifiers", "winsChampionships", "maxScoreShootOut", "maxScoreHeadToHead", "swishes",
				"currentWinForSlot", "bestChampionshipRank", "bestSeasonRank", "bestWorldRank", "bestSchoolRank" })
				game[f] = "0";
			game["bestDivision"] = " ";
			game["timestamp"] = " ";
			game["selectedBallId"] = "T1";
			game["selectedBallLvl"] = "1";
			game["selectedUniversityId"] = string.Empty;

			JArray balls = new JArray();
			for (int i = 0; i < catalog.BallCount; i++)
				balls.Add(new JObject
				{
					["l"] = i == catalog.FirstBallIndex ? 1 : 0, ["lc"] = 0, ["currentTier"] = 0, ["currentProgress"] = 0,
					["upgradedTier"] = 0, ["upgradedProgress"] = 0, ["noOfCards"] = 0,
				});
			JObject stash = new JObject
			{
				["currentBagsInStash"] = new JArray(), ["currentNewBagsInStash"] = new JArray(),
				["currentSlotRewardedBags"] = new JArray(Enumerable.Range(0, 4).Select(i => new JObject { ["rewardBagType"] = 0, ["receivedOnArena"] = 0, ["unlockStartTimer"] = string.Empty })),
				["ballShopDataDB"] = new JArray(), ["ballCardLastGeneratedTime"] = string.Empty, ["timestamp"] = " ",
				["SwishBagTimerStarted"] = " ", ["SwishBagSlotStatus"] = new JArray(" ", " "),
				["FreeBagTimerStarted"] = " ", ["FreeBagSlotStatus"] = new JArray(" ", " "),
				["BallData"] = balls, ["notValidedPurchases"] = new JArray(),
				["newlyAddedJersies"] = new JArray(), ["newlyAddedShoes"] = new JArray(), ["newlyAddedShorts"] = new JArray(),
				["newlyAddedBalls"] = new JArray(), ["upgradableBalls"] = new JArray(),
			};
			foreach (string part in new[] { "Jersey", "Shorts", "Shoes" })
			{
				stash["branded" + part + "Array"] = new JArray();
				stash["university" + part + "Array"] = new JArray();
				stash["common" + part + "Array"] = new JArray("1000C");
				stash["rare" + part + "Array"] = new JArray();
				stash["epic" + part + "Array"] = new JArray();
			}
			stash["equippedJerseyID_Ever"] = new JArray("0C", "1000C");
			stash["equippedShortsID_Ever"] = new JArray("0C", "1000C");
			stash["equippedShoesID_Ever"] = new JArray("0C", "1000C");

			JArray achievements = new JArray();
			for (int i = 0; i < catalog.AchievementCount; i++)
				achievements.Add(new JObject { ["id"] = i.ToString(), ["progress"] = "0", ["starAchieved"] = "0", ["claimed"] = "0" });

			return new JObject
			{
				["UserStats"] = stats,
				["UserGameData"] = game,
				["MyStash"] = stash,
				["AchievementStatusData"] = new JObject { ["StatusMsg"] = string.Empty, ["AchievementStatus"] = achievements, ["timestamp"] = " " },
				["PurchasedItems"] = new JObject
				{
					["status"] = "1", ["statusMsg"] = string.Empty,
					["PurchasedUniversitiesArray"] = new JArray(), ["OwnedGearArray"] = new JArray(), ["OwnedCourtArray"] = new JArray(),
				},
				["PromotionsInfo"] = new JArray(),
				["sessionCount"] = 0,
				["SinglePurchasedItem"] = new JObject { ["SetCode"] = 0, ["ItemID"] = string.Empty, ["ItemCost"] = 0, ["ItemCount"] = 0, ["receipt"] = string.Empty },
				["friendList_UsingApp"] = string.Empty,
			};
		}
	}
}
