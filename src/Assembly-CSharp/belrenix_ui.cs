/*
 * On Start, creates five copies of uiPrefab and parents each one under the scene object named
 * Content, which is looked up by name for each copy.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using com.quavovel.util;

public class belrenix_ui : BMonoBehaviour
{
    public GameObject uiPrefab;
    // Use this for initialization
    void Start ()
    {
        GameObject qw = Instantiate(uiPrefab);
        // Passing false keeps the prefab's local position, rotation and scale relative to Content
        // rather than its world placement.
        qw.transform.SetParent(GameObject.Find("Content").transform, false);

        GameObject wq = Instantiate(uiPrefab);
        wq.transform.SetParent(GameObject.Find("Content").transform, false);
        GameObject qa = Instantiate(uiPrefab);
        qa.transform.SetParent(GameObject.Find("Content").transform, false);
        GameObject aq = Instantiate(uiPrefab);
        aq.transform.SetParent(GameObject.Find("Content").transform, false);
        GameObject wa = Instantiate(uiPrefab);
        wa.transform.SetParent(GameObject.Find("Content").transform, false);
	}

}
