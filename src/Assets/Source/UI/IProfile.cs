/*
 * Profile UI listener for picking a university by id or clicking it.
 */
namespace com.quavovel.bball.ui
{
	public interface IProfile : IUIListener
	{
		void onSelectUniversity (int id);

		void onUniversityClicked ();
	}
}
