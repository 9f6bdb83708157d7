/*
 * Chat panel keys: prefab, info container and length.
 */
namespace com.quavovel.bball.util
{
	public enum panelDataRetType
	{
		chatPrefab,chatInfoContainer,chatLength
	}
}
