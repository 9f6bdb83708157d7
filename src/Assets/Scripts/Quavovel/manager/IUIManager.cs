/*
 * Manager that refreshes UI from an IInfo object.
 */
using com.quavovel.util;

namespace com.quavovel.bball.manager
{
	public interface IUIManager : IManager
	{
		void updateInfo (IInfo uInfo);
	}
}
