/*
 * Serializable references for the shoot mode switch prompt: root object, title, yes and no
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.bball.util;

namespace com.quavovel.bball.ui
{
	[System.Serializable]
	public struct SwitchShootMode
	{
		public GameObject mObj;
		public Text title;
		public Button yes;
		public Button no;
	}
}
