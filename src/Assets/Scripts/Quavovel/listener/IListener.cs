/*
 * An empty interface that declares no members.
 */
namespace com.quavovel.bball.listener
{
	public interface IListener
	{
	}
}
