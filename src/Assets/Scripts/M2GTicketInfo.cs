/*
 * Serialized settings for energy tickets: the regeneration interval, the cap and the step size,
 * the in-app unlimited product, and coin-priced packs. M2GTicketManager reads these to run its
 * timer and fill its purchase popup.
 */
using UnityEngine;
using com.quavovel.bball.data;
using com.quavovel.bball.util;

[System.Serializable]
public class M2GTicketInfo
{
    [Tooltip("Mention the Time In Minute")]
    [Header("Mention the Time In Minute")]
    public int ticketGenerateTime_InMinute;

    [Space(4f)]
    public int maxTicketHoldable;
    public int noOfTicketIncreaseEachStep;

    [Header("InApp Section")]
    public string unlimitedTicketID;
    public string unlimitedTicketCost;
    /// <summary>
    /// Given in minutes; the manager multiplies this by 60 to get the unlimited countdown in
    /// seconds.
    /// </summary>
    public int unlimitedEnergyDuration;

    [Space(4f)]
    [Header("Ticket-Purchase")]
    public EnergyPurchase[] ticketPurchase;

    public string UnlimitedTicketID
    {
        // Replaces every asterisk in the configured ID with the app's bundle identifier each time
        // the property is read.
        get { return unlimitedTicketID.Replace("*", Application.bundleIdentifier); }
        set { unlimitedTicketID.Replace("*", Application.bundleIdentifier); }
    }

   [System.Serializable]
    public struct EnergyPurchase
    {
        public int noOfEnergy;
        public EnergyType energyType;
        public PriceInfo coinCost;
    }
}
