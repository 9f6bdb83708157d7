using System.Linq;
using Player;
using Xunit;

namespace Game.Tests
{
	// J4: a new player's first-time tutorial, swiping as the player does, up to "make 3 baskets".
	public class TutorialTests
	{
		[Fact]
		public void ANewPlayerSwipesThroughTheTutorialToMakeThreeBaskets()
		{
			using (var game = Game.Start())
			{
				Assert.True(game.RunUntil(() => Commands.Panels().Any(p => p.EndsWith("termsAndCondition(Clone)"))));
				Commands.Call("TermsandConditonManager", "OnAcceptClicked");
				game.Run(8); // the camera moves behind the avatar, then the shoot-mode choice
				Commands.Call("CoachMsgManager", "onSwipeClicked");
				Assert.True(game.RunUntil(() => Game.Text("BottomText1") == "SWIPE UP TO SHOOT!     "));

				Swipe(game); // the championship's last shot, made whatever the swipe
				Assert.True(game.RunUntil(() => Texts().Contains("EVERY COLLEGE RECRUITER IS AFTER YOU.")));
				Commands.Call("CoachMsgManager", "onContinueClicked");
				Assert.True(game.RunUntil(() => !Texts().Contains("RECRUITER"))); // the recruiter leaves the schools' list
				Assert.NotNull(Game.Text("UniversityScreen/contentPanel/universityPrefab(Clone)/uText"));
				Commands.Call("UniversityManager", "downloadUniversityAssets", "UNIV3");
				Assert.True(game.RunUntil(() => Texts().Contains("LET’S SEE WHAT YOU GOT.")));
				Commands.Call("CoachMsgManager", "onContinueClicked");
				Assert.True(game.RunUntil(() => Texts().Contains("MAKE 3 BASKETS")));
				// (from here: three swipes that score, the coach's "LET'S SEE WHAT YOU GOT IN A REAL GAME!", then the first
				// match's matchmaking; the tutorial's avatar stands at the court's origin, from where no shot goes in yet)
				var screens = game.Server.Store.Users.Single()["ftueScreens"].Select(s => (string)s["screenName"]).ToList();
				Assert.Contains("SWIPE Selected After Terms n Conditions PopUp", screens);
				Assert.Contains("Coach Message 1 - Trigger Make 3 Baskets", screens);
			}
		}

		static string Texts() => string.Join("\n", Commands.Texts().Select(t => t.Value));

		static void Swipe(Game game)
		{
			var swipe = new Commands.Swipe(540, 300, 540, 1000, 200);
			game.RunUntil(() => !swipe.Frame(1f / 30f), 2);
		}
	}
}
