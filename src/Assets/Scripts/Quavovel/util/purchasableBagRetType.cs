/*
 * Purchasable bag keys; AllBag, the last member, is 7.
 */
namespace com.quavovel.bball.util
{
	public enum purchasableBagRetType
	{
		RookieBag,
		StaterBag,
		MVPBag,
		HallOfFamerBag,
		IncomingFreshmanBag,
		UpperClassmanBag,
        AlumniBag,
        AllBag
    }
}
