namespace com.quavovel.util
{
	public interface IShopCard
	{
		void OnCardClaimFinish ();
	}
}
