using System.Collections.Generic;
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.bball.zone;
using com.quavovel.bball.data;
using com.quavovel.bball.api;
using com.quavovel.bball.listener;
using com.quavovel.bball.vfx;

namespace com.quavovel.bball.manager
{
    /*
     * The 3D stash (locker room): the user's ball, the bag animations and the bag claim popup.
     * As a stash listener it opens the bags that are claimed (IStash.showBags) and reveals their cards one by one.
     */
    [RequireComponent(typeof(Stash3DZone))]
    public class Stash3DManager : BMonoBehaviour, IStash
    {
        // The bag-opening screen (ShopCardManager): the bag, then each card of it.
        public GameObject bagOpeningPrefab;
        ShopCardManager bagScreen;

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
            Singleton<AllListeners>.Instance.Add<IStash>(Singleton<AllListeners>.Instance.stashListeners, this);
        }

        void OnDisable()
        {
            EventManager.sendMessage -= onMessage;
            Singleton<AllListeners>.Instance.Remove<IStash>(Singleton<AllListeners>.Instance.stashListeners, this);
        }

        // The bag claim popup's answers: take the bag out of the locker now, or leave it in.
        // The message names the kind of bag (GameManager.bagType): the opened daily locker's bag or the last level-up bag.
        void onMessage(string msgIdentifier, string msg)
        {
            if (msgIdentifier == GameConstants.MSG_CLAIM_REWARD)
            {
                string bagString = msg == BagType.D.ToString()
                    ? Singleton<BagManager>.Instance.createBagSaveString(BagType.D, Singleton<EnvironmentManager>.Instance.mZone.dailyRewMgr.getOpenedLockerIndex())
                    : Singleton<BagManager>.Instance.createBagSaveString(BagType.L, Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.Level - 1);
                Singleton<UIManager>.Instance.gameUIManager.shopManager.claimBag(bagString);
            }
            else if (msgIdentifier == GameConstants.MSG_CLAIM_LATER)
            {
                sZone.stashBagAnimator.SetTrigger(HashId.bagInLockerTrigger);
            }
        }

        // Opens the bag: its screen shows (it counts the cards BagManager queues), its rewards go to the profile (BagManager)
        // and the bag comes out of the locker.
        public void showBags(string bagString, int slotIndex = -1)
        {
            bagScreen = Instantiate(bagOpeningPrefab).GetComponent<ShopCardManager>();
            bagScreen.gameObject.SetActive(true);
            Singleton<BagManager>.Instance.claimBag(bagString, slotIndex);
            Singleton<AllListeners>.Instance.bagAnimationEventsListener.ForEach(x => x.stashBagClaimAnimationStarted());
            sZone.setBtnsActive(false);
            sZone.stashBagAnimator.SetTrigger(HashId.bagOutOfLockerTrigger);

            BagPackType bagPack;
            int bagIndex = Singleton<BagManager>.Instance.bagIndexFromString(bagString, out bagPack);
            bagScreen.ChangeBagTexture(bagIndex, bagPack);
        }

        // End of an animation of the bag (out of the locker, or a card shown): the next card of the bag, or,
        // when none is left, the card haul; the bag is done and the stash buttons work again.
        public void bagAnimationOver()
        {
            string bagID;
            int prizeLeft;
            BagRewardsInfo prize = Singleton<BagManager>.Instance.getPrizeFromBag(out bagID, out prizeLeft);
            if (prize != null && bagScreen != null)
            {
                bagScreen.startGeneratingCard(cardFamily(prize), prize.cardType, prize.Count.ToString(), prize, bagID, prizeLeft, prize.Texture);
                return;
            }
            bool bagOpened = bagScreen != null;
            if (bagOpened)
            {
                bagScreen.StartCoroutine(bagScreen.DestroySelf(bagScreen.gameObject));
                bagScreen = null;
            }
            sZone.stashBagAnimator.SetTrigger(HashId.bagDoneTrigger);
            sZone.setBtnsActive(true);
            Singleton<AllListeners>.Instance.bagAnimationEventsListener.ForEach(x => x.stashBagClaimAnimationEnded());
            if (bagOpened)
            {
                // the bag's last card is claimed: its claimers go on (they may leave the list meanwhile)
                new List<IShopCard>(Singleton<AllListeners>.Instance.shopCardListener).ForEach(x => x.OnCardClaimFinish());
            }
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
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.UserBall = ball;
            Renderer ballRenderer = sZone.ballPrefab.GetComponentInChildren<Renderer>();
            if (ballRenderer != null)
            {
                ballRenderer.material.mainTexture = ball.ballTexture;
            }
        }

        static GearItemType cardFamily(BagRewardsInfo prize)
        {
            if (prize is GearRewardInfo)
            {
                return (prize as GearRewardInfo).Type;
            }
            if (prize.RewardType == RewardTypeForBag.BallPower)
            {
                return GearItemType.BALLS;
            }
            return prize.RewardType == RewardTypeForBag.HardCurrency ? GearItemType.HARDCURRENCY : GearItemType.SOFTCURRENCY;
        }

        public void openLocker(bool status) {}

        // The day's locker (the new-locker popup's claim, a tap on it): it opens, and its bag is offered (DailyRewardManager).
        public void openMiniGame()
        {
            int opened = Singleton<EnvironmentManager>.Instance.mZone.dailyRewMgr.incrementActiveLockerIndex();
            sZone.stashAnimator.SetTrigger(HashId.openLocker[opened - 1]);
        }

        public void showItem(GearItemType type) {}
        public void showBalls() {}
        public void showGear() {}
        public void showPlayer() {}
        public void selectedItem(Texture texture, GearItemType type) {}
        public void upgradeBall(int ballID, int upgradeCost, UnityEngine.Events.UnityAction<bool> action) {}
        public void selectPlayer(Texture texture, int id) {}
    }
}
