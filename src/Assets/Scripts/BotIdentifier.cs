/*
 * Counts rapid clicks and calls displayIdentification after a burst. Each click resets a timer,
 * and a gap over 0.5 seconds clears the count. The fifth click in a burst triggers the call, whose
 * branches by multiplayer or bot game type are empty.
 */
using UnityEngine;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using com.quavovel.bball.play.manager;

using com.quavovel.util;

public class BotIdentifier : MonoBehaviour {

	int clickCount = 0;
	float lastClickTimeInterval = 0;
	
	GUIStyle style;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		lastClickTimeInterval = lastClickTimeInterval + Time.deltaTime;

		// Example: five clicks each within 0.5 s of the last bring clickCount to 5, which passes
		// the check below.
		if(lastClickTimeInterval > 0.5f)
		{
			clickCount = 0;
		}

		if(clickCount > 4)
		{
			lastClickTimeInterval = 0;
			displayIdentification();
		}
	}

	public void clicked()
	{
		clickCount++;
		lastClickTimeInterval = 0;
	}

	void OnGUI()
	{
	}

	void displayIdentification()
	{
		clickCount = 0;

		if(BManager<GameManager>.Instance.gameType == GameType.MULTIPLAYER)
		{
		}
		else if(BManager<GameManager>.Instance.gameType == GameType.BOT)
		{
		}
	}
}
