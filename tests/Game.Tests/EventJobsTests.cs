using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Player;
using Xunit;

namespace Game.Tests
{
	// J9: the live events a player reaches by level, started from a stored profile.
	public class EventJobsTests
	{
		[Fact]
		public void ALevelFivePlayerPaysTheThreePointContestEntryAndTheContestLoads()
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				// the stored profile: a player at level 5 (xp 500); the 3 point contest opens at level 4
				JObject user = game.Server.Store.Users.Single();
				user["profile"]["UserStats"]["xp"] = 500;
				game.Server.Store.Save(user);
				Directory.Delete(game.PlayerData, true);
				game.Launch();
				Assert.True(game.ReachHome());
				Assert.Equal("5", Game.Text("levelNo"));

				// the rounds popup's Enter (the home button's first-time rules popup still lacks BottomZone.textShadow in the scene)
				Commands.Call("ThreePCInfoPopupManager", "onPlayBtnClicked");
				Assert.True(game.RunUntil(() => Game.Text("ThreePCPlayPanel/normalMatchFee") == "5"));
				Commands.Call("ThreePCPlayPopupManager", "OnPlayBtnClicked");
				Assert.True(game.RunUntil(() => Game.Text("totalDiamonds") == "15"));
				Assert.True(game.RunUntil(() => user["purchases"] is JArray bought
					&& bought.Any(p => (string)p["Category"] == "3PC Game" && (string)p["amount"] == "5" && (string)p["currencyType"] == "HARD")));
				Assert.Equal("PLAY WINDOW", Game.Text("ThreePCLoadingMgr/roundNum"));
			}
		}
	}
}
