namespace com.quavovel.bball.manager
{
	// Court (EnvironmentZone.courtArray index) loaded for a kind of play.
	public static class EnvironmentType
	{
		public const int CHALLENGE = 4;
		public const int TUTORIAL = 4;
	}
}
