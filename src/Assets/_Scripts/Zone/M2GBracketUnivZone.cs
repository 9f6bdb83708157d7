/*
 * Holds the logo image and name label that M2GBracketUnivManager drives for one bracket node;
 * resetZoneState does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.quavovel.bball.zone
{
    public class M2GBracketUnivZone : com.quavovel.util.BZone {

        public Image univLogo;
        public Text univName;

        #region implemented abstract members of BZone

        public override void resetZoneState ()
        {

        }

        #endregion


    }
}
