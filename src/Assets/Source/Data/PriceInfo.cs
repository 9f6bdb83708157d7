using System;
using com.quavovel.bball.util;

namespace com.quavovel.bball.data
{
	/// <summary>
	/// A cost or reward: how much, in which currency.
	/// </summary>
	[Serializable]
	public class PriceInfo
	{
		public int count;
		public CurrencyType type;
	}
}
