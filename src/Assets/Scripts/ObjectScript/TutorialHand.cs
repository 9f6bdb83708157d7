/*
 * Toggles the iPhone object each time this component is enabled, based on the dashboard's
 * swipe-mode setting, and plays the hand-gesture sound on request.
 */
using UnityEngine;

public class TutorialHand : MonoBehaviour 
{
    public GameObject iPhone;

	void Start () 
    {
	}

    private void OnEnable()
    {
        if (com.quavovel.util.Singleton<com.quavovel.bball.api.DashboardManager>.Instance.dashboardInfo.isSwipeModeEnabled())
        {
            iPhone.SetActive(false);
        }
        else
        {
            iPhone.SetActive(true);
        }
    }

    public void playHandGesture()
    {
        // Loads the clip from Resources on each call and plays it at 0.35 volume.
        com.quavovel.util.Singleton<GameAudioManager>.Instance.playInGameVfxSound(Resources.Load(com.quavovel.bball.util.GameConstants.HAND_GESTURE) as AudioClip, 0.35f);
    }
}
