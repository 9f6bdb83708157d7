/*
 * Test harness for bot action lists. Pressing 1 requests bot data for Elo 400 to 1000 in steps of
 * 50, which is 13 requests, each sent only after the previous reply arrives. Every reply is parsed
 * as an action list, and its uid is recorded in badLists if any action waits less than 0.05 s
 * before the next.
 */
using UnityEngine;
using UnityEngine.Events;
using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.api.response;
using com.quavovel.bball.manager;
using System.Collections;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.util;
using System.Collections.Generic;
using System;

public class ListTesting : MonoBehaviour {

    bool actionListReceived;
    int elo = 400;
    List<string> badLists = new List<string>();



    void Start()
    {

    }

	void Update () {
		
        if(Input.GetKeyDown(KeyCode.Alpha0))
        {
            foreach(string badString in badLists)
            {
            }

        }

        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            // Stops any run in progress so two loops never share the flag.
            StopAllCoroutines();
            StartCoroutine(repeatedlyTestLists());
        }
	}

   

   

    IEnumerator repeatedlyTestLists()
    {
        elo = 400;
        // Starts true so the first request goes out at once.
        actionListReceived = true;
        while (elo < 1050)
        {
            while (!actionListReceived)
            {
                yield return null;
            }

            // Cleared before each request, so the loop waits for testActionList to set it. If the
            // callback never fires, the coroutine waits forever.
            actionListReceived = false;
            Singleton<DashboardManager>.Instance.GetBotData(new BotDataInfo(elo), (result) =>
            {
                            testActionList(result);
            });
            elo += 50;

        }
    }






    /// <summary>
    /// Replies that arrive while no request is pending are ignored. A parsed reply, or a null
    /// parse, sets the flag so the loop moves on. The Contains check keeps each uid in badLists
    /// once, however many short waits its list has.
    /// </summary>
    public void testActionList(string actionListJson)
    {
        // This is used to check that the bots ActionList is working correctly

        if (!actionListReceived)
        {
            PlayerBotController.ActionListWrapper actionListWrapper = JsonUtility.FromJson<PlayerBotController.ActionListWrapper>(actionListJson);
            if (actionListWrapper != null)
            {
                actionListReceived = true;

                foreach (PlayerBotController.BotAction botAction in actionListWrapper.botActionList)
                {
                    if (botAction.waitTimeForNextAction < 0.05f && !badLists.Contains(actionListWrapper.uid))
                    {
                        badLists.Add(actionListWrapper.uid);
                    }
                }
            }
            else
            {
                actionListReceived = true;
            }
        }
        else
        {
            actionListReceived = true;
        }
    }
}
