using System;
using UnityEngine;
using UnityEngine.UI;

using com.quavovel.util;

namespace com.quavovel.bball.manager
{
	// The stash's ball and gear card screen, and the canvases the level-up popups use.
	public class UIStashBallZone : BZone
	{
		[Header("Cards")]
		public GameObject ballCardCanvas;
		public GameObject ballTypeContainer;
		public GameObject gearTypeContainer;
		public GameObject ballTypePrefab;
		public GameObject ballCardPrefab;
		public GameObject ballCardOption;
		public Transform ballCardOptionContainer;
		public Transform ballInfoPopUpParent;
		public Transform ballDetailPopUpView;
		public ScrollController scrollController;
		public GameObject avatarView;

		[Header("Popups")]
		public GameObject popupView;
		public GameObject popUpParent;
		public GameObject canvasEffect;
		public GameObject cameraCanvasEffect;
		public GameObject levelUpPrefab;
		public GameObject levelUpVfx;
		public GameObject BagRewardForLevelUpPrefab;
		public GameObject TittleHolder;
		public GameObject tittleUpVfx;
		public GameObject ArenaUnlockedHolder;
		public GameObject arenaUnlockVfx;

		[Serializable]
		public class FtueChanges
		{
			public GameObject TapTheSS;
			public GameObject blackBg;
			public GameObject pointer;
		}
		public FtueChanges ftueChanges;

		// status: the card canvas; gear / ball: which card list is shown on it
		public void ActivateBallCanvas(bool status, bool gear, bool ball)
		{
			ballCardCanvas.SetActive(status);
			gearTypeContainer.SetActive(status && gear);
			ballTypeContainer.SetActive(status && ball);
			if (!status)
			{
				ballCardOption.SetActive(false);
			}
		}

		// Clears the ball card rows so that they are generated again.
		public void resetCardPanel()
		{
			ballCardOption.transform.SetParent(ballCardOptionContainer, true);
			ballCardOption.SetActive(false);
			ballTypeContainer.transform.DestroyChilds();
		}

		public override void resetZoneState()
		{
			ballCardOption.transform.SetParent(ballCardOptionContainer, true);
			ballCardOption.SetActive(false);
			ballInfoPopUpParent.DestroyChilds();
		}
	}
}
