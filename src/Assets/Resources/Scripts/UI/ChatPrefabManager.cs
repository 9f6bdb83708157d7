/*
 * Drives one chat message button: showValues stores its global message index and shows that
 * message's text. A click passes the index to ChatManager.OnChatMessageSelected.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;

public class ChatPrefabManager : BMonoBehaviour 
{
	public int my_num;
	[HideInInspector]
	Image my_img;

	[HideInInspector]
	private ChatPrefabZone _cZone;

	public ChatPrefabZone cZone {
		get {
			if (_cZone == null) {
				_cZone = GetComponent<ChatPrefabZone> ();
			}
			return _cZone;
		}
	}

	void Start()
	{
		// The lambda reads my_num when the click happens, so an index set by showValues after
		// Start is the one used.
		GetComponent<Button> ().onClick.AddListener ( () => {
			ChatManager.Instance.OnChatMessageSelected(my_num);
		} );
	}
	public void showValues(int count)
	{
		my_num = count;
		cZone.myDescription.text = Singleton<UIManager>.Instance.getPanelData <ChatArray> (panelDataRetType.chatInfoContainer, my_num).Text;
	}

}
