/*
 * Download item kinds: GEAR at 0, UNIVBRANDING at 1.
 */
namespace com.quavovel.bball.util
{
	public enum downloadItemType
	{
        GEAR,
        UNIVBRANDING
    }
}
