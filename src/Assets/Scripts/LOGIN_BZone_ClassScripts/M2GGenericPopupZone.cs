/*
 * Holds the inspector-assigned references of the M2G popup: shared background objects, one
 * serializable struct of controls for each popup variant, and the holder array that resetZoneState
 * switches off. Each show method resets the holders, then hands off to setPopupType on the sibling
 * M2GGenericPopupManager, which switches on the holder for that variant.
 */
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.util;
using com.quavovel.bball.manager;
using System;
using UnityEngine.UI;

namespace com.quavovel.bball.zone {
	public class M2GGenericPopupZone : BZone
	{
		/// <summary>
		/// Every entry is deactivated by resetZoneState, so entries must be non-null. An empty
		/// array leaves every holder as it is.
		/// </summary>
		public GameObject[] holder;
		public GameObject blackBg;
		public GameObject popUpHolder;
		public GameObject popUpCommonBg;
		public UnlockSpriteHolder unlockSpriteHolder;
		public BracketOpenHolder bracketOpenHolder;
		public BeginYourMarch beginYourMarch;
		public M2GCompleteHolder m2GCompleteHolder;
		public GameObject crossButton;
		public Image mainMapImage;

		[Serializable]
		public struct UnlockSpriteHolder
		{
			public GameObject mObj;

            public Button unLockedButton;
			public Button TryItButton;
			public Text desc_1;
			public Text desc_2;
			public Text desc_3;
			public Text unlockLevlText;
		}

		[Serializable]
		public struct BracketOpenHolder
		{
			public GameObject mObj;
			public Button bracketOpen;
			public Text desc_1;
			public Text desc_2;
			public Text desc_3;
		}

		[Serializable]
		public struct M2GCompleteHolder
		{
			public GameObject mObj;
			public Text M2GCompleteText;
			public Text TotalTime;
			public Button seeYourRanking;
			public Image mapImage;
		}

		[Serializable]
		public struct BeginYourMarch
		{
			public GameObject mObj;
			public Text desc_1;
			public Text desc_2;
			public Text desc_3;
			public Button Continue;
			public Button crossBtn;
			public Image mapImage;
		}



		public override void resetZoneState() {
			for (int i=0; i<holder.Length; i++) {
				holder[i].SetActive(false);
			}
		}

		/// <summary>
		/// This reset is needed because setPopupType's M2G_OVER case does not reset the holders
		/// itself.
		/// </summary>
		public void showM2GCompletePopUp() {
			resetZoneState();
			GetComponent<M2GGenericPopupManager>().setPopupType(M2GPopupType.M2G_OVER);
		}
		public void showBeginYourMarch() {
			resetZoneState();
			GetComponent<M2GGenericPopupManager>().setPopupType(M2GPopupType.M2G_BEGIN_MARCH);
		}
	}
}
