/*
 * Inspector-assigned references of the M2G bracket view: nodes and versus objects for each level,
 * the stadium objects and a bracket mask. Only setStadium acts on them, switching all stadium
 * objects on or off together.
 */
using UnityEngine;
using com.quavovel.util;

namespace com.quavovel.bball.zone
{
    public class M2GBracketZone : BZone
    {
        public GameObject[] Level1Nodes;
        public GameObject[] Level2Nodes;
        public GameObject[] Level3Nodes;

        public GameObject[] Stadium;

        public GameObject maskForBrackets;

        public GameObject[] Level1Vs;

        public GameObject[] level2Vs;

        public GameObject level3Vs;

        public override void resetZoneState() {}

        public void setStadium(bool status)
        {
            for(int i = 0; i < Stadium.Length; i++)
            {
                Stadium[i].SetActive(status);
            }
        }
    }
}
