namespace com.quavovel.bball.util
{
	// Popups logged to analytics by name.
	public enum PopupType
	{
		InsufficientCurrencyPopup,
		PromotionalOfferPopup,
		RateUsPopup,
		TournamentRewardPopUp
	}
}
