/*
 * Runs the real currency manager inside a booted game. Once the first profile save appears in
 * PlayerPrefs, the test adds soft currency and checks the stats, the stored dashboard JSON and the
 * top bar. It then checks that a hard-currency charge one above the balance is refused and
 * spending the exact balance reaches zero.
 */
using com.quavovel.bball.api;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// CurrencyManager's rules as its callers use them: rewards add, fees subtract, a fee too large is refused.
	public class CurrencyManagerTests
	{
		[Fact]
		public void AddSpendAndInsufficientFundsChangeTheProfileAndTheTopBar()
		{
			using (var game = Game.Start())
			{
				// RunUntil steps frames for up to 60 seconds, and the singletons are read only
				// after this key exists.
				Assert.True(game.RunUntil(() => PlayerPrefs.HasKey("AC_Key")));
				var stats = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;
				var topPanel = Singleton<UIManager>.Instance.gameUIManager.mZone.topPanel;
				var currency = Singleton<CurrencyManager>.Instance;
				// Starting balances are captured so the expected values hold whatever the profile
				// begins with.
				int creds = stats.SoftCurrency, diamonds = stats.HardCurrency;

				currency.addCurrency(CurrencySourceType.GAME_END_REWARD, CurrencyType.SOFT, 1500);
				Assert.Equal(creds + 1500, stats.SoftCurrency);
				Assert.Contains("\"softCurrency\":\"" + (creds + 1500) + "\"", PlayerPrefs.GetString("Dashboard_Info"));
				// "#,#" inserts group separators under the current culture, e.g. 2500 as "2,500"
				// in en-US.
				Assert.Equal((creds + 1500).ToString("#,#"), topPanel.totalCreds.text);

				Assert.False(currency.isCurrencySufficientForPurchase(CurrencyType.HARD, diamonds + 1));
				// Refused: the balance stays at its captured value.
				currency.subtractCurrency(CurrencyType.HARD, diamonds + 1);
				Assert.Equal(diamonds, stats.HardCurrency);

				Assert.True(currency.isCurrencySufficientForPurchase(CurrencyType.HARD, diamonds));
				currency.subtractCurrency(CurrencyType.HARD, diamonds);
				Assert.Equal(0, stats.HardCurrency);
				Assert.Equal("0", topPanel.totalDiamonds.text);
			}
		}
	}
}
