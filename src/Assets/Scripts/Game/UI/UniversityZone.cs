using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;

namespace com.quavovel.bball.ui
{
	// The university (school) selection screen: search field and the list of schools.
	public class UniversityZone : BZone
	{
		public Transform UniversityScreen;
		public Text searchText;
		public GameObject cancelButton;
		public GameObject content;
		public Transform contentPanel;
		public Transform universityPrefab;

		// Hides every school of the list (a search then shows the matching ones).
		public void deActivateSchools()
		{
			foreach (Transform school in contentPanel)
			{
				school.gameObject.SetActive(false);
			}
		}

		public override void resetZoneState()
		{
			contentPanel.DestroyChilds();
		}
	}
}
