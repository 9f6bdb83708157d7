using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;

namespace com.quavovel.bball.vfx
{
	// The info canvas under a revealed bag card: name, level, rarity and the progress towards the next level.
	public class BagItemInfoCanvas : BMonoBehaviour
	{
		public GameObject InfoCanvas;
		public Text CardName;
		public Text LevelNo;
		public Text Rarity;
		public Text ProgressText;
		public Image ProgressFG;
		public Sprite ballLevelUpBGImage;
		public GameObject ballArrow;
		public GameObject ballGlow;
		public GameObject[] Stars;
		public Image[] glows;
		public GameObject setCompleted;
		public GameObject setCompleteVFXPrefab;
	}
}
