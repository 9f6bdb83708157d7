using System;
using System.Linq;
using com.quavovel.bball.api;
using com.quavovel.util;
using Newtonsoft.Json.Linq;
using Player;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
	// Shop, purchases, bags and daily prizes (J18-J28): a claimed bag is opened by the stash (Stash3DManager, a stash
	// listener) and its creds land in the profile; the bag screen shows its cards one tap at a time.
	public class BagJobsTests
	{
		// the shop's bag (b), creds (c) and diamonds (d) cards
		static string Cards(char kind) => "Canvas/Game/shopManager/" + kind + "cardContainerHolder/" + kind + "cardContainer/ballCardContainer/cardPrefab(Clone)/";

		/// <summary>
		/// The creds toggle is passed as the string "true", which Commands.Call turns into the
		/// method's argument. One second lets the shop open.
		/// </summary>
		static void OpenShop(Game game)
		{
			Assert.True(game.ReachHome());
			Commands.Call("GameUIManager", "OnCredClick_TopPanel", "true"); // the top bar's creds: the shop's toggle on, at its creds
			game.Run(1);
		}

		// the bag screen: each tap on it shows the next card (the last tap closes the card haul)
		internal static void TapThroughBag(Game game)
		{
			// Taps are capped at 12, so a bag screen that never closes fails later checks instead
			// of looping forever. Each tap gets two seconds for its card's animation.
			for (int i = 0; i < 12 && Commands.Panels().Any(p => p.StartsWith("bagOpeningPrefab(Clone)")); i++)
			{
				Commands.Call("bagOpeningPrefab(Clone)/touchZone:Receive3DTouch", "On3DTouch");
				game.Run(2);
			}
		}

		/// <summary>
		/// Returns the creds the claim credited. The total shown must also match the profile.
		/// </summary>
		static int ClaimAndGetCreds(Game game, string component, string method, params string[] args)
		{
			var stats = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;
			// Balance before the claim. The stats are read again afterwards, and the difference is
			// the gain.
			int creds = stats.SoftCurrency;
			// Any exception from the claim call is swallowed. The result rests on the credited
			// creds and the shown total, not on the call returning cleanly.
			Record.Exception(() => Commands.Call(component, method, args));
			game.Run(4);
			// "#,#" groups digits in the current culture, e.g. 1250 gives "1,250". A zero formats
			// as an empty string.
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
				// The popup gets half a second to appear before its claim is called.
				Commands.Call("Stash3DManager", "enableBagClaimPopUp");
				game.Run(0.5f);
				Assert.True(ClaimAndGetCreds(game, "BagClaimPopUpManager", "claimBag") > 0);
			}
		}

		[Fact]
		public void AShopBagCostsItsDiamondsOnlyWhenThePlayerHasThemAndShowsItsCards()
		{
			using (var game = Game.Start())
			{
				OpenShop(game);
				// a new player's 20 diamonds do not buy a gold bag (30): the code's popup, nothing spent or stored
				Assert.True(Commands.Click(Cards('b') + "BUY GOLD BAGS"));
				Assert.True(Commands.Click("Canvas/Game/shopManager/BuyButton"));
				game.Run(1);
				Assert.Equal("YOU DON'T HAVE ENOUGH DIAMONDS TO PURCHASE THIS BAG", Game.Text("genericPopUp(Clone)/discription"));
				// The refused purchase leaves the 20 diamonds as they were.
				Assert.Equal("20", Game.Text("Game/totalDiamonds"));
				JObject user = game.Server.Store.Users.Single();
				// No purchases array exists at all: nothing was sent to the server.
				Assert.Null(user["purchases"]);

				// 100 diamonds are added without the display, giving 20 + 100 = 120.
				Commands.Call("CurrencyManager", "addCurrencyNoDisplay", "HARD", "100", "true", "true");
				Assert.True(Commands.Click(Cards('b') + "BUY GOLD BAGS"));
				Assert.True(Commands.Click("Canvas/Game/shopManager/PURCHASE OF GOLD BAG DONE"));
				// The server keeps amounts as strings, so "30" is compared as text.
				Assert.True(game.RunUntil(() => user["purchases"] is JArray bought && bought.Any(p => (string)p["ItemName"] == "GoldBag"
					&& (string)p["amount"] == "30" && (string)p["currencyType"] == "HARD")));
				var stats = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;
				Assert.InRange(stats.HardCurrency, 91, 92); // 120 - 30, and the bag's 1 or 2 diamonds
				// the bag's cards, a tap each, then their haul: the creds it gave first
				game.Run(3.5f);
				Commands.Call("bagOpeningPrefab(Clone)/touchZone:Receive3DTouch", "On3DTouch");
				game.Run(1);
				// The new player's 500 creds are the baseline, so the first card shows the gain.
				// For example, 575 creds shows "+75".
				Assert.Equal("+" + (stats.SoftCurrency - 500), Game.Text("SoftCurrencyCard(Clone)/ValueText"));
				TapThroughBag(game);
				Assert.DoesNotContain(Commands.Panels(), p => p.StartsWith("bagOpeningPrefab(Clone)"));
				Assert.Equal(stats.SoftCurrency.ToString("#,#"), Game.Text("Game/totalCreds"));
			}
		}

		[Fact]
		public void RealMoneyPurchasesAreRefusedAndCreditNothing()
		{
			using (var game = Game.Start())
			{
				OpenShop(game);
				// unpaid: the store declines, nothing is credited and the shop still answers
				Assert.True(Commands.Click(Cards('c') + "BUY 1,000 CREDS"));
				game.Run(1);
				// A purchase is declined unless approved first, and each decline is counted.
				Assert.Equal(1, StandinStore.purchasesFailed);
				// approved by the store (this test's call): the receipt check refuses it
				StandinStore.ApproveNextPurchase();
				Assert.True(Commands.Click(Cards('d') + "BUY 50 DIAMONDS"));
				game.Run(1);
				Assert.Equal("Something wrong...", Game.Text("(Clone)/heading"));
				// the first-purchase offer buys the largest cred pack through the store: declined
				Commands.Call("RewardPromotionPopUpManager", "enablePromoPanel");
				game.Run(1);
				Commands.Call("RewardPromotionPopUpManager", "onOfferBtnClicked");
				game.Run(1);
				// The offer's purchase is the second declined one.
				Assert.Equal(2, StandinStore.purchasesFailed);
				// Neither balance moved from a new player's 500 creds and 20 diamonds.
				Assert.Equal("500", Game.Text("Game/totalCreds"));
				Assert.Equal("20", Game.Text("Game/totalDiamonds"));
				Assert.True(Commands.Click(Cards('b') + "BUY GOLD BAGS"));
				// The shop still answers a tap after the refusals.
				Assert.Equal("GOLD", Game.Text("shopManager/Title"));
			}
		}

		[Fact]
		public void AReturningPlayerClaimsTheSecondDaysPrize()
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				// yesterday the first day's prize was claimed
				JObject user = game.Server.Store.Users.Single();
				// Invariant culture keeps "/" literal instead of the culture's date separator.
				// Going by the comment above, the "_0" suffix marks the first day's prize as the
				// last claimed.
				user["profile"]["UserStats"]["lastDailyLockerClaim"] = DateTime.UtcNow.AddDays(-1).ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "_0";
				// The client only reads the edited record on its next start, hence the relaunch.
				game.Server.Store.Save(user);
				game.Launch();
				Assert.True(game.ReachHome());
				Assert.Equal("200", Game.Text("SevenDayRetentionManager/sevenDayObjects1/Amount"));
				Assert.True(Commands.Click("Canvas/SevenDayRetentionManager/ClaimButton"));
				// 500 + 200 = 700.
				Assert.True(game.RunUntil(() => Game.Text("Game/totalCreds") == "700"));
				// Claiming schedules the next day's reminder.
				Assert.True(game.RunUntil(() => Commands.Show().Contains("Collect your DAY 3 reward NOW!")));
			}
		}

		[Fact]
		public void TheCredBoostPaysItsTimedClaimOnceADayAndAVideo()
		{
			// a returning player whose cred boost was last claimed 26 hours ago (its maximum is 24)
			using (var game = Game.StartReturning(stats => stats["credBoostLastOpenedTime"] = DateTime.UtcNow.AddHours(-26).ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)))
			{
				// the timed claim pays the title's daily 100 creds; claimed again, the timer has started anew: it only closes
				for (int claim = 0; claim < 2; claim++)
				{
					Commands.Call("CredBoostManager", "OnCredBoostClick");
					game.Run(1);
					Commands.Call("CredBoostManager", "OnOKOrClaimClick");
					game.Run(2);
					// The first pass gives 500 + 100. The second pass finds the timer restarted,
					// so the total stays 600.
					Assert.Equal("600", Game.Text("Game/totalCreds"));
				}
				// the video ad (3 s) pays its 50 creds through the cred burst
				Commands.Call("CredBoostManager", "OnCredBoostClick");
				Commands.Call("CredBoostManager", "watchVideoClicked");
				// 600 + 50 = 650, with 10 seconds allowed for the 3-second ad.
				Assert.True(game.RunUntil(() => Game.Text("Game/totalCreds") == "650", 10));
				// Leaving gets game.Run, so the leave's save can run frames.
				Commands.Leave(game.Run);
				// the claim's time is kept (the game's clock, which the test's frames run ahead of the wall's): the next start counts from it
				string claimed = (string)game.Server.Store.Users.Single()["profile"]["UserStats"]["credBoostLastOpenedTime"];
				// The client writes dashes ("MM-dd-yyyy"), unlike the slashes seeded above. The
				// value is compared with UTC.
				Assert.InRange(DateTime.UtcNow - DateTime.ParseExact(claimed, "MM-dd-yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), TimeSpan.FromMinutes(-1), TimeSpan.FromMinutes(1));
				// and the first video's, its time now (the ad's timer counts from it; a new profile's is "0")
				string adClaimed = (string)game.Server.Store.Users.Single()["profile"]["UserStats"]["adLastClaimedTime"];
				// This time is compared with local time (DateTime.Now), not UTC.
				Assert.InRange(DateTime.Now - DateTime.ParseExact(adClaimed, "MM-dd-yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), TimeSpan.FromMinutes(-1), TimeSpan.FromMinutes(1));
			}
		}

		[Fact]
		public void TheMatchEndOffersTheStarterPackWhichTheStoreDeclines()
		{
			// a level-2 player; the popup is triggered as GameEndManager.HandleSequence does after a fifth match
			using (var game = Game.StartReturning(stats => stats["xp"] = "60"))
			{
				// The popup is triggered directly, as after a fifth match, with no match played.
				Commands.Call("PromotionsManager", "triggerPromotion", "MATCH_END_SCREEN");
				game.Run(1);
				Assert.Equal("Ball cards, cred, diamonds and university gear", Game.Text("promotionPrefab(Clone)/PromoDesc"));
				JObject user = game.Server.Store.Users.Single();
				// Showing the popup marks it seen ("1") on the server.
				Assert.True(game.RunUntil(() => user["profile"]["PromotionsInfo"].Any(p => (string)p["promotionID"] == "STARTER_BAG" && (string)p["hasSeen"] == "1")));
				// its claim buys the pack through the store: unpaid, nothing credited; the popup closes
				Assert.True(Commands.Click("Canvas/promotionPrefab(Clone)/claimButton"));
				game.Run(1);
				Assert.Equal(1, StandinStore.purchasesFailed);
				Assert.DoesNotContain(Commands.Panels(), p => p.Contains("promotionPrefab"));
				Assert.Equal("500", Game.Text("Game/totalCreds"));
			}
		}

		[Fact]
		public void ABallCardBoughtInTheBallShopCostsItsCredsAndCountsTowardsTheBall()
		{
			using (var game = Game.Start())
			{
				OpenShop(game);
				string card = "shopManager/specialShopCardManager/specialCards0/";
				Assert.Equal("FAST BREAK", Game.Text(card + "cardName"));
				Assert.True(Commands.Click("Canvas/Game/" + card + "cardButton"));
				Assert.Equal("BUY 10 CARDS FOR", Game.Text("ballShopPopupPrefab(Clone)/multipleUpgrade"));
				Assert.True(Commands.Click("Canvas/ballShopPopupPrefab(Clone)/singleBuyButton"));
				game.Run(1);
				// One card costs 20 creds: 500 − 20 = 480.
				Assert.Equal("480", Game.Text("Game/totalCreds"));
				Assert.Equal("1/5", Game.Text(card + "progressResult"));
				// Ten are offered, and one was bought, leaving nine.
				Assert.Equal("x9 CARDS LEFT", Game.Text("ballShopPopupPrefab(Clone)/cardLeftTextMiddle"));
				// closing the popup saves what was bought
				Commands.Call("Canvas/ballShopPopupPrefab(Clone):BallShopPopupManager", "OnCancel");
				JObject user = game.Server.Store.Users.Single();
				Assert.True(game.RunUntil(() => user["purchases"] is JArray bought && bought.Any(p => (string)p["ItemName"] == "FAST BREAK_Card_1"
					&& (string)p["amount"] == "20" && (string)p["currencyType"] == "SOFT")));
				// leaving the app syncs the card into the stored ball and the shop's slot
				Commands.Leave(game.Run);
				// After leaving, the stored ball holds the one bought card.
				Assert.Equal(1, (int)user["profile"]["MyStash"]["BallData"][0]["lc"]);
				Assert.Equal(1, (int)user["profile"]["MyStash"]["ballShopDataDB"][0]["cardClaimed"]);
			}
		}

		[Fact]
		public void AWonBagWaitsInAHomeSlotAndOpensEarlyForDiamonds()
		{
			// a returning player whose cred boost (the game's clock at launch) last opened an hour ago
			using (var game = Game.StartReturning(stats => stats["credBoostLastOpenedTime"] = DateTime.UtcNow.AddHours(-1).ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)))
			{
				// after the home screen's fade-in (its slots show then), a win puts a silver bag (3 hours) in the first slot; the home screen shows its slots again
				game.Run(2);
				// The slot list is refreshed by hand, as the home screen does after a win.
				Commands.Call("BagManager", "AddRewardInSlot");
				Commands.Call("SlotRewardedBagManager", "ShowRewardedSlots");
				const string slot = "Canvas/HomeScreenDisplayManager/slotRewardedBagManager/slots0/";
				Assert.Equal("3H", Game.Text("slots0/unlockSlot/unlockSlotTimer"));
				Assert.True(Commands.Click(slot + "unlockSlot"));
				Assert.Equal("SILVER BAG", Game.Text("PopUp(Clone)/title"));
				// unlocking starts its timer and schedules the phone's reminder
				Commands.Call("SlotBagInfoPopUpZone", "OnUnlockBtnClick");
				// Two seconds after unlocking, the 3-hour timer reads "2H 59M…".
				game.Run(2);
				Assert.StartsWith("2H 59M", Game.Text("slots0/claimedSlot/claimSlotTimer"));
				Assert.Contains("SILVER BAG is ready to open", Commands.Show());
				// the next start shows the same time left
				Commands.Leave(game.Run);
				game.Launch();
				Assert.True(game.RunUntil(() => Game.Text("slots0/claimedSlot/claimSlotTimer") != null));
				// The relaunch counts from the stored start, so "2H 5" allows 50 to 59 minutes.
				Assert.StartsWith("2H 5", Game.Text("slots0/claimedSlot/claimSlotTimer"));
				// opening it now costs the diamonds the slot shows, and the bag opens
				Assert.Equal("18", Game.Text("slots0/claimedSlot/claimSlotDiamond"));
				Assert.True(Commands.Click(slot + "claimedSlot"));
				game.Run(1);
				Assert.Equal("18", Game.Text("PopUp(Clone)/claimedDiamond"));
				Commands.Call("SlotBagInfoPopUpZone", "OnClaimedBtnClick");
				game.Run(1);
				Assert.Contains(Commands.Panels(), p => p.StartsWith("bagOpeningPrefab(Clone)"));
				Assert.Null(Game.Text("slots0/claimedSlot/claimSlotTimer"));
				JObject user = game.Server.Store.Users.Single();
				Assert.True(game.RunUntil(() => user["purchases"] is JArray bought && bought.Any(p => (string)p["ItemName"] == "SilverBag"
					&& (string)p["amount"] == "18" && (string)p["currencyType"] == "HARD")));
				var stats = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;
				// 20 − 18 = 2, and the bag's 0 to 2 diamonds give 2 to 4.
				Assert.InRange(stats.HardCurrency, 2, 4); // 20 - 18, and the bag's diamonds
			}
		}

		[Fact]
		public void TheFreeBagAfterItsHoursAndTheSwishBagAfterTenSwishesAreClaimedAndOpened()
		{
			// a returning player whose free bag timer started 5 hours ago (a bag each 4) and who has made 10 swishes since the swish bag opened
			using (var game = Game.StartReturning(stats =>
			{
				var profile = (JObject)stats.Parent.Parent;
				profile["MyStash"]["FreeBagTimerStarted"] = DateTime.UtcNow.AddHours(-5).ToString("MM-dd-yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
				// The first swish slot is occupied and the second is empty.
				profile["MyStash"]["SwishBagSlotStatus"] = new JArray("Occupied", " ");
				profile["UserGameData"]["swishes"] = "10";
			}))
			{
				game.Run(2);
				// the free bag waits (its timer hidden); claimed, it opens and the next one's 3 hours show
				Assert.Null(Game.Text("freeBagManager/Timer"));
				Assert.True(Commands.Click("Canvas/Game/freeBagManager/ClaimButton"));
				game.Run(1);
				Assert.Contains(Commands.Panels(), p => p.StartsWith("bagOpeningPrefab(Clone)"));
				TapThroughBag(game);
				// The next free bag's 3 hours have had a minute or two run off: 58 or 59 minutes.
				Assert.Matches("^2H 5[89]M$", Game.Text("freeBagManager/Timer"));
				// the swish bag waits in place of its progress; claimed, it opens and the second slot counts swishes from 0
				Assert.Null(Game.Text("swishBagManager/ProgressObj/ProgressText"));
				Assert.True(Commands.Click("Canvas/Game/swishBagManager/BagClaimButton"));
				game.Run(1);
				Assert.Contains(Commands.Panels(), p => p.StartsWith("bagOpeningPrefab(Clone)"));
				TapThroughBag(game);
				Assert.Equal("0/10", Game.Text("swishBagManager/ProgressObj/ProgressText"));
				JObject user = game.Server.Store.Users.Single();
				// Both claims are stored. The swish bag costs no currency ("NONE").
				Assert.True(game.RunUntil(() => user["purchases"] is JArray bought && bought.Any(p => (string)p["ItemName"] == "FreeBag")
					&& bought.Any(p => (string)p["ItemName"] == "SwishBag" && (string)p["currencyType"] == "NONE")));
			}
		}

		[Fact]
		public void TheDaysLockerOpensInTheStashWithItsBagAndTheNextOpensEarlyForDiamonds()
		{
			using (var game = Game.StartReturning(stats => { stats["hardCurrency"] = "25"; stats["xp"] = "990"; }))
			{
				// the next day the first locker is the day's: the new-locker popup's claim opens it in the stash with its bag's claim popup
				game.Server.ClockOffset = TimeSpan.FromDays(1);
				game.Launch();
				Assert.True(game.RunUntil(() => Game.Text("Game/playerName") != null && UnityEngine.Time.timeScale == 1f));
				Assert.NotNull(UnityEngine.GameObject.Find("Canvas/Game/newLockerAvailable(Clone)"));
				// a match's level-up first (to level 7, a gold bag); the locker's claim still opens the locker's silver bag
				Commands.Call("GameEndManager", "updateStats", "0", "60");
				Assert.True((bool)Commands.Call("GameEndManager", "displayLevelUpScreen"));
				Commands.Call("NewLockerAvailableManager", "claimInTheStash");
				game.Run(1);
				Assert.True(ClaimAndGetCreds(game, "BagClaimPopUpManager", "claimBag") > 0);
				// The stash card shows the silver bag's texture, named "BagTextures" plus that
				// bag's index.
				Assert.Equal("BagTextures" + Singleton<BagManager>.Instance.bagIndexFromString("SilverBag"), UnityEngine.Object.FindObjectOfType<com.quavovel.bball.ui.ShopCardZone>().BagTexMaterial.mainTexture.name);
				// the next locker's day has not come: a tap on it offers to open it now for its 20 diamonds, then its bag
				Commands.Call("EnvironmentManager/stashShopLocker/Lockers1:Receive3DTouch", "On3DTouch");
				game.Run(1);
				Assert.Equal("OPEN FOR 20", Game.Text("openLockerEarlyPopUp(Clone)/cost"));
				Commands.Call("OpenLockerEarlyManager", "OnClickBuy");
				game.Run(1);
				// 25 − 20 = 5.
				Assert.Equal("5", Game.Text("Game/totalDiamonds"));
				Assert.Contains("Canvas/BagClaimPopUp(Clone)", Commands.Panels());
				Commands.Leave(game.Run);
				// Leaving stores the spent diamonds.
				Assert.Equal("5", (string)game.Server.Store.Users.Single()["profile"]["UserStats"]["hardCurrency"]);
			}
		}
	}
}
