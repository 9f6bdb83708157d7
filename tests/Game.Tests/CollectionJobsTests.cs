/*
 * Plays the friend, university, settings, rating, levelling, achievement, stash, court-reward and
 * coach flows, checking both the screen and the profile the server stores. Most tests first edit
 * the stored user on the server and relaunch so the game loads it. They then drive the screens
 * with Commands calls and clicks, running game frames between steps, and finally Leave so the
 * profile is sent back and read with Stored. The friend tests set the FB_USER and friend
 * environment variables and start a second game process with game.Phone. That process runs a
 * script of wait, call, click and show lines, and its screen dumps collect in a shared
 * StringBuilder.
 */
using System;
using System.Linq;
using System.Text;
using com.quavovel.bball.api;
using com.quavovel.bball.util;
using com.quavovel.util;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// J15, J16, J29–J37: friends, profile, stash and progression from the start, kept on the server across a second start.
	public class CollectionJobsTests
	{
		/// <summary>
		/// The live profile the game holds, looked up again on each access so it follows a
		/// relaunch.
		/// </summary>
		static userStatsData Stats => Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;
		/// <summary>
		/// Reads one UserStats field of the server's stored profile as text; null when that path is
		/// absent.
		/// </summary>
		static string Stored(Game game, string field) => (string)game.Server.Store.Users.Single().SelectToken("profile.UserStats." + field);
		/// <summary>
		/// Commands.Leave is given the way to advance time: here, frames of this game.
		/// </summary>
		static void Leave(Game game) => Commands.Leave(s => game.Run(s));

		[Fact]
		public void AFriendIsChallengedAndGiftedAndTheirTimedOutAnswerComesBack()
		{
			// These set the main player's login and friends; finally clears them so tests that run
			// later see none.
			Environment.SetEnvironmentVariable("FB_USER", "1001:Ann Lee");
			Environment.SetEnvironmentVariable("FB_FRIENDS", "1002:Bob Ray");
			Environment.SetEnvironmentVariable("FB_INVITABLE_FRIENDS", "2001:Cy Dee,2002:Di Eck");
			try
			{
				using (var game = Game.Start())
				{
					Assert.True(game.ReachHome());
					Commands.Call("GameUIManager", "PlayWithFriendsButtonClicked");
					game.Run(0.5f);
					Assert.True(Commands.Click("Canvas/FbLoginPopup(Clone)/OkButton"));
					// Bob, on his phone, logs in with Facebook and stays at home (the decline mode there: NONE)
					var seen = new StringBuilder();
					// A second game process with its own login: it accepts the terms, logs in,
					// then dumps its screen once a second for 60 seconds into seen and quits,
					// which is how its challenge screen is checked at the end.
					var bob = game.Phone("bob", "1002:Bob Ray", "1001:Ann Lee", "wait 8\ncall TermsandConditonManager.OnAcceptClicked\nwait 2\n"
						+ "call SettingsManager.fbButtonPressed\n" + string.Concat(Enumerable.Repeat("wait 1\nshow\n", 60)) + "quit\n", seen);
					// InRealTime waits on the wall clock, not on this game's frames, because the
					// friend comes online through the other process.
					Assert.True(Game.InRealTime(() => Singleton<FBFriendManager>.Instance.friendList_Online.Contains("1002"), 60));
					Commands.Call("GameUIManager", "PlayWithFriendsButtonClicked");
					Commands.Call("FBPWFuiManager", "FriendsClicked");
					game.Run(1);
					const string row = "Canvas/FBPWFuiManager/scrollViewParent/content/panelPrefab(Clone):FBPWFprefabManager";
					Assert.Equal("Bob Ray", Game.Text("panelPrefab(Clone)/myName"));
					Commands.Call(row, "GiftButtonClicked");
					// The gift is counted on the server, so the test waits for exactly one stored
					// gift.
					Assert.True(game.RunUntil(() => game.Server.Store.Gifts.Count == 1));
					// an invite to the friends who don't play, one of them left out
					string invite = null;
					// The invite request is only seen in the log, so this handler keeps the
					// message that starts with AppRequestCallback.
					Application.logMessageReceived += (message, stack, type) => { if (message.StartsWith("AppRequestCallback")) invite = message; };
					Commands.Call("FBPWFuiManager", "InviteClicked");
					game.Run(1);
					Assert.Equal(new[] { "Cy Dee", "Di Eck" }, Commands.Texts().Where(t => t.Key.EndsWith("panelPrefabInvite(Clone)/myName")).Select(t => t.Value));
					Commands.Call("Canvas/FBPWFuiManager/scrollViewParent/content/panelPrefabInvite(Clone):FBPWFprefabManager", "OnClicked");
					Assert.True(Commands.Click("Canvas/FBPWFuiManager/okButton"));
					// The request's recipients must be the first invitable friend's id alone, so
					// the tap above left the other one out.
					Assert.Contains("\"to\":[\"2001\"]", invite);
					Commands.Call("FBPWFuiManager", "FriendsClicked");
					Commands.Call(row, "PlayButtonClicked");
					Commands.Call(MatchJobsTests.Card + ":ArenaPrefabManager", "OnArenaSelected");
					// The challenge goes out once a court is chosen; the test then waits in real
					// time for the friend's phone to answer with a decline.
					Assert.True(Game.InRealTime(() => Game.Text("declineRequestMsg(Clone)") == "BOB DECLINED YOUR REQUEST!", 60));
					// The phone is killed with its child processes and then waited on, so all it
					// wrote to seen is there before it is read.
					bob.Kill(true);
					bob.WaitForExit();
					// Game.Read returns what the phone's show commands wrote: the challenge
					// reached it with the sender's name and the court.
					Assert.Contains("Canvas/fbPWFChallengeUIManager(Clone)/userName: Ann Lee", Game.Read(seen));
					Assert.Contains("Canvas/fbPWFChallengeUIManager(Clone)/challengeArenaName: STREET COURT", Game.Read(seen));
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("FB_USER", null);
				Environment.SetEnvironmentVariable("FB_FRIENDS", null);
				Environment.SetEnvironmentVariable("FB_INVITABLE_FRIENDS", null);
			}
		}

		// J16 accepted: the challenge's buttons work outside home (FBFriendManager.pwfChalDeclineMode: AUTO once a court is chosen,
		// NONE at home). Bob, past the tutorial, is looking for a rival when Ann's challenge comes, as the hub answers his search
		// with a bot; he accepts over the bot's curtain, and both matches start.
		[Fact]
		public void AFriendLookingForARivalAcceptsTheChallengeAndBothMeetInAMatch()
		{
			Environment.SetEnvironmentVariable("FB_USER", "1001:Ann Lee");
			Environment.SetEnvironmentVariable("FB_FRIENDS", "1002:Bob Ray");
			var seen = new StringBuilder();
			// Declared outside try so finally can kill the phone even when an assertion fails
			// midway.
			System.Diagnostics.Process bob = null;
			try
			{
				using (var game = Game.StartReturning(s => s["selectedUniversityId"] = "UNIV1"))
				{
					game.Server.BotWaitSeconds = 120; // no bot yet: Bob keeps looking
					// This first short run only makes the phone's user on the server: it accepts
					// the terms and quits, waited on for at most 60000 ms.
					game.Phone("bob", "1002:Bob Ray", "1001:Ann Lee", "wait 8\ncall TermsandConditonManager.OnAcceptClicked\nwait 3\nquit\n", seen).WaitForExit(60000);
					// The phone's user is the only one still in the tutorial (ftue 1), which tells
					// it apart from the main player.
					var bobUser = game.Server.Store.Users.Single(u => (string)u["profile"]["UserStats"]["ftue"] == "1");
					bobUser["profile"]["UserStats"]["ftue"] = "0";
					bobUser["profile"]["UserStats"]["selectedUniversityId"] = "UNIV1";
					bobUser["profile"]["UserStats"]["shootMode"] = "0"; // a shoot mode chosen: his search reaches the hub
					game.Server.Store.Save(bobUser);
					// The phone's player folder, beside this game's, is deleted so its next run
					// loads the edited server profile.
					System.IO.Directory.Delete(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(game.PlayerData), "bob"), true);
					// The second run logs in, presses Play, opens the court carousel and picks the
					// card's court, which starts its search for a rival.
					bob = game.Phone("bob", "1002:Bob Ray", "1001:Ann Lee", "wait 10\ncall SettingsManager.fbButtonPressed\nwait 3\ncall HomeScreenDisplayManager.onPlayBtnClick\n"
						+ "call UIManager.onSelectArena\nwait 1\ncall " + MatchJobsTests.Card + ":ArenaPrefabManager.OnArenaSelected\nwait 1\nshow\n", seen);
					Commands.Call("GameUIManager", "PlayWithFriendsButtonClicked");
					game.Run(0.5f);
					Assert.True(Commands.Click("Canvas/FbLoginPopup(Clone)/OkButton"));
					// Both conditions are needed: the friend must be online to be listed, and
					// already searching when the challenge comes, which is the case under test.
					Assert.True(Game.InRealTime(() => Singleton<FBFriendManager>.Instance.friendList_Online.Contains("1002") && Game.Read(seen).Contains("findRivalManager/Searching"), 60));
					Commands.Call("GameUIManager", "PlayWithFriendsButtonClicked");
					Commands.Call("FBPWFuiManager", "FriendsClicked");
					game.Run(1);
					game.Server.BotWaitSeconds = 0; // the hub answers Bob's search with a bot as Ann's challenge comes
					Commands.Call("Canvas/FBPWFuiManager/scrollViewParent/content/panelPrefab(Clone):FBPWFprefabManager", "PlayButtonClicked");
					Commands.Call(MatchJobsTests.Card + ":ArenaPrefabManager", "OnArenaSelected");
					// Marks how much phone output exists now, so only what it shows after the
					// challenge is examined.
					int from = seen.Length;
					// Tell sends more script to the running phone: after 6.5 seconds it dumps its
					// screen and taps play on the challenge, then dumps every 3 seconds.
					MatchJobsTests.Tell(bob, "wait 6.5\nshow\nclick Canvas/fbPWFChallengeUIManager(Clone)/play\n" + string.Concat(Enumerable.Repeat("wait 3\nshow\n", 20)));
					// The main game's match clock at 0:36 is taken as its match having begun
					// against the friend.
					Assert.True(Game.InRealTime(() => Game.Text("hudManager/timer") == "0:36", 60));
					Assert.Equal("BOB", Game.Text("hudManager/rivalName_InGame"));
					Assert.True(Game.InRealTime(() => Game.Read(seen).Contains("hudManager/rivalName_InGame: ANN"), 30));
					Assert.True(Game.InRealTime(() => Game.Read(seen).Contains("hudManager/timer: 0:3"), 30)); // Bob's clock runs too
					string shown = Game.Read(seen).Substring(from);
					shown = shown.Substring(0, shown.IndexOf("-- panels")); // Bob's screen as he tapped: the challenge over the bot's curtain
					Assert.Contains("fbPWFChallengeUIManager(Clone)/userName: Ann Lee", shown);
					Assert.Contains("findRivalManager/Level_Text: LVL", shown);
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("FB_USER", null);
				Environment.SetEnvironmentVariable("FB_FRIENDS", null);
				bob?.Kill(true);
				bob?.WaitForExit();
			}
		}

		[Fact]
		public void EnrollingInAUniversityIsStoredAndShownInTheList()
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				Commands.Call("GameUIManager", "onUniversityClick");
				// Typing into the search field and then calling searchkey filters the list;
				// exactly one row, University 3, must remain.
				Commands.Type("Canvas/Game/universityManager/searchText", "University 3");
				Commands.Call("UniversityManager", "searchkey");
				game.Run(0.5f);
				const string school = "Canvas/Game/universityManager/UniversityScreen/contentPanel/universityPrefab(Clone)";
				Assert.Equal(new[] { "University 3" }, Commands.Texts().Where(t => t.Key.StartsWith(school)).Select(t => t.Value));
				Assert.True(Commands.Click(school + "/enrollButton"));
				// The enrolment is done once the popup's description text is gone.
				Assert.True(game.RunUntil(() => Game.Text("/discription") == null));
				Leave(game);
				// UNIV3 is the stored id of University 3; the wait covers the upload after
				// leaving.
				Assert.True(game.RunUntil(() => Stored(game, "selectedUniversityId") == "UNIV3", 10));

				game.Launch();
				Assert.True(game.ReachHome());
				Commands.Call("GameUIManager", "onUniversityClick");
				Commands.Type("Canvas/Game/universityManager/searchText", "University 3");
				Commands.Call("UniversityManager", "searchkey");
				// After relaunch the enrolled school's row shows a stamp in place of its enroll
				// button.
				Assert.Null(GameObject.Find(school + "/enrollButton"));
				Assert.NotNull(GameObject.Find(school + "/enrollStamp"));
			}
		}

		[Fact]
		public void SettingsAndTheProfileShowWhatIsStored() // J29, J30
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				Commands.Call("GameUIManager", "onSettingsClick");
				Assert.Equal("LOGIN", Game.Text("settingsManager/loginStatusText"));
				// Sound and music are switched off and shoot mode is set with false; the off
				// panels confirm the switches, and the stored shootMode below must read 1.
				Commands.Call("SettingsManager", "soundButtonPressed");
				Commands.Call("SettingsManager", "musicButtonPressed");
				Commands.Call("SettingsManager", "shootModeButtonPressed", "false");
				Assert.Contains("Canvas/Game/settingsManager/soundOffPanel", Commands.Panels());
				Assert.Contains("Canvas/Game/settingsManager/musicOffPanel", Commands.Panels());
				Leave(game);
				Assert.Equal("1", Stored(game, "shootMode"));

				game.Launch();
				Assert.True(game.ReachHome());
				Commands.Call("GameUIManager", "onSettingsClick");
				Assert.Contains("Canvas/Game/settingsManager/soundOffPanel", Commands.Panels());
				Assert.Equal("1", Stats.ENABLED_SHOOT_MODE);
				Commands.Call("GameUIManager", "onProfileClick");
				Assert.Equal(Stats.NickName, Game.Text("profileManager/playerName"));
				Assert.Equal("FAST BREAK", Game.Text("profileManager/selectedBallName"));
				// A new profile has played no matches: 0 won of 0.
				Assert.Equal("0/0", Game.Text("profileManager/totalGameWon"));
				Assert.Equal("BRONZE", Game.Text("profileManager/divisionRank"));
			}
		}

		[Fact]
		public void RateUsAfterFourWinsAndTheUpdateLinkOpenTheGamesStorePage() // J31
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				// the next day, with a newer version announced
				game.Server.ClockOffset = TimeSpan.FromDays(1);
				game.Server.AnnouncedVersion = "9.0";
				game.Launch();
				Assert.True(game.RunUntil(() => Commands.Texts().Any(t => t.Value == "UPDATE AVAILABLE")));
				Commands.Call("CheckNetworkManager", "onUpdateClicked");
				// OpenedUrls records each URL the game asked to open; the store page is matched by
				// the app's package name.
				Assert.Contains(EngineHost.OpenedUrls, u => u.Contains("com.quavovel.collegebb"));

				Assert.True(game.ReachHome());
				PlayerPrefs.SetInt(PrefsConsts.currentWinStreak, 4); // the phone's last four matches were wins
				// Returning home is the step that brings the rate-us popup after the win streak.
				Commands.Call("GameUIManager", "onHomeBtnClick", "true");
				Assert.True(game.RunUntil(() => Commands.Panels().Any(p => p.EndsWith("RateUsPopUp(Clone)"))));
				Commands.Call("RateUsManager", "RateUs");
				Assert.True(game.RunUntil(() => !Commands.Panels().Any(p => p.EndsWith("RateUsPopUp(Clone)"))));
				// The device preference read back shows the rating was recorded.
				Assert.Equal(1, PlayerPrefs.GetInt(PrefsConsts.RATEUS_APPEAR));
			}
		}

		[Fact]
		public void MatchXpLevelsUpWithABagAndTitlesUp() // J34
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				// the match end's rewards (GameEndManager.updateStats), then its level-up step
				Commands.Call("GameEndManager", "updateStats", "0", "60");
				// The call's result must be true before the level-up screen is read.
				Assert.True((bool)Commands.Call("GameEndManager", "displayLevelUpScreen"));
				game.Run(1);
				Assert.Equal("2", Game.Text("levelUpPrefab(Clone)/level"));
				Assert.Equal("YOU HAVE EARNED A SILVER BAG", Game.Text("levelUpPrefab(Clone)/title"));
				// 3000 more xp must move the title away from the starting WALK-ON.
				Commands.Call("GameEndManager", "updateStats", "0", "3000");
				Assert.NotEqual("WALK-ON", Game.Text("Game/title"));
				Leave(game);
				// The stored xp must equal the game's xp after leaving, so the relaunch loads the
				// same total and level.
				Assert.Equal(Stats.XP.ToString(), Stored(game, "xp"));
				game.Launch();
				Assert.True(game.ReachHome());
				Assert.Equal(Stats.Level.ToString(), Game.Text("Game/levelNo"));
				Assert.True(Stats.Level > 2);
			}
		}

		// J34's court unlock: a match takes a level-5 player to level 6, where the athletic center unlocks.
		[Fact]
		public void AMatchThatReachesLevelSixUnlocksTheAthleticCenterAndKeepsItUnlocked()
		{
			// A level-5 player (680 xp) with the first court unlocked; the match's xp takes them
			// to 6.
			using (var game = Game.StartReturning(s => { s["selectedUniversityId"] = "UNIV1"; s["xp"] = "680"; s["arenaUnlocked"] = "1"; }))
			{
				var me = game.Server.Store.Users.Single(); // five matches played
				me["profile"]["UserGameData"]["losses"] = "5";
				game.Server.Store.Save(me);
				game.Launch();
				Assert.True(game.ReachHome());
				// A bot answers the search after half a second, so the match starts with no second
				// player.
				game.Server.BotWaitSeconds = 0.5;
				Assert.Equal("UNLOCKS AT LVL 6", Courts(game, "arena_preafab_2/lockDescription"));
				Commands.Call(MatchJobsTests.Card + ":ArenaPrefabManager", "OnArenaSelected"); // vs the bot, no shot
				// With no shot taken, the match runs its whole clock; the limit of 120 allows for
				// that.
				Assert.True(game.RunUntil(() => Game.Text("levelUpPrefab(Clone)/level") == "6", 120));
				// The level-up popup comes first; claiming it later moves on to the court unlock,
				// and then to the title's.
				Assert.True(Commands.Click("Canvas/UIStashBallManager/popUpParent/levelUpPrefab(Clone)/ClaimLaterButton"));
				Assert.True(game.RunUntil(() => Game.Text("ArenaUnlockPrefab(Clone)/title") == "ATHLETIC CENTER", 5));
				Assert.True(Commands.Click("Canvas/LevelUpManager/UIStashPopCanvas/ArenaUnlockPrefab(Clone)/ClaimNowButton"));
				Assert.True(game.RunUntil(() => Game.Text("ArenaUnlockPrefab(Clone)/title") == null, 1));
				Assert.Equal("SOPHOMORE", Game.Text("TitleUpPrefab(Clone)/title")); // then the title's
				Assert.True(Commands.Click("Canvas/LevelUpManager/UIStashPopCanvas/TitleUpPrefab(Clone)/ClaimNowButton"));
				Assert.True(game.RunUntil(() => Game.Text("TitleUpPrefab(Clone)/title") == null, 1));
				Leave(game);
				// arenaUnlocked goes from 1 to 2 on the server.
				Assert.Equal("2", Stored(game, "arenaUnlocked"));
				game.Launch();
				Assert.True(game.ReachHome());
				// After relaunch the athletic center's card has no lock text.
				Assert.Null(Courts(game, "arena_preafab_2/lockDescription"));
				Assert.Equal("ATHLETIC CENTER", Game.Text("arena_preafab_2/Title"));
			}
		}

		/// <summary>
		/// Opens Play and the court carousel from home and returns the text at the given path, or
		/// null when none is shown.
		/// </summary>
		static string Courts(Game game, string text)
		{
			game.Run(2); // the home screen fades in; then Play and the court carousel
			Commands.Call("HomeScreenDisplayManager", "onPlayBtnClick");
			Commands.Call("UIManager", "onSelectArena");
			game.Run(1);
			return Game.Text(text);
		}

		[Fact]
		public void ACompletedAchievementIsClaimedForItsCreds() // J36
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				var me = game.Server.Store.Users.Single(); // a player with 100 diamonds on the server
				me["profile"]["UserStats"]["hardCurrency"] = "100";
				game.Server.Store.Save(me);
				game.Launch();
				Assert.True(game.ReachHome());
				Commands.Call("CurrencyManager", "subtractCurrency", "HARD", "50"); // what a 50-diamond purchase spends
				Commands.Call("GameUIManager", "onAchievementsClick", "false");
				game.Run(1);
				var spend = Achievement("SPEND DIAMONDS");
				Assert.Equal("50/50", spend.mZone.Requirement.text);
				int creds = Stats.SoftCurrency;
				// The claim is called on the row's manager directly; the 200 creds are then waited
				// on over frames.
				spend.ClaimRewardFromAchievement(); // its claim button
				Assert.True(game.RunUntil(() => Stats.SoftCurrency == creds + 200));
				Commands.Call("AchievementUIManager", "CancelButtonClicked"); // its rows go with the screen; opened again, each row shows its own
				Assert.Null(Achievement("SPEND DIAMONDS"));
				Commands.Call("GameUIManager", "onAchievementsClick", "false");
				// Reopened, the row shows the next step of the same achievement: 500 diamonds.
				Assert.Equal("SPEND 500 DIAMONDS", Achievement("SPEND DIAMONDS").mZone.Description.text);
				Leave(game);
				Assert.Equal((creds + 200).ToString(), Stored(game, "softCurrency"));
			}
		}

		/// <summary>
		/// Finds the one active achievement row with the given name, or null when there is none.
		/// </summary>
		static com.quavovel.bball.ui.achievement.AchievementPanelPrefabManager Achievement(string name) => EngineHost.GameObjects
			.Select(g => g.GetComponent<com.quavovel.bball.ui.achievement.AchievementPanelPrefabManager>())
			.SingleOrDefault(m => m != null && m.gameObject.activeInHierarchy && m.mZone.Name?.text == name);

		// A card of the stash as the player taps it: every card's button lies at the same path, this one the n-th there.
		static void Tap(Func<com.quavovel.bball.ui.BallCellZone, bool> card)
		{
			// Single requires exactly one active card to match the test.
			var button = EngineHost.GameObjects.Select(g => g.GetComponent<com.quavovel.bball.ui.BallCellZone>())
				.Single(c => c != null && c.gameObject.activeInHierarchy && card(c)).cardBtn.gameObject;
			string path = Commands.PathOf(button);
			// The button's 1-based position among active objects with the same path gives the
			// path#n form that Click uses to pick one of them, for example #3 for the third.
			int n = EngineHost.GameObjects.Where(g => g.activeInHierarchy && Commands.PathOf(g) == path).ToList().IndexOf(button) + 1;
			Assert.True(Commands.Click(path + "#" + n));
		}

		[Fact]
		public void TheStashUpgradesEquipsAndComparesBallsEquipsGearAndChoosesTheAvatarAllKept() // J33
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				// Creds before the upgrade; the stored total at the end must be 50 lower.
				int creds = int.Parse(Stored(game, "softCurrency"));
				var me = game.Server.Store.Users.Single(); // a player past the tutorial who owns a second ball with 30 cards, and a second jersey
				me["profile"]["UserStats"]["ftue"] = "0";
				me["profile"]["MyStash"]["BallData"][1]["l"] = 1;
				me["profile"]["MyStash"]["BallData"][1]["lc"] = 30;
				me["profile"]["MyStash"]["commonJerseyArray"] = new Newtonsoft.Json.Linq.JArray("1000C", "1C");
				game.Server.Store.Save(me);
				game.Launch();
				Assert.True(game.ReachHome());
				Commands.Call("GameUIManager", "onStashBtnClick", "true");
				Commands.Call("StashManager", "onBallBtnClick", "true");
				game.Run(1);
				var cards = Commands.Texts().Where(t => t.Key.EndsWith("ballCardPrefab(Clone)/cardName")).Select(t => t.Value).ToList();
				// Twelve ball cards, with FAST BREAK first.
				Assert.Equal(12, cards.Count);
				Assert.Equal("FAST BREAK", cards[0]);
				const string menu = "Canvas/UIStashBallManager/ballCardOptionContainer/ballCardOption/", popup = "ballInfoPopUpParent/ballInfoPopUp(Clone)/";
				Tap(c => c.bInfo?.id == 1); // MONEY BALL: upgrade, then use
				Assert.True(Commands.Click(menu + "updateBtn"));
				Assert.Equal("UPGRADE BALL", Game.Text(popup + "heading"));
				Assert.True(Commands.Click("Canvas/UIStashBallManager/" + popup + "upgradeButton"));
				game.Run(3);
				// MONEY BALL, stored at level 1 with 30 cards, is upgraded to level 2.
				Assert.Equal("2", Game.Text(popup + "level"));
				Assert.Equal("+1", Game.Text(popup + "upgradedSpeedText"));
				Commands.Call("Canvas/UIStashBallManager/" + popup.TrimEnd('/') + ":BallInfoPopupZone", "closeBallDetailPopUp"); // its close button
				game.Run(0.5f);
				Tap(c => c.bInfo?.id == 1);
				Assert.True(Commands.Click(menu + "useBtn"));
				Tap(c => c.bInfo?.id == 0); // FAST BREAK compared with the equipped ball
				Assert.True(Commands.Click(menu + "infoBtn"));
				Assert.Equal("COMPARE BALLS", Game.Text(popup + "heading"));
				Assert.Equal(new[] { "MONEY BALL", "FAST BREAK" }, Commands.Texts().Where(t => t.Key.EndsWith(popup + "cardName")).Select(t => t.Value));
				var gearErrors = new System.Collections.Generic.List<string>();
				// Errors logged from GearManager are collected; the gear screen must open with
				// none.
				Application.logMessageReceived += (message, stack, type) => { if (stack.Contains("GearManager")) gearErrors.Add(message); };
				Commands.Call("StashManager", "onGearBtnClick", "true");
				Commands.Call("StashManager", "showJersey");
				game.Run(1);
				Assert.Empty(gearErrors); // each kind of card, one with no gear too
				// Equips the second jersey, 1C, given on the server above.
				Tap(c => c.gInfo?.gearId == "1C" && c.gInfo.gearItemtype == GearItemType.JERSEY);
				Assert.True(Commands.Click(menu + "useBtn"));
				Commands.Call("StashManager", "onPlayerBtnClick", "true");
				Commands.Call("AvatarZone", "selectFemaleAvatar");
				Leave(game);
				// After leaving, the server holds the selected ball as T2, the jersey 1C, avatar
				// model 1 and creds 50 lower, the upgrade's cost.
				Assert.Equal(new[] { "T2", "1C", "1", (creds - 50).ToString() },
					new[] { "selectedBallId", "selectedJerseyId", "avatarModel", "softCurrency" }.Select(f => Stored(game, f)));
				Assert.Equal(2, (int)game.Server.Store.Users.Single()["profile"]["MyStash"]["BallData"][1]["l"]);
				game.Launch();
				Assert.True(game.ReachHome());
				Assert.Equal((int)AvatarModel.FEMALE, Stats.AvatarModel);
				Assert.Equal("T2", Stats.SelectedBallId);
				Assert.Equal("1C", Stats.SelectedJerseyId);
			}
		}

		[Fact]
		public void FiveWinsOnACourtEarnItsDiamondsFromTheCourtCard() // J35
		{
			using (var game = Game.StartReturning())
			{
				var me = game.Server.Store.Users.Single(); // five wins at the street court since its last reward
				me["courts"][0]["totalWins"] = "5";
				game.Server.Store.Save(me);
				game.Launch();
				Assert.True(game.ReachHome());
				game.Run(2);
				int diamonds = Stats.HardCurrency;
				Commands.Call("HomeScreenDisplayManager", "onPlayBtnClick");
				Commands.Call("UIManager", "onSelectArena");
				game.Run(1);
				const string card = "UIManager/arenaManager/ScrollParent/arena_preafab_0";
				// At 5/5 with a 5-diamond reward, selecting the card pays the reward.
				Assert.Equal("5/5", Game.Text("arena_preafab_0/Progress_Fraction"));
				Assert.Equal("5", Game.Text("arena_preafab_0/rewardDiamondText"));
				Commands.Call(card + ":ArenaPrefabManager", "OnArenaSelected"); // the diamonds fly to the top bar; no match starts
				// The 5 diamonds land in the live profile; the wait covers their flight to the top
				// bar.
				Assert.True(game.RunUntil(() => Stats.HardCurrency == diamonds + 5, 10));
				Assert.Equal("0/5", Game.Text("arena_preafab_0/Progress_Fraction"));
				Leave(game);
				Assert.Equal((diamonds + 5).ToString(), Stored(game, "hardCurrency"));
				// The court's win count is reset to 0 on the server as well.
				Assert.Equal("0", (string)game.Server.Store.Users.Single()["courts"][0]["totalWins"]);
			}
		}

		[Fact]
		public void AfterTwoLossesTheCoachAdvisesOnTheBallAndOpensTheStash() // J37
		{
			using (var game = Game.StartReturning(s => { s["selectedUniversityId"] = "UNIV1"; s["xp"] = "1050"; }))
			{
				var me = game.Server.Store.Users.Single(); // five matches played, the offers of the match's end taken
				me["profile"]["UserGameData"]["losses"] = "5";
				// Every match-end offer is marked claimed, so no promotion popup comes before the
				// coach's message.
				foreach (var offer in me["profile"]["PromotionsInfo"]) offer["hasClaimed"] = "1";
				game.Server.Store.Save(me);
				game.Launch();
				Assert.True(game.ReachHome());
				PlayerPrefs.SetInt(PrefsConsts.currentLooseStreak, 1); // the last one lost on this phone
				game.Server.BotWaitSeconds = 0.5;
				// Courts is used here only to open the carousel; its returned text is ignored.
				Courts(game, "arena_preafab_0/Title");
				Commands.Call(MatchJobsTests.Card + ":ArenaPrefabManager", "OnArenaSelected"); // vs the bot at the street court, no shot: a second loss
				// The loss is the second in a row and brings the coach's advice; the wait allows a
				// whole match.
				Assert.True(game.RunUntil(() => Game.Text("CoachMsgManager/description")?.StartsWith("I THINK YOU'VE GRADUATED FROM THAT") == true, 150));
				Assert.Contains("FAST BREAK", Game.Text("CoachMsgManager/description"));
				// The coach's stash button opens the ball cards, where FAST BREAK is listed.
				Commands.Call("CoachMsgManager", "onStashClicked");
				game.Run(1);
				Assert.Contains(Commands.Texts(), t => t.Key.EndsWith("ballCardPrefab(Clone)/cardName") && t.Value == "FAST BREAK");
			}
		}
	}
}
