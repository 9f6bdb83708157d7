/*
 * Serializable references to the top bar's cred and diamond texts and icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.quavovel.bball.ui
{
	[System.Serializable]
	public struct TopBar
	{
		public GameObject mObj;
		public Text cred;
		public Text diamond;
		public Image credIcon;
		public Image diamondicon;
	}
}
