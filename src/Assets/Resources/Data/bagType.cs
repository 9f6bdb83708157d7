namespace com.quavovel.bball.util
{
	/// <summary>
	/// Values run 0 to 4 in declaration order, so reordering changes them.
	/// </summary>
	public enum BagType
	{
		A,          //Achievement Bag
		D,          //Daily Bag  
		P,          //Purchasable Bag
		U,          //UnLockBag
		L,          //LockOnVictory
	}
}
