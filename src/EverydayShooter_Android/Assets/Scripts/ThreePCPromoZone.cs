/*
 * Holds references for a 3PC promo panel: a bag image, two currency images, original and
 * discounted costs, and gold or diamond sprites.
 */
using UnityEngine;
using UnityEngine.UI;
public class ThreePCPromoZone : MonoBehaviour {


	public Image bagImage;
	public Image currencyImg1;
	public Image currencyImg2;

	public Text orignalCost;
	public Text dicountedCost;
	public Text bagName;

	public Sprite gold;
	public Sprite diamond;

}
