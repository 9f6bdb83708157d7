/*
 * Start waits for the end of a frame and starts an empty coroutine. Then, depending on its flags,
 * it starts in-app billing, sends a login request whose callback reads the user's stats, and
 * either runs MyStudyMethod or reads the ScoreManager object's name. MyStudyMethod logs the
 * current time with slashes replaced by dashes and shows that change() edits a dmo through its
 * reference. CheckStrings reveals entries of texts in timed steps.
 */
using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.dto;
using com.quavovel.bball.manager;
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using SocketIO;


public class belrenix_Testing_Script : BMonoBehaviour {

    public string mCheck;
    public int mInt;
    bool checkInApp;
    bool checkFB;
    public bool myStudyMethod;
    AssetBundle bundle;
    public int xp;
    float y;
    float x;
    public GameObject[] texts;

	double boom = 1.00000571392e+11;
	double boom1 = 1.9000020992e+10;
	double diff = 300;

    public void Buy()
    {
        
    }
    void testCo()
    {
        StartCoroutine(StartCo());
    }

    IEnumerator StartCo()
    {
        
        yield return null;
    }

	// Use this for initialization
	IEnumerator Start () {


        yield return new WaitForEndOfFrame();
        testCo();



        if (checkInApp)
        {
			Singleton<InAppBillingManager>.Instance.startEngine();
        }

        if (checkFB)
        {
            Singleton<UIManager>.Instance.fbManager.sendFacebookLoginRequest(() =>
                                                                                    {
                                                                                        userStatsData c = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats;
            }
            );
        }

        if (myStudyMethod)
		{
			MyStudyMethod();
		}
		else
		{
            string hj = Singleton<ScoreManager>.Instance.gameObject.name;
        }

    }

    void AssetBundleWork() {
       
    }

    T myMethod<T>(T amc)
    {
        T re = amc;
        return re;
    }

    void MyStudyMethod()
	{
        string z;
        DateTime dt = DateTime.Now;
        z = dt.ToString();
        // The replace only changes the output when the current culture writes dates with slashes.
        string p = z.Replace("/", "-");

        Debug.LogError(p);


        Type mytype = typeof(SevenDayRetentionManager);
        dmo mDMO = new dmo();
        mDMO.HoursMaxMultiplier = 1;
        // dmo is a class, so change edits the same object and the log prints 2, not 1.
        change(mDMO);
        Debug.Log("HMM: " + mDMO.HoursMaxMultiplier);
    }

    public class dmo{
        public int HoursMaxMultiplier;
    }
    void change(dmo mcbd)
    {
        mcbd.HoursMaxMultiplier = 2;
    }

    void ReturnMultipleMethod(out int a, out int b)
    {
        a = 5;
        b = 3;
    }

    public enum fr { qw, we };
    public void met(fr a){}

    public void onButtonClick()
    {
    }

    IEnumerator CheckStrings()
    {
        yield return new WaitForSeconds(5f);
        texts[0].SetActive(true);
        yield return new WaitForSeconds(5f);
        // Entries 1 through 5 appear together after the second wait and entry 6 two seconds later,
        // so texts needs at least seven elements.
        for (int i = 1; i <= 5; i++)
        {
            texts[i].SetActive(true);
        }
        yield return new WaitForSeconds(2f);
        texts[6].SetActive(true);
    }
}
