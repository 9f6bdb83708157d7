/*
 * Holds inspector references for the map screen: background, scroller and its content, node
 * arrays, leaderboard timer, back, won and lost buttons, and an energy popup prefab. Its reset
 * does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
namespace com.quavovel.bball.zone
{
	public class M2GMapZone : BZone
	{
		public Image MapBg;
		public Image cutting;

		public M2GScroll m2GMapScroller;
		public GameObject m2GContent;

		public GameObject[] allNodesArray;
		public GameObject[] nodeArrayActive;

		//UIElements
		public GameObject LeaderBoardButton;
		public Text leaderBoardTimer;
		public Button backButton;

		public GameObject wonButton, lostButton;

		public GameObject energyPopupPrefab;

		public override void resetZoneState()
		{

		}

	}
}
