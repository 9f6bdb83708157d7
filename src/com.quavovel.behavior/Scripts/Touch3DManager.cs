/*
 * Sends messages to the object under the pointer on left-button press and release. Once
 * startChecking sets a camera, each press raycasts from it, records the time and the hit object,
 * and sends On3DTouch. Each release raycasts again and sends On3DTap when it hits that same object
 * quickly.
 */
using com.quavovel.util;
using UnityEngine;

/// <summary>
/// This manager is implementation of iPhone 6S 3D Touch.
/// </summary>

public class Touch3DManager : Singleton<Touch3DManager>
{
    internal bool check3DTouch;

    internal float startTime;
    internal GameObject tapObj;
    public Camera touchCamera;

    // Use this for initialization
    void Start()
    {
       
    }
    /// <summary>
    /// Update clears the flag on any press made while no camera is set, so this must be called
    /// again to resume.
    /// </summary>
    internal void startChecking(Camera cam)
    {
        touchCamera = cam;
        check3DTouch = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (check3DTouch)
        {
            if (Input.GetMouseButtonDown(0)) // it is faster than Input.GetTouch(0) for IOS
            {
                if (touchCamera)
                {
                    // Set before the raycast, so a press on empty space still updates it.
                    startTime = Time.time;
                    Ray mRay = touchCamera.ScreenPointToRay(Input.mousePosition);
                    RaycastHit mRaycasthit;
                    if (Physics.Raycast(mRay, out mRaycasthit))
                    {
                        tapObj = mRaycasthit.transform.gameObject;
                        mRaycasthit.transform.gameObject.SendMessage("On3DTouch", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    check3DTouch = false;
                }

            }
        }

        // Called outside the flag check, so releases are tested even while presses are not.
        checkForTap();
    }

    void checkForTap()
    {
        if (Input.GetMouseButtonUp(0)) // it is faster than Input.GetTouch(0) for IOS
        {
            if (touchCamera)
            {
                Ray mRay = touchCamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit mRaycasthit;
                if (Physics.Raycast(mRay, out mRaycasthit))
                {
                    float timeInterval = Time.time - startTime;
                    // A press at 2.00 s and release at 2.10 s gives 0.10 and sends On3DTap; a
                    // release at 2.20 s gives 0.20 and does not.
                    if (tapObj == mRaycasthit.transform.gameObject && timeInterval < 0.14f)
                    {
                        mRaycasthit.transform.gameObject.SendMessage("On3DTap", SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }
}
