/*
 * Cred claim sound categories: achievement, SDR, daily bonus, shop cred, cred boost.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum claimCredSFX
	{
		Achievement,SDR,DailyBonus,ShopCred, CredBoost
	}
}
