using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// J5: practice shooting, swiping as the player does.
	public class PracticeTests
	{
		// Practice loads the practice court (the home court is the street's): the loading screen fades out on the practice HUD.
		// The next launch starts on the practice court, which practice keeps (EnvironmentManager.loadEnvironment) hidden as
		// the home screen left it: the hoop every court shares still takes the shots.
		[Fact]
		public void AGoodSwipeScoresAndAShortOneDoesNot()
		{
			using (var game = Game.StartReturning())
			{
				game.Run(2); // the home screen fades in
				Assert.Null(Game.Text("practiceHUD/score"));
				Practice(game);
				// The champ arena's card image is not on the canvas.
				Assert.Null(GameObject.Find("Canvas/ArenaImgPrefab_ChampArena(Clone)"));

				Swipe(game, 700);
				game.Run(3);
				Assert.Equal("2", Game.Text("practiceHUD/score"));

				// A 450 px swipe falls short: the score stays 2.
				Swipe(game, 450);
				game.Run(3);
				Assert.Equal("2", Game.Text("practiceHUD/score"));

				// pause, then quit to home: the game runs again, without the practice HUD
				Commands.Call("GameUIManager", "onPauseClick", "true");
				Commands.Call("GameUIManager", "OnPracticeQuitPressed");
				Commands.Call("GameUIManager", "quitGame");
				Assert.Equal(1f, Time.timeScale);
				Assert.Null(Game.Text("practiceHUD/score"));

				Commands.Leave(game.Run);
				// Launched without wiping its data, so it starts on the practice court.
				game.Launch();
				Assert.True(game.RunUntil(() => Game.Text("Game/playerName") != null && Time.timeScale == 1f));
				game.Run(2);
				Practice(game);
				Swipe(game, 700);
				game.Run(3);
				Assert.Equal("2", Game.Text("practiceHUD/score"));
			}
		}

		static void Practice(Game game)
		{
			Commands.Call("SettingsManager", "shootModeButtonPressed", "true"); // a new player may be set to flick the phone
			Commands.Call("UIManager", "onPracticeBtnClicked");
			game.Run(6); // the black loading screen, then the avatar runs to its spot
		}

		static void Swipe(Game game, float pixels)
		{
			var swipe = new Commands.Swipe(540, 300, 540, 300 + pixels, 200);
			// 30 fps here: a 200 ms swipe is about 6 frames, ending when Frame returns false, with
			// at most 2 s allowed.
			game.RunUntil(() => !swipe.Frame(1f / 30f), 2);
		}
	}
}
