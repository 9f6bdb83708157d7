/*
 * Gathers the game's button toggles and a few target transforms; resetting the zone switches every
 * toggle in the group off.
 */
using UnityEngine;
using com.quavovel.util;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace com.quavovel.bball.ui
{
    public class GameUIToggles : BZone
    { 
        public ToggleGroup gameButtonToggles;    		
		public Transform university, diamond, cred, locker, shop;
        
		public override void resetZoneState()
		{
            gameButtonToggles.SetAllTogglesOff();
		}
	}
}
