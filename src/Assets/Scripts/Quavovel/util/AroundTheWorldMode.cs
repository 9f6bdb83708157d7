/*
 * WAR_ROOM, WORLD_CLASH and STREET_BALLER all alias NORMAL, value 0.
 */
namespace com.quavovel.bball.util
{
	public enum AroundTheWorldMode
	{
		NORMAL, MARCH_TO_GLORY,THREE_POINTER_CHALLENGE,PLAY_WITH_FRNDS,
		WAR_ROOM = NORMAL, WORLD_CLASH = NORMAL, STREET_BALLER = NORMAL
	}
}
