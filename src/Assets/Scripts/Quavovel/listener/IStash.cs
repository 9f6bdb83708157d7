/*
 * Stash screen actions: open locker or mini game, show bags, balls, gear, player or an item type,
 * select items, and upgrade a ball.
 */
using UnityEngine;
using UnityEngine.Events;
using com.quavovel.bball.util;

namespace com.quavovel.bball.listener
{
	public interface IStash
	{
		void openLocker (bool status);

		void openMiniGame ();

		void showItem (GearItemType type);

		/// <summary>
		/// slotIndex defaults to -1 when no slot is passed.
		/// </summary>
		void showBags (string bagString, int slotIndex = -1);

		void showBalls ();

		void showGear ();

		void showPlayer ();

		void selectedItem (Texture texture, GearItemType type);

		void upgradeBall (int ballID, int upgradeCost, UnityAction<bool> action);

		void selectPlayer (Texture texture, int id);
	}
}
