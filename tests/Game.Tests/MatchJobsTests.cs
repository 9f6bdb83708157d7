using System.Linq;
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
				Assert.True(game.RunUntil(() => (string)Stats(game)["UserGameData"]["losses"] == "1", 10));
				var stats = (JObject)Stats(game)["UserStats"];
				Assert.Equal("100", (string)stats["xp"]);
				Assert.Equal("475", (string)stats["softCurrency"]);
				Assert.True(int.Parse((string)stats["eloRating"]) < 1000);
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
			using (var game = Game.StartReturning(Swiper))
			{
				game.Server.BotWaitSeconds = 0.5;
				StartMatch(game);
				Swipe(game);
				game.Run(3);
				Assert.Equal("2", Game.Text("hudManager/playerScore"));
				Swipe(game);
				game.Run(3);
				Assert.Equal("6", Game.Text("hudManager/playerScore"));

				string clock = Game.Text("hudManager/timer");
				Commands.Call("GameUIManager", "onPauseClick", "true");
				game.Run(1.5f);
				Assert.NotEqual(clock, Game.Text("hudManager/timer"));
				Commands.Call("GameUIManager", "onPauseClick", "false");
				Assert.Equal(1f, Time.timeScale);
			}
		}

		// A player from the street court's university who chose to swipe: a new profile's shoot mode "NA" is drawn at random
		// (userStatsData.ENABLED_SHOOT_MODE: swipe or flick), and in flick mode a swipe only steers.
		static void Swiper(JObject stats) { stats["selectedUniversityId"] = "UNIV1"; stats["shootMode"] = "0"; }

		const string Card = "GameManager/arenaSelectionScreen/arenaManager/ScrollParent/arena_preafab_0";

		// Home, Play, the court carousel, the street court's card; then the hub's rival and the curtain, until the clock runs.
		static void StartMatch(Game game)
		{
			game.Run(2); // the home screen fades in
			Commands.Call("HomeScreenDisplayManager", "onPlayBtnClick");
			Commands.Call("UIManager", "onSelectArena");
			game.Run(1);
			Commands.Call(Card + ":ArenaPrefabManager", "OnArenaSelected");
			Assert.True(game.RunUntil(() => Game.Text("hudManager/timer") == "0:36", 60));
		}

		// A straight swipe up that scores from the court's shot spots (6.1 m from the hoop).
		static void Swipe(Game game, float pixels = 560f)
		{
			var swipe = new Commands.Swipe(540, 300, 540, 300 + pixels, 200);
			game.RunUntil(() => !swipe.Frame(1f / 30f), 2);
		}

		static System.Collections.Generic.List<string> GameEnd(string name) => Commands.Texts()
			.Where(t => t.Key == "Canvas/Game/gameEndManager/" + name).Select(t => t.Value).ToList();

		static JObject Stats(Game game) => (JObject)game.Server.Store.Users.Single()["profile"];
	}
}
