/*
 * In-app item kinds: soft currency 0, hard currency 1.
 */
namespace com.quavovel.bball.util
{
	public enum InAppItemType
	{
		SoftCurrency, HardCurrency
	}
}
