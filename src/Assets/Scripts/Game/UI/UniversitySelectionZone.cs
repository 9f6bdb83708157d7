using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.manager;

namespace com.quavovel.bball.ui
{
	// One school of the university list: logo, name and the enrol button.
	public class UniversitySelectionZone : BZone
	{
		public Image uLogo;
		public Text uText;
		public Button enrollButton;
		public Image enrollStamp;
		public Image enrolledBg;

		[HideInInspector]
		public string myid;

		void Start()
		{
			enrollButton.onClick.AddListener(onEnrollClicked);
		}

		public void onEnrollClicked()
		{
			Singleton<UIManager>.Instance.gameUIManager.universityManager.downloadUniversityAssets(myid);
		}

		// Sent to the whole list (BroadcastMessage) when the enrolment is done.
		public void showEnrolledBg()
		{
			bool enrolled = myid == Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId;
			ExtensionMethods.SetActive(enrollButton, !enrolled);
			ExtensionMethods.SetActive(enrollStamp, enrolled);
			ExtensionMethods.SetActive(enrolledBg, enrolled);
		}

		public override void resetZoneState()
		{
			showEnrolledBg();
		}
	}
}
