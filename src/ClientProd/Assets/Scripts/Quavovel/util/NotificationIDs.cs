/*
 * Notification IDs spaced by 100 from StarterPack at 100; 800 and 1000 have no name, and the seven
 * HappyHour days run 1400 to 2000.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum NotificationIDs
	{

		StarterPack=100,
        FTUEPack=200,
		SilverBag=300,
		SwishBag=400,
		GoldBag=500,
		PlatinumBag=600,
        MVPNewBag=700,
        FreeBag = 900,//Mondaybag 
        DailyBonus=1100,
		League24Hours=1200,
		LeagueEnded =1300,
		HappyHourDay1 = 1400,
		HappyHourDay2 = 1500,
		HappyHourDay3 = 1600,
		HappyHourDay4 = 1700,
		HappyHourDay5 = 1800,
		HappyHourDay6 = 1900,
		HappyHourDay7 = 2000

	}
}
