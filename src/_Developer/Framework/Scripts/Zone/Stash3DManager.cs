using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.bball.zone;

namespace com.quavovel.bball.manager
{
    /*
     * The 3D stash (locker room): the user's ball, the bag animations and the bag claim popup.
     */
    [RequireComponent(typeof(Stash3DZone))]
    public class Stash3DManager : BMonoBehaviour
    {
        private Stash3DZone _sZone;
        public Stash3DZone sZone
        {
            get
            {
                if (_sZone == null)
                {
                    _sZone = GetComponent<Stash3DZone>();
                }
                return _sZone;
            }
        }

        void OnEnable()
        {
            EventManager.sendMessage += onMessage;
        }

        void OnDisable()
        {
            EventManager.sendMessage -= onMessage;
        }

        // The bag claim popup's answers: take the bag out of the locker now, or leave it in.
        void onMessage(string msgIdentifier, string msg)
        {
            if (msgIdentifier == GameConstants.MSG_CLAIM_REWARD)
            {
                Singleton<AllListeners>.Instance.bagAnimationEventsListener.ForEach(x => x.stashBagClaimAnimationStarted());
                sZone.setBtnsActive(false);
                sZone.stashBagAnimator.SetTrigger(HashId.bagOutOfLockerTrigger);
            }
            else if (msgIdentifier == GameConstants.MSG_CLAIM_LATER)
            {
                sZone.stashBagAnimator.SetTrigger(HashId.bagInLockerTrigger);
            }
        }

        // End of a bag's animation: the bag is done and the stash buttons work again.
        public void bagAnimationOver()
        {
            sZone.stashBagAnimator.SetTrigger(HashId.bagDoneTrigger);
            sZone.setBtnsActive(true);
            Singleton<AllListeners>.Instance.bagAnimationEventsListener.ForEach(x => x.stashBagClaimAnimationEnded());
        }

        // A ball has come out of the bag: it stays at its place in the locker.
        public void ballOutOfBagAnimDone(int index)
        {
            if (index < 0 || index >= sZone.stashAnimationBalls.Length || index >= sZone.targePosBalls.Length)
            {
                return;
            }
            Transform ball = sZone.stashAnimationBalls[index];
            ball.position = sZone.targePosBalls[index].position;
            ball.gameObject.SetActive(true);
        }

        // After the level-up popups: asks whether to claim the new bag now.
        public void enableBagClaimPopUp()
        {
            GameObject popUp = Instantiate(Resources.Load("BagClaimPopUp") as GameObject);
            popUp.transform.SetParent(Singleton<UIManager>.Instance.mZone.UICanvas.transform, false);
            popUp.GetOrAddComponent<BagClaimPopUpManager>();
        }

        // Puts the texture of the given ball on the locker's ball.
        public void setUserBallTexture(string ballId)
        {
            BallInfo ball = Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.getBallData(ballId);
            if (ball == null)
            {
                return;
            }
            Renderer ballRenderer = sZone.ballPrefab.GetComponentInChildren<Renderer>();
            if (ballRenderer != null)
            {
                ballRenderer.material.mainTexture = ball.ballTexture;
            }
        }
    }
}
