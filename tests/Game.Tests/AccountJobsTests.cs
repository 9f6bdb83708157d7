using System;
using System.Linq;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using Player;
using Xunit;

namespace Game.Tests
{
	// J4 and J3 from the start, as a new player meets them.
	public class AccountJobsTests
	{
		[Fact]
		public void ANewPlayerStartsInTheTutorial()
		{
			using (var game = Game.Start())
			{
				Assert.True(game.RunUntil(() => GameManager.Instance.mode == GameMode.TUTORIAL));
				Assert.Equal(Tutorial.ENABLED, GameManager.Instance.tutorialType);
			}
		}

		[Fact]
		public void AFirstFacebookLoginBringsTheWelcomeGiftOnTheNextStart()
		{
			Environment.SetEnvironmentVariable("FB_USER", "1001:Ann Lee");
			try
			{
				using (var game = Game.Start())
				{
					Assert.True(game.ReachHome());
					Commands.Call("SettingsManager", "fbButtonPressed");
					Assert.True(game.RunUntil(() => game.Server.Store.Users.Single().SelectTokens("$..loginType").Any(t => (string)t == "FB")));
					Assert.Null(Game.Text("/Title"));

					game.Launch();
					Assert.True(game.RunUntil(() => Game.Text("/Title") == "WELCOME ANN"));
					Assert.Equal("+10", Game.Text("/rewardAmount"));
				}
			}
			finally { Environment.SetEnvironmentVariable("FB_USER", null); }
		}
	}
}
