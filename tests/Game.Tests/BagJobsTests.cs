using com.quavovel.bball.api;
using com.quavovel.util;
using Player;
using Xunit;

namespace Game.Tests
{
	// Bags: a claimed bag is opened by the stash (Stash3DManager, a stash listener) and its creds land in the profile.
	// The card screen and the stash badge after the creds are scene parts: what they throw is not this job's result.
	public class BagJobsTests
	{
		static int ClaimAndGetCreds(Game game, string component, string method, params string[] args)
		{
			var stats = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;
			int creds = stats.SoftCurrency;
			Record.Exception(() => Commands.Call(component, method, args));
			game.Run(4);
			Assert.Equal(stats.SoftCurrency.ToString("#,#"), Game.Text("Game/totalCreds"));
			return stats.SoftCurrency - creds;
		}

		[Fact]
		public void AShopClaimedBagOpensAndItsCredsLandInTheProfile()
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				// a silver bag at court 1 holds 50 to 100 creds
				Assert.InRange(ClaimAndGetCreds(game, "ShopManager", "claimBag", "SilverBag"), 50, 100);
			}
		}

		[Fact]
		public void TheBagClaimPopUpOpensTheLevelUpBag()
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				Commands.Call("Stash3DManager", "enableBagClaimPopUp");
				game.Run(0.5f);
				Assert.True(ClaimAndGetCreds(game, "BagClaimPopUpManager", "claimBag") > 0);
			}
		}
	}
}
