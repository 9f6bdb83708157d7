/*
 * Info board zone whose reset shows both its main transform and its info button through the
 * SetActive extension helper.
 */
using UnityEngine;
using com.quavovel.bball.manager;
using com.quavovel.util;
using UnityEngine.UI;
using com.quavovel.bball.api;
using UnityEngine.EventSystems;

namespace com.quavovel.bball.ui
{
	public class InfoBoardZone : BZone
	{
        public Transform mObj;
        public Transform infoButton;

		public override void resetZoneState()
		{
			ExtensionMethods.SetActive(mObj, true);

            ExtensionMethods.SetActive(infoButton, true);
        }	
	}

}
