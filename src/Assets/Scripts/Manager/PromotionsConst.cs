namespace com.quavovel.bball.api
{
	// Promotion ids and trigger locations, as named in PromotionsData.
	public static class PromotionsConst
	{
		public const string ID_STARTERBAG = "STARTER_BAG";
		public const string ID_FBLOGIN = "FB_LOGIN";

		public const string L_MATCH_END_SCREEN = "MATCH_END_SCREEN";
	}
}
