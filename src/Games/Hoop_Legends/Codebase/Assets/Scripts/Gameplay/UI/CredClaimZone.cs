using UnityEngine;
using com.quavovel.util;
using UnityEngine.UI;
using com.quavovel.bball.manager;
using com.quavovel.bball.api;
public class CredClaimZone : BZone
{
    public GameObject[] normalEffect;//0 for relatively low cred amount, 1 for high cred amount, 2 won cred on daily bonus
    public GameObject explodeEffect;
    public Text Value;//Putting the amount of Cred that was claimed by user
    public Button ClaimButton;//The claim button which will come down after Cred is showered
    public Camera cam;

    /// <summary>
    /// Destroying this zone always switches the UIManager object back on, whatever state it was in
    /// before.
    /// </summary>
    void OnDestroy()
    {
        Singleton<UIManager>.Instance.gameObject.SetActive(true);
    }
    public override void resetZoneState()
    {
    }
}
