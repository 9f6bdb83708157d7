/*
 * Shows the terms-and-conditions dialog and records the user's choice. While enabled, it slows
 * game time to a near stop and disables user input. Accepting restores the time scale, stores 2 in
 * the SHOW_TERMANDCONDITION preference, sends metrics, resets dribble audio volume for both
 * avatars, schedules background music and destroys the dialog. Declining stores 1, plays a buzzer,
 * sends metrics and kills the process.
 */
using com.quavovel.bball.play.manager;
using com.quavovel.bball.data;
using com.quavovel.bball.util;
using com.quavovel.util;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

namespace com.quavovel.bball.manager
{
  public class TermsandConditonManager : MonoBehaviour
  {
    public Text content;
    TextAsset tAndC;
    public AudioClip cancelBuzzer;
    void Awake()
    {
    }
    void OnEnable()
    {
      // A time scale this close to zero makes scaled-time updates and physics crawl until
      // OnAcceptClicked sets it back to 1.
      Time.timeScale = 0.000001f;

      BManager<ChallengeManager>.Instance.teamManager.disableUserInput();
    }
    public void OnAcceptClicked()
    {
      Time.timeScale = 1;
      PlayerPrefs.SetInt(PrefsConsts.SHOW_TERMANDCONDITION, 2);
      AudioClip clip = Resources.Load(GameConstants.ACCEPT_SOUND) as AudioClip;
      Singleton<GameAudioManager>.Instance.playCredTransferSound(clip);
      Resources.UnloadAsset(tAndC);
      Singleton<UIManager>.Instance.coachMsgsManager.sendTnCAcceptedMetrics();
      BManager<ChallengeManager>.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().dribbleBallAudioController.setVolume();
      BManager<ChallengeManager>.Instance.teamManager.mZone.aiAvatar.GetComponent<PlayerAvatarZone>().dribbleBallAudioController.setVolume();
      BManager<ChallengeManager>.Instance.tutorialRuleManager.playBgMusicAfterSomeTime();
      Destroy(this.gameObject);
    }
    public void OnDeclineClicked()
    {
      PlayerPrefs.SetInt(PrefsConsts.SHOW_TERMANDCONDITION, 1);
      Singleton<GameAudioManager>.Instance.playSoundEffect(cancelBuzzer);
      Singleton<UIManager>.Instance.coachMsgsManager.sendTnCRejectedMetrics();
      Process.GetCurrentProcess().Kill();
      Time.timeScale = 1;
    }
    void readTextFile()
    {
      content.text = tAndC.ToString();
    }
    public void OnLinkButtonClicked()//event
    {
      Singleton<UIManager>.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_TNC_LINK_OPEN, true);
      Application.OpenURL(Singleton<ItemsDataManager>.Instance.gameUrlClass.GetUrl(gameUrlsType.termsAndConditions));
    }
  }
}
