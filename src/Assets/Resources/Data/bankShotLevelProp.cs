using com.quavovel.bball.util;
using UnityEngine;

namespace com.quavovel.bball.util
{
/// <summary>
/// Not marked Serializable, so Unity will not save or show it.
/// </summary>
public struct BackBoardBonusNode
{
	//reward for given get.Defined in a enumeration to generalize the logic
	public BackBoardBonuses bankShotType;

	 public int bankShotsTimeEvent;
}
}
