/*
 * Notified with the new amount and currency type when a currency balance changes.
 */
using com.quavovel.bball.util;

namespace com.quavovel.bball.listener
{
	public interface ICurrencyChangeListener
	{
		void onCurrencyChange (int newAmount, CurrencyType type);
	}
}
