/*
 * Holds the header, tag line and card container for one ball type section; resetting the zone
 * destroys every card in the container.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;

namespace com.quavovel.bball.ui
{
    public class BallTypeZone : BZone
    {
        public Text header;
        public Text tagLine;
        public Transform ballCardContainer;

        public override void resetZoneState()
        {
            ballCardContainer.DestroyChilds();
        }

        public void setData(string header, string tagLine)
        {
            this.header.text = header.ToUpper();
            this.tagLine.text = tagLine.ToUpper();
        }

    }
}
