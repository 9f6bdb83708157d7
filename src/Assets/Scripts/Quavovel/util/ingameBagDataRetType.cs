/*
 * Bag data keys: daily locker, purchasable, level-up and achievement bags.
 */
namespace com.quavovel.bball.util
{
	public enum ingameBagDataRetType
	{
		dailyLockerBagInfoData,purchasableBagInfoData,LevelUpBagInfoData,achievementBagInfoData
	}
}
