namespace com.quavovel.bball.util
{
	public enum BankShotTypes
	{
		/// <summary>
		/// Same order as BackBoardBonuses, so a cast between them maps by position.
		/// </summary>
		DIAMOND_5,DIAMOND_2,DIAMOND_1,BOOSTFILLER,POINTS_3  // cases: out of 5 diamonds, 2 diamonds, 1 diamond, boostFiller, Points
	}
}
