using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.ui;
using com.quavovel.bball.play.manager;

namespace com.quavovel.bball.manager
{
    /*
     * Writes a message on the game's toast (GameManager's toast popup, a ToastZone).
     * Callers that did not open the toast first (GameManager.showToast) get one opened here, which goes away after 2 seconds.
     */
    public class Toast : Singleton<Toast>
    {
        public void ShowText(string text)
        {
            GameManager gameManager = BManager<GameManager>.Instance;
            bool openedHere = false;
            if (gameManager.toastPopUp == null)
            {
                gameManager.showToast();
                openedHere = true;
            }

            ToastZone zone = gameManager.toastPopUp.GetComponent<ToastZone>();
            zone.toastMessage.text = text;
            zone.noNetImage.SetActive(false);

            if (openedHere)
            {
                StartCoroutine(gameManager.playAnim("ToastUp_Anim", "ToastDown_Anim"));
                Destroy(gameManager.toastPopUp, 2.5f);
            }
        }
    }
}
