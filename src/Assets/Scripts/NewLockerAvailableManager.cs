/*
 * Popup for a newly available locker: claiming opens the stash mini-game, adjusts the game UI and
 * removes the popup, while "later" only removes it.
 */
using UnityEngine;
using com.quavovel.util;

namespace com.quavovel.bball.manager
{
    public class NewLockerAvailableManager : MonoBehaviour
    {
        public void claimInTheStash()
        {
            Singleton<UIManager>.Instance.stashManager.openMiniGame();
            Singleton<UIManager>.Instance.gameUIManager.mZone.setGameUI(false, true, true);
            GameObject.Destroy(gameObject);
        }

        public void onClickLater()
        {
            Destroy(gameObject);
        }
    }
}
