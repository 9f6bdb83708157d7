using System;
using System.Linq;
using com.quavovel.bball.api;
using com.quavovel.util;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// J15, J16, J29–J37: friends, profile, stash and progression from the start, kept on the server across a second start.
	public class CollectionJobsTests
	{
		static userStatsData Stats => Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;
		static string Stored(Game game, string field) => (string)game.Server.Store.Users.Single().SelectToken("profile.UserStats." + field);
		static void Leave(Game game) => Commands.Leave(s => game.Run(s));

		[Fact]
		public void EnrollingInAUniversityIsStoredAndShownInTheList()
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				Commands.Call("GameUIManager", "onUniversityClick");
				Commands.Type("Canvas/Game/universityManager/searchText", "University 3");
				Commands.Call("UniversityManager", "searchkey");
				game.Run(0.5f);
				const string school = "Canvas/Game/universityManager/UniversityScreen/contentPanel/universityPrefab(Clone)";
				Assert.Equal(new[] { "University 3" }, Commands.Texts().Where(t => t.Key.StartsWith(school)).Select(t => t.Value));
				Assert.True(Commands.Click(school + "/enrollButton"));
				Assert.True(game.RunUntil(() => Game.Text("/discription") == null));
				Leave(game);
				Assert.True(game.RunUntil(() => Stored(game, "selectedUniversityId") == "UNIV3", 10));

				game.Launch();
				Assert.True(game.ReachHome());
				Commands.Call("GameUIManager", "onUniversityClick");
				Commands.Type("Canvas/Game/universityManager/searchText", "University 3");
				Commands.Call("UniversityManager", "searchkey");
				Assert.Null(GameObject.Find(school + "/enrollButton"));
				Assert.NotNull(GameObject.Find(school + "/enrollStamp"));
			}
		}
	}
}
