/*
 * Holds references for the chat panel: the rematch button, the scroll areas, the user and rival
 * chat bubbles, and the page-dot and handle sprites. Resetting hides both bubbles and shows the
 * selection panel again.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.api;

public class ChatZone : BZone
{
	//Public Variables
	public Button RematchButton;
	public GameObject ScrollParent;
	public GameObject ScrollView;
	public GameObject scrollContent;
	public GameObject ChatSelectionPanel;
	public chatPopUp chatUser;
	public chatPopUp chatRival;
	public Image[] dots;
	public Sprite dotOn;
	public Sprite dotOff;
	public GameObject chatPrefab;
	public Image chatHandle;
	public Sprite chatOn;
	public Sprite chatOff;

	[System.Serializable]
	public struct chatPopUp{
		public GameObject Chat_PopUpParent;
		public Text Chat_PopUpText;
		
	}

	public override void resetZoneState (){
		chatUser.Chat_PopUpParent.SetActive(false);
        chatRival.Chat_PopUpParent.SetActive(false);

        ChatSelectionPanel.SetActive(true);
    }
}
