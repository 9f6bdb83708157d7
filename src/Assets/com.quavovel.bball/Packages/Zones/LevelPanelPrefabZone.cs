/*
 * Holds references for a level-up panel: the level, level-up and title texts, bag and credit
 * images, an arena image with its sprite array, a credit fly object, the claim-later and claim-now
 * buttons, and a disabled button sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using com.quavovel.util.manager;
using com.quavovel.util;
using UnityEngine.Events;

public class LevelPanelPrefabZone : BZone {

    public Text level;
    public Text levelUp;
	public Text title;
    public Image bag;
    public Image credImg;
	public Sprite[] arenas;
	public Sprite cred;
	public Image arena;
	public GameObject credFly;
    public Button ClaimLaterButton;
    public Button ClaimNowButton;
    public Sprite buttonDisabled;

	public override void resetZoneState ()
	{
	}

    public void commonFunction(UnityAction onClick)
    {
        return;
    }
}
