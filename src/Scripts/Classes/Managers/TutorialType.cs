using com.quavovel.bball.util;

namespace com.quavovel.bball.manager
{
	// The tutorial stages GameManager.tutorialType is checked against: all run with the tutorial on.
	public static class TutorialType
	{
		public const Tutorial BASIC = Tutorial.ENABLED;
		public const Tutorial FTUE = Tutorial.ENABLED;
		public const Tutorial FTUE_TUT = Tutorial.ENABLED;
		public const Tutorial GamePlay = Tutorial.ENABLED;
		public const Tutorial Tutorial1 = Tutorial.ENABLED;
	}
}
