/*
 * Checks that a Promotions object read from JSON turns its raw level fields into numeric
 * thresholds and expands its product id with the app's bundle identifier.
 */
using com.quavovel.bball.manager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PromotionsTests
	{
		[Fact]
		public void TargetingThresholdsAndProductIdComeFromThePromotionData()
		{
			EngineHost.Reset();
			EngineHost.BundleIdentifier = "com.quavovel.bball";
			var promo = JsonUtility.FromJson<Promotions>("{\"promoProductId\":\"*.promo1\",\"LEVEL_MIN\":\"3\",\"LEVEL_MAX\":\"x\"}");
			Assert.Equal(3, promo.T_LEVEL_MIN);
			// A non-numeric "x" is expected to give 0, and the absent session minimum -1.
			Assert.Equal(0, promo.T_LEVEL_MAX);
			Assert.Equal(-1, promo.T_SESSION_MIN);
			Assert.Equal("com.quavovel.bball.promo1", promo.PromoProductId);
		}
	}
}
