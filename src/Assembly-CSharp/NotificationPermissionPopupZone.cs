/*
 * Holds the popup's description text and its allow and not-now buttons; destroyMe only sets the
 * Animator trigger that plays the popup's destroy animation.
 */
using UnityEngine;


//this class for destroying popup using animtion

namespace com.quavovel.bball.zone
{
    public class NotificationPermissionPopupZone: MonoBehaviour
    {
        public UnityEngine.UI.Text description;
        public UnityEngine.UI.Button allow;
        public UnityEngine.UI.Button notNow;


        public NotificationPermissionPopupZone() {
        }

        public void destroyMe() {
            transform.GetComponent<Animator> ().SetTrigger ("DestroyPopupAnimation");
        }

    }
}
