/*
 * Shop click callbacks: purchase by string id, cred item by int id, cred bar, in-app, and coin
 * conversion.
 */
using UnityEngine;

namespace com.quavovel.bball.listener
{
	public interface IInApp
	{
		void onPurchaseClick (string id);

		void onCredItemClick (int id);

		void onCredBarClick ();

		void onInAppClick ();

		void onConvertCoin (int coinCount);
	}
}
