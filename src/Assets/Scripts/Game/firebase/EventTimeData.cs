using UnityEngine;
using System;

namespace com.quavovel.bball.data
{
	/// <summary>
	/// One 3 point contest live event: the time windows of its rounds.
	/// </summary>
	[Serializable]
	public class EventTimeData
	{
		public RoundTimeData[] roundTimeData;
	}
}
