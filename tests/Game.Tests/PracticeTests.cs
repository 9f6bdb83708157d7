using Player;
using Xunit;

namespace Game.Tests
{
	// J5: practice shooting, swiping as the player does.
	public class PracticeTests
	{
		[Fact]
		public void AGoodSwipeScoresAndAShortOneDoesNot()
		{
			using (var game = Game.StartReturning())
			{
				game.Run(2); // the home screen fades in
				Commands.Call("SettingsManager", "shootModeButtonPressed", "true"); // a new player may be set to flick the phone
				Commands.Call("UIManager", "onPracticeBtnClicked");
				game.Run(6); // the black loading screen, then the avatar runs to its spot

				Swipe(game, 700);
				game.Run(3);
				Assert.Equal("2", Game.Text("hudManager/score"));

				Swipe(game, 450);
				game.Run(3);
				Assert.Equal("2", Game.Text("hudManager/score"));

				// pause, then quit to home: the game runs again
				Commands.Call("GameUIManager", "onPauseClick", "true");
				Commands.Call("GameUIManager", "OnPracticeQuitPressed");
				Commands.Call("GameUIManager", "quitGame");
				Assert.Equal(1f, UnityEngine.Time.timeScale);
			}
		}

		static void Swipe(Game game, float pixels)
		{
			var swipe = new Commands.Swipe(540, 300, 540, 300 + pixels, 200);
			game.RunUntil(() => !swipe.Frame(1f / 30f), 2);
		}
	}
}
