/*
 * Level and title change notices; the bool says whether it was an increment.
 */
namespace com.quavovel.bball.listener
{
	public interface ILevelChangeListener
	{
		void levelChanged (bool increment);

		void titleChanged (bool increment);
	}
}
