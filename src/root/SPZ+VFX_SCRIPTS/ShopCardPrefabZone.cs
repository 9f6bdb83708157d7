using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.util;

namespace com.quavovel.bball.vfx
{
	// A card coming out of a bag: its picture, value and the trail of its rarity.
	public class ShopCardPrefabZone : BZone
	{
		public SpriteRenderer ballImage;
		public Text ValueText;
		public GameObject BG;

		public GameObject commonTrail;
		public GameObject rareTrail;
		public GameObject epicTrail;

		public void trailSelector(CardType cardType)
		{
			commonTrail.SetActive(cardType == CardType.COMMON);
			rareTrail.SetActive(cardType == CardType.RARE);
			epicTrail.SetActive(cardType == CardType.EPIC);
		}

		public override void resetZoneState()
		{
			BG.SetActive(false);
		}
	}
}
