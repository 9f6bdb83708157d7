/*
 * Serializable references to the FB login success popup's title, reward text, diamond icon and
 * collect button.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.bball.util;

namespace com.quavovel.bball.ui
{
	[System.Serializable]
	public struct FBLoginSuccessPopUp
	{
		public Text Title;
		public Text rewardAmount;
		public GameObject diamondIcon;
		public Button CollectButton;
	}
}
