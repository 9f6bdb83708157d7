/*
 * Drives the whole game through its start, checking what the home screen shows against the user
 * record the server stored. Each test opens a Game, reaches home, and reads on-screen texts by
 * object path. game.Launch restarts it to see what survives a second start or a wiped player-data
 * folder, and Commands.Leave sends the app's state back before the stored record is read.
 */
using System.IO;
using System.Linq;
using com.quavovel.bball.api;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using com.quavovel.util;
using Newtonsoft.Json.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// J1: the program's start (and a second start), as the player runs it, against the stand-in server.
	public class BootTests
	{
		[Fact]
		public void NewGuestReachesHomeWithTheProfileTheServerMadeAndGetsItBackOnANewInstall()
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				var user = game.Server.Store.Users.Single();
				// $..nickName finds the nickname anywhere in the stored record, so the check does
				// not depend on where the profile nests it.
				string nick = (string)user.SelectTokens("$..nickName").First();
				Assert.Equal(nick, Game.Text("Game/playerName"));
				Assert.Equal("500", Game.Text("totalCreds"));
				Assert.Equal("20", Game.Text("totalDiamonds"));
				Assert.Equal("1", Game.Text("levelNo"));

				// creds earned and synced, then the app is reinstalled on the same device
				Singleton<CurrencyManager>.Instance.addCurrencyNoDisplay(CurrencyType.SOFT, 250, true, true);
				// Frames run until the server's copy shows 500 + 250 = 750, so the reinstall below
				// starts only after the sync has reached the server.
				Assert.True(game.RunUntil(() => game.Server.Store.Users.Single().SelectTokens("$..softCurrency").Any(t => (string)t == "750")));
				// Deleting the local player data makes the next launch a new install on the same
				// device; the single stored user afterwards shows the server matched the device
				// rather than making a second guest.
				Directory.Delete(game.PlayerData, true);
				game.Launch();
				Assert.True(game.ReachHome());
				Assert.Single(game.Server.Store.Users);
				Assert.Equal(nick, Game.Text("Game/playerName"));
				Assert.Equal("750", Game.Text("totalCreds"));
			}
		}

		[Fact]
		public void ASecondStartKeepsTheBallShopTheFirstMade()
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				string card = Game.Text("specialCards0/cardName");
				Commands.Leave(game.Run);
				// A deep copy is kept so the check after the second start compares against the
				// first start's shop, not against the live stored token.
				var made = game.Server.Store.Users.Single()["profile"]["MyStash"]["ballShopDataDB"].DeepClone();
				Assert.Equal(3, made.Count());
				Assert.Single(made, d => (string)d["slotAvailable"] == "AVAILABLE");

				game.Launch();
				Assert.True(game.ReachHome());
				Assert.Equal(card, Game.Text("specialCards0/cardName"));
				Commands.Leave(game.Run);
				Assert.True(JToken.DeepEquals(made, game.Server.Store.Users.Single()["profile"]["MyStash"]["ballShopDataDB"]));
			}
		}

		[Fact]
		public void WithNoServerTheNetworkErrorPopupShows()
		{
			using (var game = Game.Start(withServer: false))
			{
				// The second argument is the failure message: every shown text with its path.
				Assert.True(game.RunUntil(() => Commands.Texts().Any(t => t.Value.Contains("NETWORK ERROR") || t.Value.Contains("INTERNET"))),
					string.Join("\n", Commands.Texts().Select(t => t.Key + ": " + t.Value)));
			}
		}
	}
}
