namespace com.quavovel.bball.util
{
	// Ball states as the shop's back end names them.
	public static class BackEndCallType
	{
		// a ball whose court is not reached yet
		public const CardState COMING_SOON = CardState.LOCKED;
	}
}
