/*
 * Item data contracts on IItem's name and description: energy caps and replenishing, humans and
 * players with prefab, skin, scale and typed properties, in-app offers, id-keyed items and
 * universities.
 */
using com.quavovel.bball.util;
using UnityEngine;

namespace com.quavovel.bball.data
{
	public interface IEnegy : IItem
	{
		PriceInfo coinsInfo{ get; }

		int maxValue { get; }

		int replenishValue { get; }

		int replenishTime { get; }
	}

	/// <summary>
	/// T is limited to HumanProperty or its subclasses, and IPlayer carries the same limit.
	/// </summary>
	public interface IHuman<T> : IItem where T : HumanProperty
	{
		string prefabId { get; }

		string skinId { get; }

		Vector3 scale { get; }

		T[] propertyArray { get; }
	}

	public interface IInAppInfo : IItem
	{
		PriceInfo coinsInfo { get; }

		string currencyType { get; }

		float cost { get; }
	}

	public interface IItem
	{
		string name { get; }

		string description { get; }
	}

	public interface IItemData<T> : IItem
	{
		T id { get; }
	}

	public interface IPlayer<T> : IHuman<T>, IItem where T : HumanProperty
	{
		byte jersyNumber { get; }
	}

	public interface IUniversity : IItem
	{
		PriceInfo priceInfo { get; }

		Color universityColor { get; }
	}
}
