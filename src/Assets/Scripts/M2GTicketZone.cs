/*
 * Holds serialized UI references that M2GTicketManager drives: ticket icons and their sprites, the
 * normal and full-day bars, the timer texts, the plus button and the in-app panel.
 */
using UnityEngine;
using com.quavovel.bball.data;
using UnityEngine.UI;

namespace com.quavovel.bball.zone
{
	public class M2GTicketZone : com.quavovel.util.BZone 
	{
		public Image[] ticket;
		public GameObject TicketContainer;
		public Button plus;
		public Button ticketBtn;
		public Text fulldayEnergyTimer;
		public Text header;
		public Text normalEnergyTimer;
		public GameObject ticketInAppUI;
		public Sprite ticketFilled;
		public Sprite ticketUnFilled;
		public Image fullDayProgress;
		public GameObject fullDayEnergyBarContainer;
		public GameObject energyBarContainer;
		
		public override void resetZoneState () 
		{
		}//resetZoneState
	}//M2GTicketZone
}//Namespace
