/*
 * Menu board zone with one toggle per main section in a shared toggle group. Resetting turns every
 * toggle in the group off, so no section stays selected.
 */
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.play.manager;
using UnityEngine.UI;
using com.quavovel.bball.manager;
using com.quavovel.bball.api;
using com.quavovel.bball.enums;
using com.quavovel.bball.play;
using UnityEngine.EventSystems;

namespace com.quavovel.bball.ui
{
	public class MenuBoardZone : BZone
	{
		public Transform mObj;
        public ToggleGroup mToggleGroup;
        public Toggle home, locker, shop, bChallenge, university;
		
		public override void resetZoneState()
		{				
			mToggleGroup.SetAllTogglesOff();
		}
	}
}
