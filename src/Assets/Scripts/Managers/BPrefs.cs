namespace com.quavovel.bball.api
{
	// Base of the classes that name PlayerPrefs keys.
	public class BPrefs
	{
	}
}
