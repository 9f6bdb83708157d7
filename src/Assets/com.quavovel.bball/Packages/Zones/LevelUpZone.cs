/*
 * Plain MonoBehaviour, not a BZone, holding the level-up prefabs and their parents, VFX objects, a
 * vertical scrollbar, the fill bar with its effect, two stash canvases and the fill bar amounts.
 */
using UnityEngine;
using com.quavovel.bball.manager;
using System;

public class LevelUpZone : MonoBehaviour {

	[Serializable]
	public struct FillBarData
	{
		public int increseAnimAmount;
		public int increaseNormalAmount;
	}

    public GameObject LevelUpPrefab;
	public GameObject ScrollParent;
	public GameObject TitleUpPrefab;
	public GameObject ArenaUnlockPrefab;
	public GameObject BagRewardForAchievementPrefab;
	public GameObject levelUpBagVfx;
	public GameObject TitleUp_VFX;
    public GameObject LevelUpParent;
    public BScrollbar verticalScrollbar;
	public RectTransform FillBar;
	public GameObject FillEffect;
	public GameObject UIStashCanvas;
	public GameObject UIStashPopCanvas;
	public FillBarData fillBarData;
}
