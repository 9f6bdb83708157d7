/*
 * Holds the toast message Text and the noNetImage object; resetting the zone changes nothing.
 */
using com.quavovel.util;
using UnityEngine;

namespace com.quavovel.bball.ui
{
    public class ToastZone : BZone
    {
        //Toast
        public UnityEngine.UI.Text toastMessage;
        public GameObject noNetImage;

        public override void resetZoneState()
        {
        }
    }
}
