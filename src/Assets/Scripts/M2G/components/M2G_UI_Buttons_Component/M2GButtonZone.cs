/*
 * Inspector-set references for the M2G button's progress bar. M2GButtonController writes the fill
 * amount of the fill object's image, and resetZoneState does nothing.
 */
using System;
using UnityEngine;

using com.quavovel.util;
using com.quavovel.bball.play.zone;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.data;

namespace com.quavovel.bball.ui
{
	public class M2GButtonZone : BZone
	{
		
		[Serializable]
		public struct ProgressContainer
		{
			public GameObject progressBarEmpty;
			public GameObject progressBarFill;
		}
		
		public ProgressContainer progressContainer;

		public override void resetZoneState() {}
	}
}
