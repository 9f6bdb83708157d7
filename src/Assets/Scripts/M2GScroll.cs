/*
 * Coroutine that slides a scroll content panel horizontally so a chosen object ends up near
 * mid-screen. It projects the object through a camera, adds the object's offset from the content
 * pivot, and clamps the result to fixed horizontal limits. It then moves the panel there over a
 * set number of frames or all at once. While it runs, it disables the parent ScrollRect so user
 * dragging can't fight the motion. The lock and the cached object are shared between calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.manager;
public class M2GScroll : MonoBehaviour
{
    GameObject objectCache;

    bool locked;
    float scrollLowerLimit = 10, scrollLowerLimitForBrackets = -162, scrollHigherLimit = 166;

    /// <summary>
    /// A repeat call for the same object while a scroll is still running exits at once. A call for
    /// a different object starts another slide. When cam is null, the UI back canvas camera is
    /// used.
    /// </summary>
    public IEnumerator autoScroll(Transform objectTransform, GameObject scrollContent, bool shouldLerp = true, int frame = 50, Camera cam = null,bool forBrackets = false)
    {
        if (objectCache != null && objectCache == objectTransform.gameObject && locked)
        {
            yield break;
        }

        var sr = GetComponentInParent<ScrollRect>();
        if (sr != null)
        {
            sr.enabled = false;
        }
        locked = true;
        objectCache = objectTransform.gameObject;

        
        cam = cam == null ? Singleton<UIManager>.Instance.mZone.UICanvas_Back.worldCamera : cam;

        //screen coord of object
        Vector3 ObjectScreenCoord = cam.WorldToScreenPoint(objectTransform.position);

        //distance from pivot to object
        float pivotWorldPos = scrollContent.transform.position.x;
        // Horizontal gap from the object to the content pivot, e.g. pivot at x=5 and object at x=3
        // gives 2, so moving the pivot to (mid + 2) brings the object to mid.
        float offsetBtnPivotNobject = pivotWorldPos - objectTransform.position.x;

        //mid of screen in world coord
        float midScreenInWorldCoord = cam.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, ObjectScreenCoord.y, ObjectScreenCoord.z)).x * 2;
        
        //final position
        float finalPos = midScreenInWorldCoord + offsetBtnPivotNobject;//after applying the offset, distance from mid of screen to pivot of panel
        // The clamp keeps the panel inside its range, e.g. finalPos 200 becomes 166. Bracket
        // scrolling allows x down to -162, while the normal lower limit is 10.
        Vector3 scrollTargetPos = new Vector3(Mathf.Clamp(finalPos, forBrackets ? scrollLowerLimitForBrackets : scrollLowerLimit, scrollHigherLimit), scrollContent.transform.position.y, scrollContent.transform.position.z);

        if (shouldLerp)
        {
            // Splits the distance into equal per-frame steps, e.g. 100 units over 50 frames is 2
            // per frame. The final assignment below snaps to the exact target so rounding leaves
            // no drift.
            float perFrameDis = (scrollTargetPos.x - scrollContent.transform.position.x)/frame;
            while (frame > 0)
            {
                scrollContent.transform.position += new Vector3(perFrameDis, 0, 0);
                frame--;
                yield return new WaitForEndOfFrame();
            }
            scrollContent.transform.position = scrollTargetPos;
        }
        else
        {
             scrollContent.transform.position = scrollTargetPos;
        }

        // Unlocking and re-enabling the ScrollRect happen only after the slide finishes.
        locked = false;
        if (sr != null)
        {
            sr.enabled = true;
        }
    }
}
