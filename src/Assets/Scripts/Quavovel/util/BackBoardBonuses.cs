namespace com.quavovel.bball.util
{
	public enum BackBoardBonuses
	{
		/// <summary>
		/// Explicit values 0 to 5; D5 to P3 line up with the BankShotTypes order.
		/// </summary>
		D5 = 0, D2 = 1, D1 = 2, BF = 3, P3 = 4,NONE=5  // cases: out of 5 diamonds, 2 diamonds, 1 diamond, boostFiller, Points
	}
}
