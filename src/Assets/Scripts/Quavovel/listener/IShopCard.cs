namespace com.quavovel.util
{
	public interface IShopCard
	{
		// the last card of a claimed bag has been shown (Stash3DManager)
		void OnCardClaimFinish ();
	}
}
