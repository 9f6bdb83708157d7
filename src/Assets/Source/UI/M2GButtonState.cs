/*
 * Serializable references for an M2G button: coloured and grey sprites, locked and unlocked
 * objects, and unlock, wins and timer texts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.quavovel.bball.ui
{
	[System.Serializable]
	public struct M2GButtonState
	{
		public GameObject mObj;
		public Sprite coloured;
		public Sprite grey;
		public GameObject unlocked;
		public GameObject locked;
		public Text m2gUnlocked;
		public Text matchesWon;
		public Text timerText;
	}
}
