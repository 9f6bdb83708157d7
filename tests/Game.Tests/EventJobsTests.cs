using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Player;
using Xunit;

namespace Game.Tests
{
	// J9: the 3 point contest a player reaches by level, started from a stored profile; J10/J11: the league board; J7/J8: M2G.
	public class EventJobsTests
	{
		[Fact]
		public void ALevelFivePlayerReadsTheRulesPaysTheEntryPlaysTheThreePointContestAndSeesItsBoard()
		{
			// a player at level 5 (xp 500); the 3 point contest opens at level 4
			using (var game = Game.StartReturning(stats => stats["xp"] = 500))
			{
				// the contest's clock is Los Angeles time: noon of the phone's own date, away from the happy hour's free entry
				// (19:00-20:00), the round's end at 23:00, and a play window the phone would date a day off
				var la = System.TimeZoneInfo.FindSystemTimeZoneById("America/Los_Angeles");
				game.Server.ClockOffset = System.TimeZoneInfo.ConvertTimeToUtc(System.DateTime.SpecifyKind(System.DateTime.Today.AddHours(12), System.DateTimeKind.Unspecified), la) - System.DateTime.UtcNow;
				Directory.Delete(game.PlayerData, true);
				game.Launch();
				Assert.True(game.ReachHome());
				game.Run(3); // the home screen and the courts' backgrounds load
				Commands.Call("ThreePCButtonController", "onClickThreePCButton");
				// the first time: the rules, with their Continue
				Assert.Equal(1, UnityEngine.PlayerPrefs.GetInt("3pcims"));
				Assert.True(UnityEngine.GameObject.Find("Canvas/ThreePCManager/ThreePCInfoPanel/button_Continue").activeInHierarchy);
				Commands.Call("ThreePCInfoPopupManager", "onClickContinue");
				game.Run(1);
				Commands.Call("ThreePCInfoPopupManager", "onPlayBtnClicked");
				Assert.True(game.RunUntil(() => Game.Text("ThreePCPlayPanel/normalMatchFee") == "5"));
				Commands.Call("ThreePCPlayPopupManager", "OnPlayBtnClicked");
				Assert.True(game.RunUntil(() => Game.Text("totalDiamonds") == "15"));
				JObject user = game.Server.Store.Users.Single();
				Assert.Contains(user["purchases"], p => (string)p["Category"] == "3PC Game" && (string)p["amount"] == "5" && (string)p["currencyType"] == "HARD");

				// a minute's contest, five shots swiped from the first spot
				Assert.True(game.RunUntil(() => Game.Text("ThreePCScoreHud/timer") == "0:55"));
				for (int shot = 0; shot < 5; shot++) { Swipe(game, 700); game.Run(3); }
				Assert.True(game.RunUntil(() => Game.Text("ThreePCGameEndManager/score") != null, 70));
				string score = Game.Text("ThreePCGameEndManager/score");
				Assert.True(game.RunUntil(() => (string)user["tpc"]?["matchCount"] == "1"));
				// the play window the server dated when the player joined
				Assert.StartsWith("12:0", (string)user["tpc"]["playStart"]);
				Assert.Equal(score, (string)user["tpc"]["score"]);
				Commands.Call("ThreePCGameEndManager", "onHomeBtnClicked");
				Assert.True(game.RunUntil(() => Game.Text("ThreePcLeaderboardMgr/contentParent/Leaderboard user 0/name") == Game.Text("Game/playerName")));
				Assert.Equal(score, Game.Text("ThreePcLeaderboardMgr/contentParent/Leaderboard user 0/score"));
			}
		}

		static void Swipe(Game game, float pixels)
		{
			var swipe = new Commands.Swipe(540, 300, 540, 300 + pixels, 200);
			game.RunUntil(() => !swipe.Frame(1f / 30f), 2);
		}

		// J9a: between two rounds, a player of the round that ended is offered that round's bag at its discount
		[Fact]
		public void BetweenRoundsAPlayerOfTheEndedRoundIsOfferedABagAtItsDiscountClosesItOrBuysIt()
		{
			using (var game = Game.StartReturning(stats => { stats["xp"] = 500; stats["hardCurrency"] = "60"; }))
			{
				// a Thursday, 23:30 in Los Angeles: round 4 ended at 23:00, round 5 starts at midnight
				var la = System.TimeZoneInfo.FindSystemTimeZoneById("America/Los_Angeles");
				var thursday = System.DateTime.Today.AddDays(4 - (int)System.DateTime.Today.DayOfWeek).AddHours(23.5);
				game.Server.ClockOffset = System.TimeZoneInfo.ConvertTimeToUtc(System.DateTime.SpecifyKind(thursday, System.DateTimeKind.Unspecified), la) - System.DateTime.UtcNow;
				Directory.Delete(game.PlayerData, true);
				game.Launch();
				Assert.True(game.ReachHome());
				JObject user = game.Server.Store.Users.Single();
				Assert.True(game.RunUntil(() => user["tpc"] != null));
				foreach (string choice in new[] { "onCrossBtnClick", "claimBag" })
				{
					// the player played round 4 (the server's entry, the phone's last round played), then opens the contest
					user["tpc"]["matchCount"] = "1";
					UnityEngine.PlayerPrefs.SetString("3pclrp", (string)user["tpc"]["round"]);
					Commands.Call("ThreePCButtonController", "onClickThreePCButton");
					Commands.Call("ThreePCInfoPopupManager", "onClickContinue");
					game.Run(2); // the rounds, then the congratulations with their Continue
					Commands.Call("ThreePCInfoPopupManager", "onContinueBtnClick");
					Assert.Equal("PLATINUM BAG 80 40", string.Join(" ", new[] { "bagName", "orignalCost", "dicountedCost" }.Select(t => Game.Text("ThreePCPromoPanel(Clone)/" + t))));
					Commands.Call("ThreePCPromoManager", choice);
					game.Run(2);
					Assert.Null(Game.Text("ThreePCPromoPanel(Clone)/bagName"));
				}
				// closed, then bought once: 40 of the player's 60 diamonds, and the bag opens
				Assert.Single(user["purchases"], p => (string)p["Category"] == "BAG" && (string)p["amount"] == "40" && (string)p["currencyType"] == "HARD");
				Assert.Contains(Commands.Panels(), p => p.StartsWith("bagOpeningPrefab(Clone)"));
			}
		}

		[Fact]
		public void TheLeagueBoardShowsTheServersPlayersAndOpensAnotherPlayersProfile()
		{
			using (var game = Game.Start())
			{
				// another phone's player, who scored 40 this week
				game.Launch("second");
				Assert.True(game.ReachHome());
				JObject rival = game.Server.Store.Users.Single();
				rival["tour"]["score"] = 40;
				game.Server.Store.Save(rival);
				game.Launch();
				Assert.True(game.ReachHome());

				Commands.Call("UIManager", "onTournamentBtnClicked");
				Assert.True(game.RunUntil(() => Game.Text("Leaderboard user 1/playerName") != null));
				Assert.Equal((string)rival["tour"]["nickName"], Game.Text("Leaderboard user 0/playerName"));
				Assert.Equal("40", Game.Text("Leaderboard user 0/credAmount"));
				Assert.Equal(Game.Text("Game/playerName"), Game.Text("Leaderboard user 1/playerName"));
				// the world tab keeps the board up, without the league's timer
				const string timer = "TournamentManager/TournamentTimerHolder/TournamentTimer";
				Assert.NotNull(Game.Text(timer));
				Commands.Call("TournamentManager", "showTabOnOffSprites", "2");
				Assert.True(game.RunUntil(() => Game.Text("Leaderboard user 0/playerName") != null));
				Assert.Null(Game.Text(timer));
				string row = Commands.Texts().First(t => t.Key.EndsWith("Leaderboard user 0/playerName")).Key.Replace("/playerName", "");
				Commands.Call(row + ":LeaderboardPlayerInfoManager", "showClickedUserProfile");
				game.Run(2);
				// the profile screen over the rival's standing
				Assert.Contains(new KeyValuePair<string, string>("Canvas/Game/profileManager/playerName", (string)rival["tour"]["nickName"]), Commands.Texts());
				Assert.Equal("BRONZE", Game.Text("profileManager/divisionRank"));
			}
		}

		[Fact]
		public void AnEnrolledPlayerWinsTheLastMatchOfTheM2GMapClaimsItsNodesBagAndTheBracketsOpen()
		{
			// level 8 (a win's 400 XP stays in it), swiping, 44 of the map's 45 matches won
			using (var game = Game.StartReturning(stats => { stats["xp"] = 1400; stats["selectedUniversityId"] = "UNIV3"; stats["shootMode"] = "0"; stats["m2GMatchesWon"] = "44"; }))
			{
				game.Server.BotWaitSeconds = 0.5; // the hub gives a bot
				var nodeErrors = new List<string>(); // a won match's tick on its node (M2GUnivPrefabManager.PlayTickEffect)
				UnityEngine.Application.logMessageReceived += (message, stack, type) => { if (stack.Contains("M2GUnivPrefabManager")) nodeErrors.Add(message); };
				game.Run(2); // the home screen fades in (with the avatar the match moves)
				Commands.Call("M2GButtonController", "onClickM2GloryButton");
				// the one node left: its third match, its fee and bonus
				Assert.True(game.RunUntil(() => Commands.Texts().Count(t => t.Key.EndsWith("/matchesWon") && t.Value == "3") == 14));
				string node = Commands.Texts().Single(t => t.Key.Contains("allNodesArray") && t.Key.EndsWith("/matchesWon") && t.Value == "2").Key.Replace("/matchesWon", "");
				Commands.Call(node + ":M2GUnivPrefabManager", "onClickListener");
				Assert.True(game.RunUntil(() => Game.Text("matchInfoObj/entryFee") == "250"));
				Assert.Equal("500", Game.Text("matchInfoObj/bonusAmount"));
				Assert.Null(Game.Text("defeatedUniv")); // the reward's panel waits for the node's end
				Commands.Call("Canvas/m2gInfoPopup(Clone):M2GMatchInfoManager", "onPlayClicked");
				Assert.True(game.RunUntil(() => Game.Text("findRivalManager/searching")?.StartsWith("SEARCHING") == true));
				// the match: its clock runs a minute on this court; swipes until the result
				Assert.True(game.RunUntil(() => Game.Text("hudManager/timer") == "0:59"));
				Assert.Equal("250", Game.Text("Game/totalCreds"));
				for (int shot = 0; shot < 80 && Game.Text("gameEndManager/xpAmount") == null; shot++) { Swipe(game, 560); game.Run(0.8f); }
				Assert.True(game.RunUntil(() => Game.Text("gameEndManager/bagName") == "SILVER BAG"));
				Assert.True(game.RunUntil(() => Game.Text("Game/totalCreds") == "750")); // the bonus
				Assert.Equal("45/54", Game.Text("Game/matchesWon"));
				// stored: the map's last node won (its reward pending), the M2G board's node level, the profile's wins
				Assert.Equal(15, UnityEngine.PlayerPrefs.GetInt("M2G_REWARD_PENDING_NODE"));
				JObject user = game.Server.Store.Users.Single();
				Assert.True(game.RunUntil(() => (int?)user["m2g"]?["nodeLevel"] == 45 && (string)user["profile"]["UserStats"]["m2GMatchesWon"] == "45", 10));
				// home: the league's division and board at the game end, then the map, where the finished node offers its reward
				game.Run(3);
				Assert.True(Commands.Click("Canvas/Game/gameEndManager/homeButton"));
				game.Run(3);
				Assert.True(Commands.Click("Canvas/TournamentManager/divisionGameEndContinueBtn"));
				game.Run(3);
				Assert.True(Commands.Click("Canvas/TournamentManager/leaguegameEndOKbutton"));
				Assert.True(game.RunUntil(() => Game.Text("rewardInfoObj/defeatedUniv")?.StartsWith("YOU HAVE DEFEATED") == true));
				Assert.Null(Game.Text("matchInfoObj/entryFee"));
				Assert.True(Commands.Click("Canvas/m2gInfoPopup(Clone)/specialRewardMatch/mObj/rewardInfoObj/claimBtn"));
				// its bag opens and is stored; no reward is left pending
				Assert.True(game.RunUntil(() => Commands.Panels().Any(p => p.StartsWith("bagOpeningPrefab(Clone)"))));
				Assert.Equal(0, UnityEngine.PlayerPrefs.GetInt("M2G_REWARD_PENDING_NODE"));
				Assert.True(game.RunUntil(() => user["purchases"] is JArray bought && bought.Any(p => (string)p["ItemName"] == "PlatinumBag" && (string)p["Category"] == "BAG"), 10));
				// the bag's cards, a tap each; the map shows again and the brackets open: eight schools drawn with the player's first
				// (kept on the phone), the first stadium against the second
				for (int i = 0; i < 12 && Commands.Panels().Any(p => p.StartsWith("bagOpeningPrefab(Clone)")); i++) { Commands.Call("bagOpeningPrefab(Clone)/touchZone:Receive3DTouch", "On3DTouch"); game.Run(2); }
				Assert.True(game.RunUntil(() => Game.Text("M2GGenericPopup(Clone)/desc_2") == "FINAL EIGHT"));
				Assert.True(Commands.Click("Canvas/M2GGenericPopup(Clone)/bracketOpen"));
				string[] eight = UnityEngine.PlayerPrefs.GetString("M2G_L1").Split(',');
				Assert.Equal(new[] { "UNIV3", "8" }, new[] { eight[0], eight.Distinct().Count().ToString() });
				Assert.True(game.RunUntil(() => Game.Text("m2gBracketManager/Level1Nodes0/univName") == "University 3"));
				Assert.Equal(Game.Text("m2gBracketManager/Level1Nodes1/univName"), Game.Text("m2gBracketManager/Stadium0/name"));
				Assert.Equal("0", Game.Text("m2gBracketManager/Stadium0/matchesWon"));
				Assert.Empty(nodeErrors);
				// a new week: the map starts over at launch (M2G 0/54, 3 tickets, no brackets), stored on the server
				game.Server.ClockOffset = System.TimeSpan.FromDays(7);
				game.Launch();
				Assert.True(game.RunUntil(() => (string)user["profile"]["UserStats"]["m2GMatchesWon"] == "0" && (string)user["profile"]["UserStats"]["m2GTicketCount"] == "3"));
				Assert.Equal("0/54", Game.Text("Game/matchesWon"));
				Assert.Equal(string.Empty, UnityEngine.PlayerPrefs.GetString("M2G_L1"));
			}
		}

		// a stored profile: level 5 (M2G opens at 5), this energy, its last ticket these minutes ago, these diamonds; the phone's own data cleared
		static JObject StoredPlayer(Game game, int diamonds, int energy, int minutesSinceTicket = 0)
		{
			JObject user = game.Relaunch(stats =>
			{
				stats["xp"] = 500;
				stats["hardCurrency"] = diamonds.ToString();
				stats["m2GTicketCount"] = energy.ToString();
				stats["m2GTicketLastGen"] = System.DateTime.UtcNow.AddMinutes(-minutesSinceTicket).ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
			});
			Assert.True(game.ReachHome());
			return user;
		}

		[Fact]
		public void OutOfEnergyOnTheM2GMapBuysEnergyWithDiamondsOrIsToldItLacksThem()
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				// energy comes back a ticket each half hour: an hour and a minute after the last, two
				StoredPlayer(game, 0, 0, 61);
				game.Run(5);
				Assert.Equal(2, com.quavovel.bball.api.DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.M2GTicketCount);
				JObject user = null;
				for (int diamonds = 10; diamonds <= 20; diamonds += 10)
				{
					user = StoredPlayer(game, diamonds, 0);
					Commands.Call("M2GButtonController", "onClickM2GloryButton");
					Assert.True(game.RunUntil(() => Commands.Texts().Any(t => t.Key.Contains("allNodesArray") && t.Key.EndsWith("/matchesWon") && t.Value == "0"))); // the week's first school
					Commands.Call("M2GTicketManager", "OnClickedForEnergy");
					Assert.Equal("20", Game.Text("energyPopupPrefab(Clone)/rechargePrice"));
					Assert.True(Commands.Click("Canvas/energyPopupPrefab(Clone)/rechargeBtn"));
					game.Run(3);
					if (diamonds == 10) Assert.Equal("YOU DON'T HAVE ENOUGH DIAMONDS TO PURCHASE ENERGY", Game.Text("genericPopUp(Clone)/discription"));
				}
				Assert.Equal("0", Game.Text("totalDiamonds"));
				Assert.Equal("Energy Full", Game.Text("m2gTicketManager/normalEnergyTimer"));
				Assert.True(game.RunUntil(() => user["purchases"] is JArray bought && bought.Any(p => (string)p["ItemName"] == "M2G Energy Purchase" && (string)p["amount"] == "20")));
			}
		}
	}
}
