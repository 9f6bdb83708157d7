/*
 * Debug singleton. testMethod runs choseRandom 50 times, logs how often each of the 15 letters was
 * picked, and then zeroes the counts. clearCounter delays a reset of counter. OnGUI draws Elo and
 * XP and an ADD XP button while showGUI is set.
 */
using System.Collections.Generic;
using UnityEngine;
using com.quavovel.util;
using System;
using com.quavovel.bball.api;
using com.quavovel.bball.ui;
using com.quavovel.bball.manager;
using com.quavovel.bball.data;
using com.quavovel.bball.play.manager;

public class Test : Singleton<Test>
{
    public bool showGUI;
    string[] strArray = new string[] { "A", "B", "C", "D", "E","F","G","H","I","J","K","L","M","N","P"};
    /// <summary>
    /// Its size must match strArray, because choseRandom and testMethod use the same index for
    /// both.
    /// </summary>
    int[] countArray = new int[15];
	void Start () {
        
	}

    public void testMethod()
    {
        for (int j = 0; j < 50; j++)
        {
            choseRandom();
        }
        for (int k = 0; k < strArray.Length; k++)
        {
            Debug.Log(strArray[k] + " " + countArray[k]);
            countArray[k] = 0;
        }
    }

    public void choseRandom()
    {
        List<string> newChosenArray = new List<string>();
        int halfOfTheArrayVal = strArray.Length / 2;
        int totArrayItems = strArray.Length;

        for(int i = 0; i < strArray.Length; i++)
        {
            // The integer Range leaves out its maximum, so val runs from 1 to totArrayItems - 1.
            // At the start that is 1 to 14, and values 8 to 14 pick, a 50% chance.
            int val = UnityEngine.Random.Range(1,totArrayItems);
            if(val > halfOfTheArrayVal)
            {
                newChosenArray.Add(strArray[i]);
                countArray[i] += 1;
                
                totArrayItems -= 1;
                // Both bounds shrink after each pick, so no more than 7 letters are chosen in one
                // call.
                halfOfTheArrayVal -= 1;
                
                if(halfOfTheArrayVal == 0)
                {
                    break;
                }
            }
        }
    }

    int counter;
    public int Counter { get { return counter; } set { counter = value; } }
    public void clearCounter(float timer) {
        // Cancelling first means repeated calls push the reset later. It also cancels any other
        // pending Invoke on this object.
        CancelInvoke();
        Invoke("resetCounter", timer);
    }

    void resetCounter() {
        Debug.Log("counter resetted to 0");
        counter = 0;
    }

    private static UnityEngine.Events.UnityAction<int> ail;

    void OnGUI() {
        if(showGUI) {
			GUI.TextArea(new Rect(Screen.width*0.3f, Screen.height*0.001f,Screen.width*0.25f, Screen.height*0.0215f),"Elo -> " + Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.EloRating);
            GUI.TextArea(new Rect(Screen.width*0.65f, Screen.height*0.001f,Screen.width*0.25f, Screen.height*0.0215f), "XP -> " + Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.XP);

            if(GUI.Button(new Rect(0, Screen.height * 0.4f, Screen.width * 0.4f, Screen.height * 0.1f), "ADD XP")) {
                // Adds 50 XP, and the callback redraws the user info panel.
                Singleton<LevelManager>.Instance.addXp(50, (currentXP) => {
                    Singleton<UIManager>.Instance.gameUIManager.showUserInfo(true);
                });
            }
		}
    }
}
