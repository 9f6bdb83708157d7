using System;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;

namespace com.quavovel.bball.vfx
{
	// The popup of a completed university gear set, with its "put it on" button.
	public class UniGearSetPopUpController : BMonoBehaviour
	{
		public Text title;
		public Button putItOnButton;

		public void setData(string setId, string titleText, Action onPutItOn)
		{
			title.text = titleText;
			putItOnButton.onClick.RemoveAllListeners();
			putItOnButton.onClick.AddListener(() => onPutItOn());
		}

		public void destroyMe()
		{
			putItOnButton.onClick.RemoveAllListeners();
			Destroy(gameObject);
		}
	}
}
