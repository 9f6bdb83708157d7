using System.Linq;
using com.quavovel.bball.manager;
using Player;
using Xunit;

namespace Game.Tests
{
	// J4: a new player's first-time tutorial, swiping as the player does, to the first match and past it.
	public class TutorialTests
	{
		[Fact]
		public void ANewPlayerSwipesThroughTheTutorialIntoTheFirstMatch()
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
				// three swipes from the tutorial's spot, 4 m up the court (TutorialRuleManager.setPlayerStartPositions), 14 m out
				for (int shot = 0; shot < 3; shot++) { game.Run(3); Swipe(game); game.Run(4); }
				Assert.Contains("LET'S SEE WHAT YOU GOT IN A REAL GAME!", Texts());
				var screens = game.Server.Store.Users.Single()["ftueScreens"].Select(s => (string)s["screenName"]).ToList();
				Assert.Contains("SWIPE Selected After Terms n Conditions PopUp", screens);
				Assert.Contains("(SWIPE) 3 baskets - shot 3 made", screens);

				// straight to matchmaking: the server pairs the lone finder with a bot; the first match runs to its end
				game.Server.BotWaitSeconds = 0.5;
				Commands.Call("CoachMsgManager", "onContinueClicked");
				Assert.True(game.RunUntil(() => Mesh("hudManager/timer") == "0:39", 60));
				// the rival's dribble is heard again: the tutorial muted both avatars' (TutorialManager.switchToHome)
				var rivalDribble = ChallengeManager.Instance.teamManager.mZone.aiAvatar.GetComponent<PlayerAvatarZone>().dribbleBallAudioController.audioSource;
				Assert.Equal(GameAudioManager.Instance.getDribbleVolume(), rivalDribble.volume);
				Assert.Equal("HOOPER_MAX", Mesh("hudManager/rivalName_InGame"));
				Assert.True(game.RunUntil(() => Commands.Texts().Count(t => t.Key == "Canvas/Game/gameEndManager/score") == 2, 60));
				Assert.True(game.RunUntil(() => (string)game.Server.Store.Users.Single()["profile"]["UserGameData"]["losses"] == "1", 10));

				// the next launch is past the tutorial: the server clears the FTUE flag once a match is stored
				game.Launch();
				Assert.True(game.RunUntil(() => Commands.Panels().Any(p => p.EndsWith("HomeScreenDisplayManager/tappableScreen")), 20));
				Assert.Equal("0", (string)game.Server.Store.Users.Single()["profile"]["UserStats"]["ftue"]);
			}
		}

		static string Mesh(string pathEnd) => UnityEngine.EngineHost.GameObjects
			.Where(g => g.activeInHierarchy && g.GetComponent<UnityEngine.TextMesh>() != null && Commands.PathOf(g).EndsWith(pathEnd))
			.Select(g => g.GetComponent<UnityEngine.TextMesh>().text).FirstOrDefault();

		static string Texts() => string.Join("\n", Commands.Texts().Select(t => t.Value));

		static void Swipe(Game game, float pixels = 700f)
		{
			var swipe = new Commands.Swipe(540, 300, 540, 300 + pixels, 200);
			game.RunUntil(() => !swipe.Frame(1f / 30f), 2);
		}
	}
}
