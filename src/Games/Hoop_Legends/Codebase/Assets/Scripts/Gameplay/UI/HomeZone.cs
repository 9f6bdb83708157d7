/*
 * Holds the home screen's soft and hard currency labels; resetting the zone changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.api;
using UnityEngine.EventSystems;

namespace com.quavovel.bball.ui
{
	public class HomeZone : BZone 
	{
        public Text softCurrency;
        public Text hardCurrency;

        public override void resetZoneState()
		{			
		}
	}
}
