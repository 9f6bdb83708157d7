using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using com.quavovel.bball.api;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using Newtonsoft.Json.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// J2, J3, J38, J39, J40 and J41 from the start, as a new player meets them.
	public class AccountJobsTests
	{
		/// <summary>
		/// A guest converts to an email account on one device; a second device then logs into that
		/// account, first with a wrong password and then with the right one.
		/// </summary>
		[Fact]
		public void AnEmailAccountRegisteredOnOnePhoneLogsInOnAnother()
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				// Calling register before anything is typed checks that an empty form is refused
				// with a toast.
				Commands.Call("LogInManager", "onRegister");
				Assert.Equal("Please fill all Inputs", Game.Text("toastMessage"));
				Fill("registeration", "ann@example.com", "secret1", "ANNIE");
				Commands.Call("LogInManager", "onRegister");
				// Single() requires exactly one stored user, so registering must update the
				// guest's record rather than add a second user.
				Assert.True(game.RunUntil(() => (string)game.Server.Store.Users.Single()["profile"]["UserStats"]["emailID"] == "ann@example.com"));
				Assert.Equal("ANNIE", (string)game.Server.Store.Users.Single()["profile"]["UserStats"]["nickName"]);

				// A new device id gives a fresh guest with its own player data. The same id,
				// launched again, keeps that data.
				game.Launch("second");
				Assert.True(game.ReachHome());
				// This guest's name shows that a wrong password leaves the device on the guest
				// account.
				string guest = Game.Text("Game/playerName");
				Fill("quavovelLogIn", "ann@example.com", "wrong");
				Commands.Call("LogInManager", "onQuavovelLogIn");
				// The failed login's reply gets two seconds to arrive. Without that wait, the next
				// check could pass before the answer came.
				game.Run(2);
				// The home screen shows names upper-cased, so the stored nickname is compared in
				// upper case.
				Assert.Equal(guest, DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.NickName.ToUpper());
				Fill("quavovelLogIn", "ann@example.com", "secret1");
				Commands.Call("LogInManager", "onQuavovelLogIn");
				Assert.True(game.RunUntil(() => DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.NickName == "ANNIE"));
				// that phone starts next time as Ann
				game.Launch("second");
				Assert.True(game.RunUntil(() => Game.Text("Game/playerName") == "ANNIE"));
			}
		}

		/// <summary>
		/// Fields fill in the fixed order email, password, nickname. Passing two texts fills only
		/// email and password, as the login form needs. A fourth text would index past the array.
		/// </summary>
		static void Fill(string form, params string[] texts)
		{
			var fields = new[] { "emailID", "password", "nickName" };
			for (int i = 0; i < texts.Length; i++) Assert.True(Commands.Type("Canvas/Game/logInManager/" + form + "/" + fields[i], texts[i]));
		}

		[Fact]
		public void AFirstFacebookLoginBringsTheWelcomeGiftOnTheNextStart()
		{
			// The player reads this "id:name" value for its Facebook login. The variable is
			// process-wide, so the finally block clears it and later tests start unlogged. Tests
			// run one at a time.
			Environment.SetEnvironmentVariable("FB_USER", "1001:Ann Lee");
			try
			{
				using (var game = Game.Start())
				{
					Assert.True(game.ReachHome());
					Commands.Call("SettingsManager", "fbButtonPressed");
					// The gift is only flagged in PlayerPrefs at login. Its popup waits for the
					// next start, which is why the title is still absent here.
					Assert.True(game.RunUntil(() => PlayerPrefs.GetInt(APIPrefsKey.FB_LOGIN_SUCCESS_GIFT) == 1)); // the answer: a first Facebook log-in
					Assert.Contains(game.Server.Store.Users.Single().SelectTokens("$..loginType"), t => (string)t == "FB");
					Assert.Null(Game.Text("/Title"));

					game.Launch();
					Assert.True(game.RunUntil(() => Game.Text("/Title") == "WELCOME ANN"));
					Assert.Equal("+10", Game.Text("/rewardAmount"));
					Assert.True(Commands.Click("Managers/loginSuccessPopUp/CollectButton"));
					// A new player's 20 diamonds plus the 10-diamond gift make 30.
					Assert.True(game.RunUntil(() => Game.Text("totalDiamonds") == "30"));
					// the gift is tracked (u/track)
					Assert.True(game.RunUntil(() => game.Server.Store.Users.Single()["currencyTrack"] is JArray track
						&& track.Any(t => (string)t["activity"] == "PROMOTIONS" && (string)t["rewardType"] == "DIAMOND" && (string)t["quantity"] == "10")));

					// the same account signed in on another phone is an old Facebook user: no gift there
					string ann = (string)game.Server.Store.Users.Single()["userID"];
					// The same Facebook id on another device maps to the existing server user, so
					// no gift flag is set there.
					game.Launch("second");
					Assert.True(game.ReachHome());
					Commands.Call("SettingsManager", "fbButtonPressed");
					Assert.True(game.RunUntil(() => DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.userID == ann));
					game.Launch("second");
					// Both the name and a game clock back at normal speed are awaited. Only then
					// do the three seconds without a popup count.
					Assert.True(game.RunUntil(() => Game.Text("Game/playerName") == "ANN" && Time.timeScale == 1f));
					game.Run(3);
					Assert.Null(Game.Text("/Title"));
				}
			}
			finally { Environment.SetEnvironmentVariable("FB_USER", null); }
		}

		[Fact]
		public void TheUpdatePopupLeadsToTheStoreAndTheOfflineToastComesAndGoes()
		{
			using (var game = Game.Start())
			{
				// A version above the app's own makes the next start offer an update.
				game.Server.AnnouncedVersion = "9.0";
				game.Launch();
				Assert.True(game.RunUntil(() => Game.Text("noNetworkPopUp(Clone)/title") == "UPDATE AVAILABLE"));
				// The ":CheckNetworkManager" suffix addresses that component on the popup object.
				const string popup = "Canvas/noNetworkPopUp(Clone)";
				Commands.Call(popup + ":CheckNetworkManager", "onUpdateClicked");
				Assert.Contains(EngineHost.OpenedUrls, u => u.Contains("com.quavovel.collegebb"));
				Commands.Call(popup + ":CheckNetworkManager", "onCrossClicked");
				// The popup object survives its closing animation, so it is polled for up to one
				// second.
				Assert.True(game.RunUntil(() => GameObject.Find(popup) == null, 1)); // its closing animation

				// The status arrives as the strings "0" (offline) and "1" (online), as the native
				// callback sends them.
				Commands.Call("NetworkInspector", "onNetworkStatusChanged", "0");
				Assert.Equal("NO INTERNET CONNECTION!", Game.Text("Toast(Clone)/toastMessage"));
				Commands.Call("NetworkInspector", "onNetworkStatusChanged", "1");
				Assert.True(game.RunUntil(() => Game.Text("Toast(Clone)/toastMessage") == null, 1));
				Commands.Call("NetworkInspector", "onNetworkStatusChanged", "0"); // offline again: the toast again
				Assert.Equal("NO INTERNET CONNECTION!", Game.Text("Toast(Clone)/toastMessage"));
			}
		}

		[Fact]
		public void TermsAreReadAcceptedOrDeclined()
		{
			using (var game = Game.Start())
			{
				// On a first start the terms panel comes before home.
				Assert.True(game.RunUntil(() => Commands.Panels().Contains("Canvas/termsAndCondition(Clone)")));
				Commands.Call("TermsandConditonManager", "OnLinkButtonClicked");
				Assert.Contains("https://www.example.com/collegebb/terms", EngineHost.OpenedUrls);
				Commands.Call("TermsandConditonManager", "OnAcceptClicked");
				Assert.True(game.RunUntil(() => !Commands.Panels().Contains("Canvas/termsAndCondition(Clone)") && Time.timeScale == 1f));
				// Accepting stores 2. The declining run further down stores 1.
				Assert.Equal(2, PlayerPrefs.GetInt("termAndCondition"));
				Assert.True(game.RunUntil(() => game.Server.Store.Users.Single()["ftueScreens"]?.ToString().Contains("Terms n Condition Accepted") == true));

				// declining closes the app (the player's process ends there)
				string data = Path.Combine(game.PlayerData, "..", "decliner");
				// The app quits on decline, so it runs in its own process. That way it cannot end
				// the test host's engine.
				var psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
				psi.Environment["GAME_SERVER"] = game.Server.Url;
				psi.Environment["PLAYER_DATA"] = data;
				psi.Environment["DEVICE_ID"] = "decliner";
				using (var player = Process.Start(psi))
				{
					// Reading output starts before input is written. A full output pipe then
					// cannot stall the child and the wait for its exit.
					var output = player.StandardOutput.ReadToEndAsync();
					// The terms panel gets 12 seconds before the decline. If the process ends at
					// the decline, the final "show" never runs.
					player.StandardInput.Write("wait 12\ncall TermsandConditonManager.OnDeclineClicked\nwait 3\nshow\n");
					Assert.True(player.WaitForExit(60000));
					// "-- texts" is the header of a "show" dump. Its absence proves the player
					// quit before the last command.
					Assert.DoesNotContain("-- texts", output.Result);
					// The decline's prefs value is on disk before the process exits.
					Assert.Contains("\"termAndCondition\": 1", File.ReadAllText(Path.Combine(data, "PlayerPrefs.json")));
				}
			}
		}

		[Fact]
		public void ThePhonesPushKeyIsStoredAndLocalRemindersAreScheduled()
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				// The push entry must be enabled ("1") and carry a non-empty token.
				Assert.True(game.RunUntil(() => game.Server.Store.Users.Single()["push"] is JArray push
					&& push.Any(p => (string)p["pushStatus"] == "1" && ((string)p["firebaseToken"]).Length > 0)));
				// A "show" dump lists the scheduled local notifications after the "--
				// notifications" header. Index [1] throws if that header is missing.
				Assert.True(game.RunUntil(() => Commands.Show().Contains("Play for Swish Bag now")));
				string notes = Commands.Show().Split("-- notifications")[1];
				Assert.Contains("3 Point Challenge!!! Play Now. Entry Fee Waived for the Happy Hour.", notes);
			}
		}

		[Fact]
		public void TheFirstStepsAreReportedToTheServerAndToAnalytics()
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				Assert.True(game.RunUntil(() => game.Server.Store.Users.Single()["ftueScreens"] is JArray screens
					&& new[] { "Dashboard Download Completed", "Assetbundle Download Start" }.All(n => screens.Any(x => (string)x["screenName"] == n))));
				// Screens are also sent to analytics as hits prefixed "screen:".
				Assert.Contains("screen:Dashboard Download Completed", GoogleAnalyticsV3.instance.Hits);
			}
		}
	}
}
