/*
 * Default aliases SoftCurrency at 0; UnDefined is 5.
 */
namespace com.quavovel.bball.util
{
	public enum RewardTypeForBag
	{
		SoftCurrency,BallPower,GearSet,HardCurrency,WeightageValue,UnDefined,
		Default = SoftCurrency
	}
}
