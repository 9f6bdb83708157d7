/*
 * Shows the details of ball cards in a popup, either one card on its own (equipped or upgrade
 * view) or two cards side by side for comparison. setDataForEquiped and setDataForCompare pick the
 * panel, then call setData for each Card. setData fills the text and bars and passes a heading to
 * setPopUpHeading, which wires the buttons. When the collected cards reach the cap, the view
 * switches to upgrade, and checkForBallUpgrade previews the stat gains. A successful upgrade runs
 * the upgradeEffect coroutine and then rebuilds the popup through setDataForEquiped. PlayerPrefs
 * flags and the tutorial state decide which buttons the first-time flow shows.
 */
using UnityEngine;
using System.Collections;
using com.quavovel.bball.manager;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using com.quavovel.bball.play.manager;
using com.quavovel.util;
using com.quavovel.bball.util;
using System.Globalization;
using com.quavovel.bball.data;
using com.quavovel.bball.api;


namespace com.quavovel.bball.ui
{
    /// <summary>
    /// Groups the UI references for one ball card; the equipped panel uses one instance and the
    /// compare panel uses two.
    /// </summary>
    [System.Serializable]
    public class Card
    {
        /// <summary>
        /// In compare mode setData writes the LOCKED or NOT FOUND footer, badge and arena name into
        /// this cell.
        /// </summary>
        public BallCellZone bZone;
        public Transform arrow;
        public GameObject progressBarContainer;
        public Text heading;
        public Text cardName;
        public Text progressResult;
        public Text level;
        public Text cardType;
        public Text speedText;
        public Text accuracyText;
        public Text streakText;
        public Text upgradedSpeedText;
        public Text upgradedAccuracyText;
        public Text upgradedStreakText;
        public Image speedProgress;
        public Image accuracyProgress;
        public Image streakProgress;
        public Image totalSpeedProgress;
        public Image totalAccuracyProgress;
        public Image totalStreakProgress;
        public Image maxSpeedProgress;
        public Image maxAccuracyProgress;
        public Image maxStreakProgress;
        public Image bG;
        public Image ball;
        public Image progress;
        /// <summary>
        /// Maximum extra width of the stat bars; fillProgressBar adds the bar sprite's texture
        /// width on top of it.
        /// </summary>
        public float ballPropertiesBarWidth;
        /// <summary>
        /// Maximum extra width of the card-count bar, sized by the same formula as the stat bars.
        /// </summary>
        public float totalCardsBarWidth;

    }

    public class BallInfoPopupZone : BZone
    {
        /// <summary>
        /// upgradeEffect animates this card's bars directly, so the upgrade animation only applies
        /// to the equipped panel.
        /// </summary>
        public Card equipped;
        public Card compareA;
        public Card compareB;
        public Transform equipedPanel;
        public Transform comparePanel;
        /// <summary>
        /// Hidden and shown again across one frame in upgradeEffect so the blast plays again from
        /// the start.
        /// </summary>
        public Transform blastEffect;
		public Transform blastCamera;

		public Button okButton;
        public Button equipButton;
        public Button upgradeButton;
        public Button useAndPlayBtn;
        public Button cancelBtn;

		/// <summary>
		/// The compare arrows are red when card A's stat is higher than card B's, green when it is
		/// lower, and hidden when the two are equal.
		/// </summary>
		public Sprite greenArrow;
		public Sprite redArrow;
		public Image speedIndicator;
		public Image accuracyIndicator;
		public Image streakIndicator;

        public Text upgradeCost;
        public GameObject credIcon;
        public GameObject diamondIcon;

        /// <summary>
        /// These three animators are hidden when the upgrade heading is set and switched back on
        /// 0.15 s later by playEffect.
        /// </summary>
        public Animator speed;
        public Animator accuracy;
        public Animator control;

        public GameObject holder;

        public GameObject blackBg;

        /// <summary>
        /// With isFirstTimeCalled false, the card-count bar grows frame by frame through
        /// fillProgress; with true it is sized at once. The upgrade flow calls this with false.
        /// </summary>
        public void setDataForEquiped(BallCellZone bcZone, BallDetailPopUpType type, bool isFirstTimeCalled)
        {
            // closeBallDetailPopUp later calls this with true.
            Singleton<UIManager>.Instance.MakeUICanvasOverlayMode(false, 3);
            comparePanel.SetActive(false);
            setData(bcZone, equipped, type ,isFirstTimeCalled);
            equipedPanel.SetActive(true);
        }

		public void setDataForCompare(BallCellZone bcZoneA, BallCellZone bcZoneB, BallDetailPopUpType type)
		{
			Singleton<UIManager>.Instance.MakeUICanvasOverlayMode(false, 3);
			equipedPanel.SetActive(false);
			setData(bcZoneA, compareA, type, true);
			setData(bcZoneB, compareB, type, true);
			// Example: speed 30 on A and 25 on B gives redArrow; 30 and 30 gives a null sprite, so
			// the next line hides the indicator.
			speedIndicator.sprite = (bcZoneA.bInfo.availableSpeed > bcZoneB.bInfo.availableSpeed) ? redArrow : (bcZoneA.bInfo.availableSpeed == bcZoneB.bInfo.availableSpeed) ? null : greenArrow;
			speedIndicator.SetActive(speedIndicator.sprite != null);

			accuracyIndicator.sprite = (bcZoneA.bInfo.availableAccuracy > bcZoneB.bInfo.availableAccuracy) ? redArrow : (bcZoneA.bInfo.availableAccuracy == bcZoneB.bInfo.availableAccuracy) ? null : greenArrow;
			accuracyIndicator.SetActive(accuracyIndicator.sprite != null);

			streakIndicator.sprite = (bcZoneA.bInfo.availableStreak > bcZoneB.bInfo.availableStreak) ? redArrow : (bcZoneA.bInfo.availableStreak == bcZoneB.bInfo.availableStreak) ? null : greenArrow;
			streakIndicator.SetActive(streakIndicator.sprite != null);

			comparePanel.SetActive(true);
		}

        /// <summary>
        /// The heading argument is only a request: if the collected cards reach the cap, the
        /// non-compare views are shown as UPGRADE instead.
        /// </summary>
        void setData(BallCellZone cZone, Card card, BallDetailPopUpType heading, bool isFirstTimeCalled)
        {
            card.cardName.text = cZone.bInfo.heading.ToUpper();
			card.cardType.text = cZone.bInfo.type + " BALL";
			card.progressBarContainer.SetActive(!(cZone.bInfo.level == cZone.bInfo.maxLevel));

			// Locked and not-found balls are drawn with the cell's blur material; setting null
			// restores the default UI material.
			if (cZone.bInfo.isLocked || cZone.bInfo.isUnlockedButCardNotFound){
				card.ball.material = cZone.blurUI;
			} else{
				card.ball.material = null;
			}

			card.ball.sprite = cZone.bInfo.ballSprite;
            card.bG.sprite = cZone.bG.sprite;
            card.level.text = cZone.bInfo.level.ToString();
			card.speedText.text = cZone.bInfo.availableSpeed + string.Empty;
			card.streakText.text = cZone.bInfo.availableStreak + string.Empty;
			card.accuracyText.text = cZone.bInfo.availableAccuracy + string.Empty;
			// Stat bars are scaled against the highest values over all balls; streak uses h.boost.
			// Example: speed 40 against a highest of 80 fills half the bar.
			BallProperties h = Singleton<BallArchitectureManager>.Instance.getBallHighestValues();

            card.progress.sprite = cZone.progress.sprite;
            // Later calls grow the bar from a width of 55 in a coroutine; the first call sets the
            // width at once.
            if (!isFirstTimeCalled)
            {
                // Multiplying by 1.0f makes the ratio a floating-point division when the counts
                // are integers; for example, 3 of 10 cards gives 0.3.
                StartCoroutine(fillProgress((cZone.bInfo.availableCap * 1.0f) / (cZone.bInfo.totalCap), card.totalCardsBarWidth, card.progress));
            }else{
                fillProgressBar((cZone.bInfo.availableCap * 1.0f) / (cZone.bInfo.totalCap), card.totalCardsBarWidth, card.progress);
            }


			fillProgressBar((cZone.bInfo.availableSpeed / h.speed), card.ballPropertiesBarWidth, card.speedProgress);
			fillProgressBar((cZone.bInfo.availableStreak / h.boost), card.ballPropertiesBarWidth, card.streakProgress);
			fillProgressBar((cZone.bInfo.availableAccuracy / h.accuracy), card.ballPropertiesBarWidth, card.accuracyProgress);
			// The max bars use fillAmount instead of width, so their length comes from the Image
			// fill settings.
			card.maxSpeedProgress.fillAmount = (cZone.bInfo.highestSpeed / h.speed);
			card.maxStreakProgress.fillAmount =  (cZone.bInfo.highestStreak / h.boost);
			card.maxAccuracyProgress.fillAmount = (cZone.bInfo.highestAccuracy / h.accuracy);

			bool flag = (cZone.bInfo.availableCap >= cZone.bInfo.totalCap);

			// When both counts are zero the card shows no count text, hides the cell footer if one
			// is set, and never offers an upgrade.
			if (cZone.bInfo.availableCap == 0 && cZone.bInfo.totalCap == 0)
			{
				card.progressResult.text = string.Empty;
				flag = false;
				if (card.bZone != null && card.bZone.footer != null)
				{
                    card.bZone.footer.SetActive(false);
				}
			}
			else{
                if (card.progressBarContainer != null){
                    card.progressBarContainer.SetActive(true);
                }

				card.progressResult.text = cZone.bInfo.availableCap + "/" + cZone.bInfo.totalCap;
                // Example: 10/10 sets flag, so the card shows the arrow, the total bars and the
                // UPGRADE heading; 7/10 does not.
                if (cZone.bInfo.availableCap >= cZone.bInfo.totalCap)
                {
                    flag = true;
                }else{
                    flag = false;
                }
			}
			card.arrow.SetActive(flag);
			// The total bars preview the stats after an upgrade and stay hidden in compare mode.
			card.totalSpeedProgress.SetActive((flag && heading != BallDetailPopUpType.COMPARE));
			card.totalStreakProgress.SetActive((flag && heading != BallDetailPopUpType.COMPARE));
			card.totalAccuracyProgress.SetActive((flag && heading != BallDetailPopUpType.COMPARE));
            if (heading == BallDetailPopUpType.COMPARE)
            {
                setPopUpHeading(cZone, card, heading);
            }else{
                if (flag)
                {
                    setPopUpHeading(cZone, card, BallDetailPopUpType.UPGRADE);
                }else{
                    setPopUpHeading(cZone, card, heading);
                }
            }

			if (flag)
			{
				checkForBallUpgrade(card, cZone.bInfo, heading);
			}

            // In compare mode the matching stash cell footer shows LOCKED, or NOT FOUND with the
            // locked badge hidden again.
            if (heading == BallDetailPopUpType.COMPARE)
            {
                if (cZone.bInfo.isLocked || cZone.bInfo.isUnlockedButCardNotFound){
					card.bZone.progressBarContainer.SetActive(false);
					card.bZone.footerStatus.transform.SetActive(true);
					card.bZone.footer.sprite = cZone.footerLocked;
					card.bZone.footerStatus.text = "LOCKED";
					card.bZone.levelContainer.SetActive(false);
					card.bZone.arenaName.text = cZone.bInfo.arenaName;
					card.bZone.lockedBadge.SetActive(true);

					if (cZone.bInfo.isUnlockedButCardNotFound){
                        card.bZone.footerStatus.text = "NOT FOUND";
						card.bZone.lockedBadge.SetActive(false);
					}
                }
            }

            if (card.progressBarContainer != null)
            {
                card.progressBarContainer.SetActive(true);
            }
        }

        /// <summary>
        /// Sets the heading text and rebinds the buttons. Each button's listeners are cleared
        /// before a new one is added, so reopening the popup does not stack handlers.
        /// </summary>
        void setPopUpHeading(BallCellZone cZone, Card card, BallDetailPopUpType heading)
        {
            if (heading == BallDetailPopUpType.EQUIPPED)
            {
                if (cZone.bInfo.isEquiped)
                {
                    card.heading.text = "EQUIPPED BALL";
                }else{
                    card.heading.text = "YOUR BALL";
                }
				// First-time flow: the tutorial is off and the popup has not been shown before.
				// Setting isBallPopUpShown to 1 makes this branch run only once. It shows
				// use-and-play, hides cancel, and loads environment 0 when the soft currency is
				// below the cost of arena 1.
				if (BManager<GameManager>.Instance.tutorialType == Tutorial.DISABLED && PlayerPrefs.GetInt(PrefsConsts.isBallPopUpShown)==0)
				{

                    Singleton<UIManager>.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_BALL_UPGRADED,false);
					PlayerPrefs.SetInt(PrefsConsts.FTUE_TUT_GAME_CONTINUE_STASH_STARTED, 0);
					PlayerPrefs.SetInt(PrefsConsts.isBallPopUpShown, 1);
					useAndPlayBtn.SetActive(true);
					int arenaCost = Singleton<UIManager>.Instance.getArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer, 1).coinCost.count;
					if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SoftCurrency < arenaCost)
					{
						Singleton<EnvironmentManager>.Instance.loadEnvironment(0);
					}
					useAndPlayBtn.onClick.RemoveAllListeners();
					useAndPlayBtn.onClick.AddListener(() => {
                        Singleton<UIManager>.Instance.homeScreenDisplayManager.mZone.tappableScreen.SetActive(false);
						Singleton<UIManager>.Instance.uiStashBallManager.EquipBall(cZone);
					});
                    cancelBtn.SetActive(false);
				}else{
					cancelBtn.SetActive(true);
					okButton.SetActive(true);
				}
            }else if (heading == BallDetailPopUpType.UPGRADE){
                card.heading.text = "UPGRADE BALL";

				// The same first-time check hides cancel, so the player must take the upgrade
				// during the first-time flow.
				if (BManager<GameManager>.Instance.tutorialType == Tutorial.DISABLED && PlayerPrefs.GetInt(PrefsConsts.isBallPopUpShown)==0)
				{
					cancelBtn.SetActive(false);
				}

                upgradeButton.SetActive(true);

                upgradeButton.onClick.RemoveAllListeners();
                speed.SetActive(false);
                accuracy.SetActive(false);
                control.SetActive(false);
                // Invoke finds playEffect by its name, so renaming that method breaks this call.
                Invoke("playEffect", 0.15f);
                upgradeButton.onClick.AddListener(()=>{
					// Stops any running fillProgress or earlier upgradeEffect before the new
					// animation starts on the same bars.
					StopAllCoroutines();
                    // upgradeBall is called on every stash listener, and each of them can invoke
                    // the result callback.
                    Singleton<AllListeners>.Instance.stashListeners.ForEach(x => x.upgradeBall(cZone.bInfo.id, cZone.bInfo.upgradeCost, delegate (bool isSuccess)
                                                       {
                                                            if(isSuccess)
                                                            {
                                                                Singleton<GameAudioManager>.Instance.playCredTransferSound(Resources.Load(GameConstants.UNCOMMON_CARD_SOUND)as AudioClip);
                                                                // The item key is built before upgradeBallLevel
                                                                // runs, so it records the level from before the
                                                                // upgrade.
                                                                Singleton<DashboardManager>.Instance.SAVE_Item(CurrencyType.SOFT, cZone.bInfo.upgradeCost, cZone.bInfo.heading + "_" + cZone.bInfo.level, "BALL", (string result) =>{});

                                                                Singleton<BallArchitectureManager>.Instance.upgradeBallLevel(cZone.bInfo.id);
                                                                Singleton<BallArchitectureManager>.Instance.updateStashBallListArray(cZone.bInfo.id, cZone);
                                                                resetPopUpData(card);
                                                                // The first character of the selected ball id is
                                                                // dropped and the rest is compared with id + 1. For
                                                                // example, a remainder of "4" matches bInfo.id 3,
                                                                // which then refreshes the user's ball data.
                                                                var v = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId.Substring(1);
                                                                if (v.Equals((cZone.bInfo.id + 1).ToString()))
                                                                {
                                                                    Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.UserBall = Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.getBallData(cZone.bInfo.id + 1);
                                                                }
                                                                float _finalValue = 0;
                                                                try
                                                                {
                                                                    _finalValue = ((cZone.bInfo.availableCap * 1.0f) / (cZone.bInfo.totalCap));
                                                                }catch(Exception _exec)
                                                                {
                                                                    _finalValue = 0;
                                                                }
                                                                // After the animation the popup is rebuilt as
                                                                // EQUIPPED with an animated card bar; setData turns
                                                                // it back to UPGRADE if the cap is still met.
                                                                StartCoroutine(upgradeEffect(_finalValue, delegate ()
                                                                {
                                                                    setDataForEquiped(cZone, BallDetailPopUpType.EQUIPPED, false);
                                                                }));

																if (BManager<GameManager>.Instance.tutorialType == Tutorial.DISABLED && PlayerPrefs.GetInt(PrefsConsts.isBallPopUpShown)==0)
																{
                                                                    // Hides the first stash cell during the first-time
                                                                    // flow; closeBallDetailPopUp and
                                                                    // useAndPlayBtnClicked show it again.
                                                                    Singleton<UIManager>.Instance.uiStashBallManager.mZone.scrollController.cells[0].SetActive(false);
                                                                    Singleton<UIManager>.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_CONFIRM_UPGRADE_IN_STASH,false);
                                                                    Singleton<AllListeners>.Instance.coachMsgsListener.ForEach(z => z.onMsgEvent(CoachMsgEvents.REM_COACH_UPGRADEBALL));
																}
                                                            }else{
                                                                closeBallDetailPopUp();
                                                            }
                                        }));
                });
			}else if (heading == BallDetailPopUpType.COMPARE){
				card.heading.text = "COMPARE BALLS";
				// The equip button is shown for each card, but a listener is only bound for a ball
				// that is not equipped. In compare mode card B's call clears card A's listener,
				// unless ball B is the equipped one.
				equipButton.SetActive(true);
                if (!cZone.bInfo.isEquiped)
                {
                    equipButton.onClick.RemoveAllListeners();
                    equipButton.onClick.AddListener(() =>
                    {
                        Singleton<UIManager>.Instance.uiStashBallManager.EquipBall(cZone);
                        closeBallDetailPopUp();
                    });
                }
			}
        }

        void playEffect()
        {
            speed.SetActive(true);
            accuracy.SetActive(true);
            control.SetActive(true);

            speed.enabled = true;
            accuracy.enabled = true;
            control.enabled = true;
        }

        /// <summary>
        /// Drains the card bar from full to empty, restarts the blast with the canvas in world
        /// space, switches the canvas back, then grows each stat bar to the width of its total bar
        /// and invokes the callback. The finalValue argument is not read.
        /// </summary>
        private IEnumerator upgradeEffect(float finalValue, UnityAction draingDone)
        {

            float _startValue = 1;
            float Speedfactor = 0.04f;
            while (_startValue > 0)
            {
                // With steps of 0.04 the drain takes about 25 frames. A last value just below zero
                // still gives a width of 0 through fillProgressBar's texture-width check.
                _startValue = _startValue - Speedfactor;
                fillProgressBar(_startValue, equipped.totalCardsBarWidth, equipped.progress);
                yield return new WaitForEndOfFrame();
            }
            Singleton<GameAudioManager>.Instance.playCredTransferSound(Resources.Load(GameConstants.M2G_NODE_OVER_FIREWORKS) as AudioClip);
            Singleton<UIManager>.Instance.uiStashBallManager.mZone.ballCardCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;

            blastEffect.SetActive(false);
            yield return new WaitForEndOfFrame();
            blastEffect.SetActive(true);
            yield return new WaitForSeconds(0.45f);
            Singleton<UIManager>.Instance.uiStashBallManager.mZone.ballCardCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            float _startWidth = equipped.speedProgress.rectTransform.rect.width;
            float _endWidth = equipped.totalSpeedProgress.rectTransform.rect.width;
            float _height = equipped.totalSpeedProgress.rectTransform.rect.height;
            // The bars grow by 5, 4 and 5 pixels per frame, so the last step can overshoot the
            // total bar's width by up to one step.
            while (_startWidth < _endWidth)
            {
                _startWidth += 5;
                equipped.speedProgress.rectTransform.sizeDelta = new Vector2(_startWidth, _height);
                yield return new WaitForEndOfFrame();
            }

            _startWidth = equipped.accuracyProgress.rectTransform.rect.width;
            _endWidth = equipped.totalAccuracyProgress.rectTransform.rect.width;
            _height = equipped.totalAccuracyProgress.rectTransform.rect.height;
            while (_startWidth < _endWidth)
            {
                _startWidth += 4;
                equipped.accuracyProgress.rectTransform.sizeDelta = new Vector2(_startWidth, _height);
                yield return new WaitForEndOfFrame();
            }

            _startWidth = equipped.streakProgress.rectTransform.rect.width;
            _endWidth = equipped.totalStreakProgress.rectTransform.rect.width;
            _height = equipped.totalStreakProgress.rectTransform.rect.height;
            while (_startWidth < _endWidth)
            {
                _startWidth += 5;
                equipped.streakProgress.rectTransform.sizeDelta = new Vector2(_startWidth, _height);
                yield return new WaitForEndOfFrame();
            }

            draingDone.Invoke();
            yield return null;
        }

        /// <summary>
        /// Gain text shows the difference between the next-level and current values. Example:
        /// totalSpeed 50 and availableSpeed 42 show "+8"; no difference shows nothing.
        /// </summary>
        void checkForBallUpgrade(Card card, BallInfo info, BallDetailPopUpType heading)
        {
            if (heading != BallDetailPopUpType.COMPARE)
            {
                card.upgradedSpeedText.text = (info.totalSpeed - info.availableSpeed) != 0 ? "+" + (info.totalSpeed - info.availableSpeed) : string.Empty;
                card.upgradedStreakText.text = (info.totalStreak - info.availableStreak) != 0 ? "+" + (info.totalStreak - info.availableStreak) : string.Empty;
                card.upgradedAccuracyText.text = (info.totalAccuracy - info.availableAccuracy) != 0 ? "+" + (info.totalAccuracy - info.availableAccuracy) : string.Empty;

                // The "#,#" format with the invariant culture shows 12500 as "12,500" and shows a
                // cost of 0 as an empty string.
                upgradeCost.text = info.upgradeCost.ToString("#,#", CultureInfo.InvariantCulture);
                credIcon.SetActive(info.currencyType == CurrencyType.SOFT);
                diamondIcon.SetActive(info.currencyType == CurrencyType.HARD);
            }
            BallProperties h = Singleton<BallArchitectureManager>.Instance.getBallHighestValues();
            fillProgressBar(info.totalSpeed / (h.speed), card.ballPropertiesBarWidth, card.totalSpeedProgress);
            fillProgressBar(info.totalStreak / (h.boost), card.ballPropertiesBarWidth, card.totalStreakProgress);
            fillProgressBar(info.totalAccuracy / (h.accuracy), card.ballPropertiesBarWidth, card.totalAccuracyProgress);
        }

        /// <summary>
        /// Uses the same width formula as fillProgressBar but grows the bar from 55 in 6-pixel
        /// steps per frame. A target of 55 or less leaves the size unchanged, and the last step can
        /// overshoot the target by up to 5.
        /// </summary>
        IEnumerator fillProgress(float ratio, float maxWidth, Image target)
        {
            float _width;
            try
            {
                _width = ratio >= 1 ? 1 : ratio;
                _width = maxWidth * _width + ((target.sprite.texture).width);
                if (_width < (target.sprite.texture).width)
                {
                    _width = 0;
                }
            }catch(Exception _exec)
            {
                _width = 0;
            }

            target.SetActive(ratio != 0);
            float _startWidth = 55;
            while (_startWidth < _width)
            {
				_startWidth += 6;
                target.rectTransform.sizeDelta = new Vector2(_startWidth, target.rectTransform.rect.height);
                yield return new WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// Width is maxWidth × min(ratio, 1) plus the sprite texture width. Example: maxWidth 200,
        /// ratio 0.5 and texture width 40 give 140. A result below the texture width, or any
        /// exception such as a missing sprite, gives 0, and a ratio of 0 hides the image.
        /// </summary>
        void fillProgressBar(float ratio, float maxWidth, Image target)
        {
            float _width;
            try
            {
                _width = ratio >= 1 ? 1 : ratio;
                _width = maxWidth * _width + ((target.sprite.texture).width);
                if (_width < (target.sprite.texture).width)
                {
                    _width = 0;
                }
            }catch(Exception _exec)
            {
                _width = 0;
            }

            target.SetActive(ratio != 0);
            target.rectTransform.sizeDelta = new Vector2(_width, target.rectTransform.rect.height);

        }




        public override void resetZoneState()
        {

        }

        /// <summary>
        /// Also resets the render mode in case the popup closes in the middle of the blast. The
        /// object is destroyed 0.2 s later so the closing animation can play.
        /// </summary>
        public void closeBallDetailPopUp()
        {
            Singleton<UIManager>.Instance.MakeUICanvasOverlayMode(true);
            Singleton<UIManager>.Instance.uiStashBallManager.mZone.ballCardCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            holder.transform.GetComponent<Animator>().SetTrigger("DisablePopupAnimation");
            Singleton<UIManager>.Instance.uiStashBallManager.mZone.scrollController.cells[0].SetActive(true);
            Invoke("destroyObjAfterSomeTime", 0.2f);
        }

        void destroyObjAfterSomeTime()
        {
            blackBg.SetActive(false);
            Destroy(this.gameObject);
        }

        /// <summary>
        /// Ends the first-time flow: hides the tutorial overlays, leaves the stash, shows play and
        /// arena selection, resets the last played arena to 0 when coins are below the cost of
        /// arena 1, selects the arena and turns the tutorial off. The object is then destroyed at
        /// once rather than after the delayed call.
        /// </summary>
        public void useAndPlayBtnClicked()
        {
            Singleton<UIManager>.Instance.uiStashBallManager.mZone.scrollController.cells[0].SetActive(true);
            Singleton<UIManager>.Instance.coachMsgsManager.sendBallUpgradeMetrics();
            Singleton<UIManager>.Instance.stashManager.sZone.stashFtueBall.mObj.SetActive(false);
            Singleton<UIManager>.Instance.uiStashBallManager.mZone.ftueChanges.blackBg.SetActive(false);
            Singleton<UIManager>.Instance.uiStashBallManager.mZone.ftueChanges.TapTheSS.SetActive(false);
            Singleton<UIManager>.Instance.uiStashBallManager.mZone.ftueChanges.pointer.SetActive(false);
            Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.ftueBlackBg.SetActive(false);
            Singleton<UIManager>.Instance.gameUIManager.OnBackBtnClickedStash();
            Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.play.SetActive(true);
            Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.ArenaSelection.SetActive(true);
            int arenaCost = Singleton<UIManager>.Instance.getArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer, 1).coinCost.count;
            if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SoftCurrency < arenaCost)
            {
                Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena = 0;
            }
            Singleton<UIManager>.Instance.onSelectArena();
			BManager<GameManager>.Instance.tutorialType = Tutorial.DISABLED;
            Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.home.interactable = true;
            closeBallDetailPopUp();
            Destroy(this.gameObject);
        }

        /// <summary>
        /// Hides the buttons and arrow and clears the gain text before the popup is rebuilt after
        /// an upgrade.
        /// </summary>
        void resetPopUpData(Card card)
        {
            card.arrow.SetActive(false);
            okButton.SetActive(false);
            equipButton.SetActive(false);
            upgradeButton.SetActive(false);
            useAndPlayBtn.SetActive(false);
            card.upgradedSpeedText.text = string.Empty;
            card.upgradedStreakText.text = string.Empty;
            card.upgradedAccuracyText.text = string.Empty;
        }
    }

}
