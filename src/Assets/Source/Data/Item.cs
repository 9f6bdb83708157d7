using System;
using UnityEngine;

namespace com.quavovel.bball.data
{
	/// <summary>
	/// Base of the config items: a name and a description (IItem).
	/// </summary>
	[Serializable]
	public class Item : IItem
	{
		[SerializeField] protected string _Name;
		[SerializeField] protected string _Description;

		public string name
		{
			get
			{
				return this._Name;
			}
		}

		public string description
		{
			get
			{
				return this._Description;
			}
		}
	}

	/// <summary>
	/// A config item known by its id.
	/// </summary>
	[Serializable]
	public class ItemData : Item, IItemData<string>
	{
		[SerializeField] protected string _Id;

		public string id
		{
			get
			{
				return this._Id;
			}
		}
	}

	/// <summary>
	/// Base of the properties of a human (player) item.
	/// </summary>
	[Serializable]
	public class HumanProperty
	{
	}
}
