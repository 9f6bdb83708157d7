/*
 * Fills one day slot of a seven-day prize row. showValues records the day's data, shows the
 * amount, icon and day label, and picks the icon sprite from the current SevenDayRetentionManager
 * zone by item type. mshowValues repeats the last call, and hideValues hides all three elements.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.bball.util;
using com.quavovel.util;

public class SevenDayPrefab : MonoBehaviour {

    private int myIndex;
    private SevenDayPrizeInfo minfo;
    private int mdayIndexForPrize;
    public Text Amount;
    public Image Icon;
    public Text Day_Text;
    public Sprite WeekendDone;

	public void showValues(int index, SevenDayPrizeInfo info, int dayIndexForPrize)
	{
		myIndex = index;
		minfo = info;
		mdayIndexForPrize = dayIndexForPrize;

		Amount.SetActive (true);
		Icon.SetActive (true);
		Day_Text.SetActive (true);

		// Index 6 gets no amount or icon update here, so it keeps whatever text and sprite it
		// already had.
		if (myIndex != 6)
		{
			Amount.text = info.amount.ToString ();

			SevenDayRetentionZone _curSevenDayRetentionZone = Singleton<SevenDayRetentionManager>.Instance.myZone;

			// Item types other than these three keep the icon's previous sprite.
			if (info.itemType == ShopItemType.CREDS) {
				Icon.sprite = _curSevenDayRetentionZone.CredIcon;
			} else if (info.itemType == ShopItemType.DIAMONDS) {
				Icon.sprite = _curSevenDayRetentionZone.DiamondIcon;
			} else if (info.itemType == ShopItemType.BAGS) {
				Icon.sprite = _curSevenDayRetentionZone.BagIcon;
				Icon.GetComponent<RectTransform> ().localScale = new Vector3 (1.0f,1.0f,1.0f);
				// Bags replace the numeric amount set above with the lowercase name of their bag
				// type.
				Amount.text = info.bagType.ToString ().ToLower ();
			}
		}
	}

    /// <summary>
    /// Needs an earlier showValues call; otherwise info is null, and index 0 reaches the
    /// info.amount read.
    /// </summary>
    public void mshowValues()
    {
        showValues(myIndex, minfo, mdayIndexForPrize);
    }

	public void hideValues()
	{
		Amount.SetActive (false);
		Icon.SetActive (false);
		Day_Text.SetActive (false);
	} 
}
