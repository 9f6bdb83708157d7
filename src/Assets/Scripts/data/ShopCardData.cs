using UnityEngine;
using System;

namespace com.quavovel.bball.data {
/// <summary>
/// From which value a card out of a bag counts as rare or epic, for balls, creds and diamonds.
/// </summary>
[Serializable]
public class ShopCardData {
	public Values BallValues;
	public Values CredValues;
	public Values DiamondValues;

	[Serializable]
	public class Values {
		public int Rare_Value;
		public int Epic_Value;
	}
}
}
