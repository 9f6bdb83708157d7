namespace com.quavovel.util
{
	public interface IShopCard
	{
	}
}
