/*
 * UI listener for login and registration, each passed a LogInInfo.
 */
namespace com.quavovel.bball.ui
{
	public interface ILogIn : IUIListener
	{
		void onQuavovelLogin (LogInInfo lInfo);

		void onRegistration (LogInInfo lInfo);
	}
}
