using com.quavovel.bball.api;
using com.quavovel.bball.manager;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// J6: 1v1 matches from the home screen's Play button, swiping as the player does.
	public class MatchJobsTests
	{
		[Fact]
		public void AMatchAgainstTheBotEndsOnTheResultScreenAndIsStored()
		{
			using (var game = Game.StartReturning(Swiper))
			{
				game.Server.BotWaitSeconds = 0.5; // the hub answers a lone finder with a bot
				StartMatch(game);
				Assert.Equal("475", Game.Text("Game/totalCreds")); // the street court's entry fee

				for (int shot = 0; shot < 3; shot++) { Swipe(game); game.Run(4); }
				string scored = Game.Text("hudManager/playerScore");
				Assert.True(game.RunUntil(() => GameEnd("score").Count == 2, 60));
				Assert.Equal(scored, GameEnd("score")[0]);
				Assert.Equal("+100", GameEnd("xpAmount").Single());

				// the scripted first match is lost: the fee stays spent, XP and the ELO the code computes are stored
				Assert.True(game.RunUntil(() => (string)Stats(game)["UserGameData"]["losses"] == "1" && (string)Stats(game)["UserStats"]["xp"] != "0", 10)); // each group is its own request
				var stats = (JObject)Stats(game)["UserStats"];
				Assert.Equal("100", (string)stats["xp"]);
				Assert.Equal("475", (string)stats["softCurrency"]);
				Assert.True(int.Parse((string)stats["eloRating"]) < 1000);

				// home: the first match's level-up prize, then the curtain lifts on the home screen's bottom bar
				game.Run(3);
				Assert.True(Commands.Click("Canvas/Game/gameEndManager/homeButton"));
				Assert.True(game.RunUntil(() => Game.Text("levelUpPrefab(Clone)/level") != null, 10));
				Assert.True(Commands.Click("Canvas/UIStashBallManager/popUpParent/levelUpPrefab(Clone)/ClaimNowButton"));
				Assert.True(game.RunUntil(() => UIManager.Instance.gameUIManager.mZone.bZone.gameObject.activeInHierarchy, 5));
			}
		}

		[Fact]
		public void TooFewCredsForTheCourtLeadHomeToTheCredBoost()
		{
			using (var game = Game.StartReturning(s => { s["selectedUniversityId"] = "UNIV1"; s["softCurrency"] = "10"; }))
			{
				game.Run(2);
				Commands.Call("HomeScreenDisplayManager", "onPlayBtnClick");
				Commands.Call("UIManager", "onSelectArena");
				game.Run(1);
				Commands.Call(Card + ":ArenaPrefabManager", "OnArenaSelected");
				game.Run(2);
				// back home with the cred boost offer (ArenaPrefabManager.showFailurePanel); nothing is paid, no match starts
				Assert.Equal("50", Game.Text("credboostManager/watchVideoPrice"));
				Assert.Equal("10", Game.Text("Game/totalCreds"));
				Assert.True(string.IsNullOrEmpty(Game.Text("hudManager/timer")));
			}
		}

		// J6b, J6c: the round's second spot is the floor-bonus tile, where a made shot counts double; in a match pausing does not
		// stop the clock.
		[Fact]
		public void TheFloorTileDoublesAShotAndPausingAMatchDoesNotStopTheClock()
		{
			using (var game = Game.StartReturning(s => { Swiper(s); s.Parent.Parent["AchievementStatusData"]["AchievementStatus"][1]["progress"] = "4"; })) // best game: 4 points
			{
				game.Server.BotWaitSeconds = 0.5;
				StartMatch(game);
				Swipe(game);
				game.Run(3);
				Assert.Equal("2", Game.Text("hudManager/playerScore"));
				Assert.Equal(4, DashboardManager.Instance.dashboardInfo.UserProfileData.AchievementStatusData.AchievementStatus[1].Progress); // a lower game keeps the best
				Swipe(game);
				game.Run(3);
				Assert.Equal("6", Game.Text("hudManager/playerScore"));
				Assert.Equal(6, DashboardManager.Instance.dashboardInfo.UserProfileData.AchievementStatusData.AchievementStatus[1].Progress); // J36: POINTS IN ONE GAME

				string clock = Game.Text("hudManager/timer");
				Commands.Call("GameUIManager", "onPauseClick", "true");
				game.Run(1.5f);
				Assert.NotEqual(clock, Game.Text("hudManager/timer"));
				Commands.Call("GameUIManager", "onPauseClick", "false");
				Assert.Equal(1f, Time.timeScale);
			}
		}

		// J6a: the court's backboard bonuses light up one after another (drawn when the court is chosen: here +3 points at 6 s);
		// the README's swipe angled right from the centre spot banks the ball off the board into the hoop and claims it (the
		// tile's 4, +3).
		[Fact]
		public void ABankShotOffTheLitBackboardScoresItsBonus()
		{
			using (var game = Game.StartReturning(Swiper))
			{
				ToTheFirstBonus(game, 19);
				Swipe(game, 560f, 110f, 300f);
				Assert.True(game.RunUntil(() => Commands.Texts().Any(t => t.Value == "+7"), 4));
				Assert.Equal("9", Game.Text("hudManager/playerScore"));
				Assert.True(game.RunUntil(() => (string)Stats(game)["UserGameData"]["bankShots"] == "1", 60));
			}
		}

		// J6c: each basket fills a step of the streak meter (9 with the starting ball); a bank shot that claims the boost-filler
		// bonus (here at 8 s) fills it at once: the boost button shows, and its tap puts the ball on fire, baskets counting
		// double. The pause menu's quit button shows only while paused; quitting ends the match (its clock stops).
		[Fact]
		public void TheBoostFillerFillsTheStreakMeterAndTheBoostDoublesABasket()
		{
			using (var game = Game.StartReturning(Swiper))
			{
				ToTheFirstBonus(game, 1);
				Assert.Null(GameObject.Find(Boost));
				Swipe(game, 560f, 110f, 300f);
				Assert.True(game.RunUntil(() => GameObject.Find(Boost) != null, 4));
				game.Run(1.5f); // the avatar takes the next spot
				int before = int.Parse(Game.Text("hudManager/playerScore"));
				Assert.True(Commands.Click(Boost));
				Swipe(game);
				game.Run(3);
				Assert.Equal((before + 4).ToString(), Game.Text("hudManager/playerScore"));

				Assert.Null(GameObject.Find("Canvas/Game/quitButton"));
				Commands.Call("GameUIManager", "onPauseClick", "true");
				Assert.NotNull(GameObject.Find("Canvas/Game/quitButton"));
				Commands.Call("GameUIManager", "quitGame"); // it turns the home toggle on: the home screen, the HUD gone
				game.Run(2);
				Assert.Null(Game.Text("hudManager/timer"));
				Assert.Contains("Canvas/HomeScreenDisplayManager/shadowHomeScreen", Commands.Panels());
			}
		}

		const string Boost = "Canvas/Game/hudManager/boostBtn";

		// A match vs the bot with the backboard bonuses drawn from this seed: a first basket, then until the first bonus is lit.
		static void ToTheFirstBonus(Game game, int seed)
		{
			game.Server.BotWaitSeconds = 0.5;
			StartMatch(game, seed);
			Swipe(game);
			game.Run(3);
			Assert.True(game.RunUntil(() => GameObject.Find("BackboardVfx").GetComponent<BackboardVfxZone>().backboardBonusEntryText.activeInHierarchy, 10));
		}

		// J6 between two players and J17: the hub pairs this player with Bob, who plays on his own phone (a second player process);
		// a made shot wins the match, both result screens and stored profiles follow it, then chat and a rematch go to Bob's phone.
		// One test: J17 needs the same two-player match up to the result screen first.
		[Fact]
		public void TwoPlayersMeetAndAfterTheMatchChatAndRematch()
		{
			// five matches stored: from the sixth on the result screen offers chat and rematch (GameEndManager.HandleSequence)
			using (var game = Game.StartReturning(s => { Swiper(s); s.Parent.Parent["UserGameData"]["losses"] = "5"; }))
			{
				game.Server.BotWaitSeconds = 120; // no bot: the hub waits for a second finder
				var seen = new StringBuilder();
				// Bob's first launch makes his profile; he comes back past the tutorial, from the same university
				game.Phone("bob", null, null, "wait 8\ncall TermsandConditonManager.OnAcceptClicked\nwait 3\nquit\n", seen).WaitForExit(60000);
				var bobUser = game.Server.Store.Users.Single(u => (string)u["profile"]["UserStats"]["ftue"] == "1");
				Swiper((JObject)bobUser["profile"]["UserStats"]);
				bobUser["profile"]["UserStats"]["ftue"] = "0";
				game.Server.Store.Save(bobUser);
				Directory.Delete(Path.Combine(Path.GetDirectoryName(game.PlayerData), "bob"), true);
				var bob = game.Phone("bob", null, null, "wait 10\ncall HomeScreenDisplayManager.onPlayBtnClick\ncall UIManager.onSelectArena\nwait 1\n"
					+ "call " + Card + ":ArenaPrefabManager.OnArenaSelected\n" + string.Concat(Enumerable.Repeat("wait 5\nshow\n", 12)), seen);
				try
				{
					game.Run(2);
					Commands.Call("HomeScreenDisplayManager", "onPlayBtnClick");
					Commands.Call("UIManager", "onSelectArena");
					game.Run(1);
					Commands.Call(Card + ":ArenaPrefabManager", "OnArenaSelected");
					GameManager.Instance.quickMatchWithBot = 0; // the code's draw (30 % after two matches) of a bot at once
					Assert.True(Game.InRealTime(() => Game.Text("hudManager/timer") == "0:36", 90));
					string me = Game.Text("hudManager/playerName_InGame"), rival = Game.Text("hudManager/rivalName_InGame");
					Assert.StartsWith("ROOKIE_", rival); // a guest, not the bot
					Assert.NotEqual(me, rival);
					Assert.True(Game.InRealTime(() => Game.Read(seen).Contains("hudManager/rivalName_InGame: " + me), 30));
					Swipe(game); // a made shot: 2-0 (a 0-0 draw goes on into extra time, ScoreManager)
					Assert.True(Game.InRealTime(() => GameEnd("score").Count == 2 && GameEnd("xpAmount").Count == 1, 60));
					Assert.Equal(new[] { "2", "0" }, GameEnd("score"));
					Tell(bob, string.Concat(Enumerable.Repeat("wait 3\nshow\n", 4)));
					Assert.True(Game.InRealTime(() => Game.Read(seen).Contains("gameEndManager/score: 0"), 60)); // Bob's side
					// both stored: a win for this player with the ELO its game computed, a loss for Bob, whose rating drops
					Assert.True(Game.InRealTime(() => Users(game).All(u => (string)u["UserGameData"]["wins"] == "1" || (string)u["UserGameData"]["losses"] == "1"), 30));
					var mine = Users(game).Single(u => (string)u["UserStats"]["nickName"] == me);
					Assert.Equal(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.EloRating.ToString(), (string)mine["UserStats"]["eloRating"]);
					Assert.True(int.Parse((string)mine["UserStats"]["eloRating"]) > 1000);
					Assert.True(int.Parse((string)Users(game).Single(u => u != mine)["UserStats"]["eloRating"]) < 1000);

					// J17: a chat message reaches Bob; a rematch asked here and accepted by Bob starts a new match on both phones
					Commands.Call("ChatManager", "OnOpenChat");
					Commands.Call("ChatManager", "OnChatMessageSelected", "1");
					int from = seen.Length;
					Tell(bob, "wait 1\nshow\n");
					Assert.True(Game.InRealTime(() => Game.Read(seen).Substring(from).Contains("Chat_PopUpText: GOOD GAME!"), 30));
					Commands.Call("GameEndManager", "OnRematch");
					from = seen.Length;
					Tell(bob, "wait 2\nshow\ncall ChatManager.OnRematchYesClicked\nwait 8\nshow\n");
					Assert.True(Game.InRealTime(() => Game.Read(seen).Substring(from).Contains("Chat_PopUpText: Rematch"), 20));
					Assert.True(Game.InRealTime(() => Game.Text("hudManager/timer") == "0:36", 30));
					Assert.True(Game.InRealTime(() => Game.Read(seen).Substring(from).Contains("hudManager/timer: 0:3"), 30));
				}
				finally
				{
					bob.Kill(true);
					bob.WaitForExit();
				}
			}
		}

		// A player from the street court's university who chose to swipe: a new profile's shoot mode "NA" is drawn at random
		// (userStatsData.ENABLED_SHOOT_MODE: swipe or flick), and in flick mode a swipe only steers.
		static void Swiper(JObject stats) { stats["selectedUniversityId"] = "UNIV1"; stats["shootMode"] = "0"; }

		internal const string Card = "UIManager/arenaManager/ScrollParent/arena_preafab_0";

		// Home, Play, the court carousel, the street court's card; then the hub's rival and the curtain, until the clock runs.
		static void StartMatch(Game game, int seed = 0)
		{
			game.Run(2); // the home screen fades in
			Commands.Call("HomeScreenDisplayManager", "onPlayBtnClick");
			Commands.Call("UIManager", "onSelectArena");
			game.Run(1);
			if (seed > 0) Random.InitState(seed); // the backboard bonuses and the round of spots are drawn at the court's choice
			Commands.Call(Card + ":ArenaPrefabManager", "OnArenaSelected");
			Assert.True(game.RunUntil(() => Game.Text("hudManager/timer") == "0:36", 60));
		}

		// A straight swipe up that scores from the court's shot spots (6.1 m from the hoop), at the player's 60 frames a second:
		// the shot's angle is read three touch samples before the finger lifts (UserInput.handleSwipeGestureLength).
		static void Swipe(Game game, float pixels = 560f, float right = 0f, float ms = 200f)
		{
			var swipe = new Commands.Swipe(540, 300, 540 + right, 300 + pixels, ms);
			while (swipe.Frame(1f / 60f)) EngineHost.Step(1f / 60f);
		}

		static System.Collections.Generic.List<string> GameEnd(string name) => Commands.Texts()
			.Where(t => t.Key == "Canvas/Game/gameEndManager/" + name).Select(t => t.Value).ToList();

		internal static void Tell(System.Diagnostics.Process phone, string commands) { phone.StandardInput.Write(commands); phone.StandardInput.Flush(); }

		static System.Collections.Generic.IEnumerable<JToken> Users(Game game) => game.Server.Store.Users.Select(u => u["profile"]);

		static JObject Stats(Game game) => (JObject)game.Server.Store.Users.Single()["profile"];
	}
}
