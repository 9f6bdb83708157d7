/*
 * Serializable references to the loading screen object, its texts and progress bar image.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.bball.util;

namespace com.quavovel.bball.ui
{
	[System.Serializable]
	public struct Loading
	{
		public GameObject myObj;
		public Text loadingText;
		public Text discription;
		public Image progressBar;
		public Text loading;
	}
}
