using System;
using System.Collections.Generic;
using System.Linq;
using com.quavovel.bball.api;
using com.quavovel.bball.tournament;
using Newtonsoft.Json.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Jobs whose result the stand-in server computes: the announced update (J1), the weekly league standing (J12, J13)
	// and the M2G board (J14).
	public class ServerJobsTests
	{
		[Fact]
		public void AForcedUpdateTheServerAnnouncesShowsTheUpdatePopupAndStopsTheBoot()
		{
			using (var game = Game.Start())
			{
				// These are set after Start's launch, so the next Launch boots against them.
				game.Server.AnnouncedVersion = "9.0";
				game.Server.ForceUpdate = true;
				game.Launch();
				Assert.True(game.RunUntil(() => Game.Text("noNetworkPopUp(Clone)/title") == "UPDATE AVAILABLE"));
				Assert.Contains("9.0", Game.Text("noNetworkPopUp(Clone)/description"));
				game.Run(3);
				// Start's launch ran no frames, so any stored user here would come from this boot.
				Assert.Empty(game.Server.Store.Users);
			}
		}

		[Fact]
		public void AFifthPlaceInTheLeagueLastWeekIsPromotedAndClaimsItsRewards()
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				// last week's standing as stored: four rivals ahead of the player in the first league
				var me = game.Server.Store.Users.Single();
				int week = (int)me["tour"]["weekNo"];
				for (int i = 0; i < 4; i++)
				{
					var rival = game.Server.Store.Create("rival" + i);
					// Scores 500 down to 497, all above the player's 100, put the player fifth.
					rival["tour"] = new JObject { ["weekNo"] = week - 1, ["score"] = 500 - i, ["leagueName"] = "BRONZE", ["userID"] = "rival" + i, ["nickName"] = "RIVAL" + i };
					game.Server.Store.Save(rival);
				}
				me["tour"]["weekNo"] = week - 1;
				me["tour"]["score"] = 100;
				me["tour"]["schoolID"] = "UNIV1";
				me["seenWeek"] = week - 1;
				me["profile"]["UserGameData"]["losses"] = "5"; // past the tutorial: the home screen shows
				game.Server.Store.Save(me);

				game.Launch(); // the home screen, once its icons are in (DISP_HS_PLAYBTN), asks for them
				Assert.True(game.ReachHome());
				// Three rewards queue up: division, conference and school.
				Assert.True(game.RunUntil(() => TournamentRewardManager.Instance.rewardInQueueToClaim == 3 && PlayerPrefs.GetInt("PopUPShownForLeagueId", -1) == 0));
				Assert.Equal("SILVER", DashboardManager.Instance.dashboardInfo.Division);
				Assert.Equal("BRONZE", DashboardManager.Instance.dashboardInfo.OldDivision);
				// me is the store's own object, read again below as the server changes it.
				Assert.Contains(me["rewards"]["pending"], r => (string)r["rewardType"] == "division" && (string)r["userRank"] == "5");
				// the promotion popup over the divisions
				Assert.True(game.RunUntil(() => Game.Text("TournamentManager/leagueHeaderPromotionMsg")?.StartsWith("CONGRATULATIONS! YOU ARE PROMOTED") == true));
				Assert.Contains(Commands.Texts(), t => t.Key.EndsWith("contentParent/profilePrefab(Clone)/leagueTitle") && t.Value == "SILVER LEAGUE");
				game.Run(3); // the move's animation
				Assert.True(Commands.Click("Canvas/TournamentManager/divisionGameEndContinueBtn"));
				Assert.True(Commands.Click("Canvas/SevenDayRetentionManager/ClaimButton")); // the day's prize comes first
				// then the rewards, the division's first: 200 creds for the fifth place, credited and deleted on the server
				const string popup = "UIManager/tournamentRewards/tournamentRewardPrefab(Clone)division";
				Assert.True(game.RunUntil(() => Game.Text(popup + "/desctiption") == "CONGRATULATIONS! YOU WERE PLACED #5 !"));
				Assert.Equal("+200 CRED", Game.Text(popup + "/CredCount"));
				game.Run(2);
				int creds = int.Parse(Game.Text("Game/totalCreds"));
				Assert.True(Commands.Click(popup + "/ClaimButton"));
				Assert.True(game.RunUntil(() => Game.Text("Game/totalCreds") == (creds + 200).ToString()));
				Assert.True(game.RunUntil(() => !me["rewards"]["pending"].Any(r => (string)r["rewardType"] == "division")));
				// The conference and school rewards remain.
				Assert.Equal(2, me["rewards"]["pending"].Count());
				// then the conference's diamonds and the school's bag (the player is alone at its school): its last card ends the rewards
				const string rewards = "UIManager/tournamentRewards/tournamentRewardPrefab(Clone)";
				Assert.True(game.RunUntil(() => Game.Text(rewards + "conference/CredCount") == "+20 DIAMOND"));
				game.Run(2);
				Assert.True(Commands.Click(rewards + "conference/ClaimButton"));
				Assert.True(game.RunUntil(() => Game.Text(rewards + "school/bagName_N_Count") == "1x PLATINUM BAG"));
				Assert.True(Commands.Click(rewards + "school/ClaimButton"));
				game.Run(1);
				BagJobsTests.TapThroughBag(game);
				Assert.Null(Game.Text(rewards + "school/desctiption"));
				Assert.True(game.RunUntil(() => !me["rewards"]["pending"].Any()));
			}
		}

		[Fact]
		public void BackInTheAppAfterTheWeekEndedThePlayerIsOfferedLastWeeksRewards()
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				var me = game.Server.Store.Users.Single(); // five matches played, 100 points this week
				me["profile"]["UserGameData"]["losses"] = "5";
				me["tour"]["score"] = 100;
				game.Server.Store.Save(me);
				game.Launch();
				Assert.True(game.ReachHome());
				game.Run(3); // the home screen appears: no rewards yet; the day's prize
				Assert.True(Commands.Click("Canvas/SevenDayRetentionManager/ClaimButton"));
				Commands.Pause(game.Run);
				game.Server.ClockOffset = TimeSpan.FromDays(7); // the week ends meanwhile
				Commands.Resume();
				// With the only points on the board, the player is placed first.
				Assert.True(game.RunUntil(() => Game.Text("tournamentRewardPrefab(Clone)division/desctiption") == "CONGRATULATIONS! YOU WERE PLACED #1 !"));
			}
		}

		[Fact]
		public void TheM2GBoardSaysAPlayerIsNotOnItThenShowsItsPlayers()
		{
			using (var game = Game.Start())
			{
				var rowErrors = new List<string>();
				// Collects log errors raised while the board's rows are built.
				Application.logMessageReceived += (message, stack, type) => { if (stack.Contains("TournamentPrefabManager")) rowErrors.Add(message); };
				Assert.True(game.ReachHome());
				game.Run(2);
				Assert.Null(Game.Text("NotPartOfText")); // the board's texts only on its screen
				Commands.Call("UIManager", "onM2GLeaderboardBtnClicked");
				Assert.True(game.RunUntil(() => Commands.Panels().Any(p => p.EndsWith("M2GLeaderboardManager/TournamentScreen"))));
				game.Run(2);
				Assert.Equal("You are not part of this LEADERBOARD", Game.Text("TournamentScreen/NotPartOfText"));
				Assert.Empty(rowErrors);

				// entering the map (below level 5, through the locked popup) puts the player on this week's board, behind a
				// rival who has beaten three schools; the board the next launch loads shows both
				Commands.Call("M2GButtonController", "onClickM2GloryButton");
				Assert.True(game.RunUntil(() => Commands.Panels().Any(p => p.EndsWith("M2GGenericPopup(Clone)"))));
				Commands.Call("Canvas/M2GGenericPopup(Clone):M2GGenericPopupManager", "onClickListener");
				var me = game.Server.Store.Users.Single();
				Assert.True(game.RunUntil(() => me["m2g"]?["title"] != null));
				var rival = game.Server.Store.Create("rival");
				// Three schools beaten in two hours ("0.02:00:00" is days.hours:minutes:seconds).
				rival["m2g"] = new JObject { ["weekNo"] = me["m2g"]["weekNo"], ["userID"] = "rival", ["nickName"] = "RIVAL", ["nodeLevel"] = 3, ["timeTaken"] = "0.02:00:00" };
				game.Server.Store.Save(rival);
				game.Launch();
				Assert.True(game.ReachHome());
				Commands.Call("UIManager", "onM2GLeaderboardBtnClicked");
				Assert.True(game.RunUntil(() => Commands.Texts().Count(t => t.Key.EndsWith("profilePrefab(Clone)/Rank")) == 2));
				var rows = Commands.Texts().Where(t => t.Key.StartsWith("Canvas/M2GLeaderboardManager/TournamentScreen/contentParent/")).Select(t => t.Value).ToList();
				// Only names and ranks are kept: the rival at #1, then the player, whose name
				// starts with ROOKIE, at #2.
				Assert.Equal(new[] { "RIVAL", "#1", Game.Text("Game/playerName"), "#2" }, rows.Where(v => v == "RIVAL" || v.StartsWith("#") || v.StartsWith("ROOKIE")));
			}
		}
	}
}
