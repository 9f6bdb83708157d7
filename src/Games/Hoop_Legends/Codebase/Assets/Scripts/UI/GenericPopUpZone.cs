using UnityEngine;
using com.quavovel.util;
using UnityEngine.UI;
using com.quavovel.bball.manager;
using com.quavovel.bball.api;

namespace com.quavovel.bball.ui
{
    public class GenericPopUpZone : BZone
    {
        public Text heading;            //Heading of the pop up
        public Text bodyText;           //body text for the generic pop up
        public GameObject BlackBg;      //BlackBg for all the major popups.
        public GameObject Holder;       //main holder of this object
        public Button PositiveButton;   //Positive Button for generic pop up text
        public Button NegativeButton;   //Negetive Button for generic pop up text
        public Button CloseButton;      //Cross button for generic pop up text


        public override void resetZoneState()
        {

        }

        /// <summary>
        /// The 0.25 s delay gives the close animation time to play before the object goes. The
        /// Animator must sit on Holder.
        /// </summary>
        public void destroyMe()
        {
            Holder.transform.GetComponent<Animator>().SetTrigger("DisablePopupAnimation");
            // Invoke finds the method by name, so renaming destroyObjAfterSomeTime breaks this
            // call without a compile error.
            Invoke("destroyObjAfterSomeTime", 0.25f);
        }

        void destroyObjAfterSomeTime()
        {
            // Turned off explicitly, since Destroy removes only this GameObject and its children.
            BlackBg.SetActive(false);
            Destroy(this.gameObject);
        }
      
    }
}
