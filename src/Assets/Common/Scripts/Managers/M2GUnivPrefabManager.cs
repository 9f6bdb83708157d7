/*
 * Drives one university node on the match map. setNodeValues loads the node's name, logo,
 * special-reward flag and map data. setMatchesStatus turns a count of won matches into the
 * three-slot status array and switches icons, tick marks, effects and reward art to match.
 * connectLine sizes a line toward the next node, and fillNow or fillWithProgress then fill it.
 * onClickListener opens a match info popup for the first unlocked match. setNodeValues must run
 * before setMatchesStatus, and connectLine must run before the fill methods.
 */
using UnityEngine;
using System.Collections;
using com.quavovel.util;
using com.quavovel.bball.zone;
using com.quavovel.bball.data;
using com.quavovel.bball.net;
using com.quavovel.bball.util;
using UnityEngine.Events;

namespace com.quavovel.bball.manager
{
    public class M2GUnivPrefabManager : BManager
    {
        private M2GUnivPrefabZone _mZone;

        /// <summary>
        /// Holds one entry per match in this node, indexes 0 to 2. After setMatchesStatus runs, at
        /// most one entry is UNLOCKED, and getPlayableMatchIndex reports that slot.
        /// </summary>
        public M2GNodeMatchStatus[] status = new M2GNodeMatchStatus[3];
        public Transform endObj;

        /// <summary>
        /// Fetches the zone component on first access and caches it, so the zone must sit on the
        /// same GameObject. Awake already reads it.
        /// </summary>
        public M2GUnivPrefabZone mZone
        {
            get
            {
                if (_mZone == null)
                {
                    _mZone = GetComponent<M2GUnivPrefabZone>();
                }

                return _mZone;
            }
        }

        internal UniversityData uData;

        /// <summary>
        /// Stores the node's position index, which createM2GNodePopUp passes on to the popup.
        /// </summary>
        private int index;
        /// <summary>
        /// Only the case for three won matches in setMatchesStatus sets this to true, and every
        /// call first clears it.
        /// </summary>
        private bool isNodeCompleted;
        /// <summary>
        /// Chooses between the special and normal icon, logo and offset sets. setNodeValues sets it
        /// from the map data and resetUnivNode clears it.
        /// </summary>
        public bool isSpecialNode;

        private bool isTappable = true;

        /// <summary>
        /// Stays true until the first setMatchesStatus call finishes. While it is true, ticks
        /// appear without animation and the firework effect is skipped.
        /// </summary>
        public bool dataloadedFirstTime = true;

        /// <summary>
        /// Points all three active-node effects at the M2G effects camera so they face it.
        /// </summary>
        void Awake()
        {
            mZone.activeNodeVfxSpecial.GetComponent<LookAt>().target = Singleton<M2GManager>.Instance.M2gVfxcamera.transform;
            mZone.activeNodeVfxNormal.GetComponent<LookAt>().target = Singleton<M2GManager>.Instance.M2gVfxcamera.transform;
            mZone.activeNodeVfxNormal_Brackets.GetComponent<LookAt>().target = Singleton<M2GManager>.Instance.M2gVfxcamera.transform;
        }

        /// <summary>
        /// Keeps the logo bundle so refreshUnivIcons and createM2GNodePopUp can load the logo again
        /// later.
        /// </summary>
        AssetBundle bundleDummy;

        /// <summary>
        /// Supplies the special rewards read by getSpecialRewardType and the per-match entries read
        /// by getPlayableMapNodeData.
        /// </summary>
        ItemsData.M2GMapData nodeData;

        public void setNodeValues(int index, UniversityData uData_, AssetBundle bundle, ItemsData.M2GMapData mapData)
        {
            bundleDummy = bundle;

            this.index = index;

            uData = uData_;
            mZone.univId = uData.id;

            mZone.name.text = uData.name;

            // Loads the logo sprite by the university id as the asset name. The next three lines
            // share that one sprite across the four logo images.
            mZone.univLogoNormal.sprite = bundle.LoadAsset<Sprite>(uData.id);
            mZone.univLogoNormalActive.sprite = mZone.univLogoNormal.sprite;
            mZone.univLogoSpecial.sprite = mZone.univLogoNormal.sprite;
            mZone.univLogoSpecialActive.sprite = mZone.univLogoNormal.sprite;

            // Any special reward makes the node special; for example, one reward gives true.
            // getSpecialRewardType reads element 0, which exists whenever this is true.
            if (mapData.specialRewards.Length > 0)
            {
                isSpecialNode = true;
            }
            else
            {
                isSpecialNode = false;
            }

            // Stores the map data so the reward type and per-match entries can be read later.
            nodeData = mapData;
        }

        // Refreshes univ logos from bundle, to maintain ref count
        public void refreshUnivIcons(string univID)
        {
            mZone.univLogoNormal.sprite = bundleDummy.LoadAsset<Sprite>(univID);
            mZone.univLogoNormalActive.sprite = mZone.univLogoNormal.sprite;
            mZone.univLogoSpecial.sprite = mZone.univLogoNormal.sprite;
            mZone.univLogoSpecialActive.sprite = mZone.univLogoNormal.sprite;
        }

        /// <summary>
        /// onClickListener ignores taps while this flag is false.
        /// </summary>
        public void setCurrentNodeState(bool _isTappable)
        {
            this.isTappable = _isTappable;
        }

        /// <summary>
        /// Changes only one thing: for non-special active nodes, it picks the brackets effect
        /// instead of the normal one.
        /// </summary>
        public bool univForBrackets = false;

        /// <summary>
        /// Accepts -1 to lock the whole node, 0 to 2 to mark that many matches played and unlock
        /// the next, or 3 to complete the node. Any other value only updates the label text and the
        /// two flags.
        /// </summary>
        public void setMatchesStatus(int numOfMatchesWon, UnityAction onNodeCompletion = null, bool statusAlreadySet = false)
        {
            mZone.matchesWonInt = numOfMatchesWon;
            mZone.matchesWon.text = string.Empty + numOfMatchesWon;

            // Cleared here so that only the case for three won matches marks the node complete.
            isNodeCompleted = false;

            switch (numOfMatchesWon)
            {
                // Nothing played yet: the first match is playable and the other two wait.
                case 0:
                    status[0] = M2GNodeMatchStatus.UNLOCKED;
                    status[1] = M2GNodeMatchStatus.LOCKED;
                    status[2] = M2GNodeMatchStatus.LOCKED;
                    for (int i = 0; i < 3; i++)
                    {
                        mZone.matchUnplayed[i].SetActive(true);
                        mZone.matchPlayed[i].SetActive(false);
                    }
                    setStadiumIconActive();
                    break;

                // One match won: its tick shows, the second match unlocks and the third stays
                // locked.
                case 1:
                    status[0] = M2GNodeMatchStatus.PLAYED;
                    status[1] = M2GNodeMatchStatus.UNLOCKED;
                    status[2] = M2GNodeMatchStatus.LOCKED;
                    mZone.matchUnplayed[0].SetActive(false);
                    showCheckBoxAnimation(mZone.matchPlayed[0].gameObject);
                    for (int i = 1; i < 3; i++)
                    {
                        mZone.matchUnplayed[i].SetActive(true);
                        mZone.matchPlayed[i].SetActive(false);
                    }
                    setStadiumIconActive();
                    break;

                // Two matches won: the ticks for matches 0 and 1 show and match 2 becomes
                // playable.
                case 2:
                    status[0] = M2GNodeMatchStatus.PLAYED;
                    status[1] = M2GNodeMatchStatus.PLAYED;
                    status[2] = M2GNodeMatchStatus.UNLOCKED;
                    mZone.matchUnplayed[2].SetActive(true);
                    mZone.matchPlayed[2].SetActive(false);
                    for (int i = 0; i < 2; i++)
                    {
                        mZone.matchUnplayed[i].SetActive(false);
                        showCheckBoxAnimation(mZone.matchPlayed[i].gameObject);
                    }
                    setStadiumIconActive();
                    break;

                // All three matches won: the node is complete, with no playable slot.
                case 3:
                    status[0] = M2GNodeMatchStatus.PLAYED;
                    status[1] = M2GNodeMatchStatus.PLAYED;
                    status[2] = M2GNodeMatchStatus.PLAYED;
                    isNodeCompleted = true;
                    for (int i = 0; i < 3; i++)
                    {
                        mZone.matchUnplayed[i].SetActive(false);
                        showCheckBoxAnimation(mZone.matchPlayed[i].gameObject);
                    }

                    // The callback is kept in a field because Invoke by name cannot pass
                    // arguments. onNodeCompletion runs it and then clears it.
                    onComplete = onNodeCompletion;
                    // Fireworks play only for live progress, not on the first load or when the
                    // caller says the status was already shown.
                    if (!dataloadedFirstTime && !statusAlreadySet)
                    {
                        Invoke("PlayCrackerEffect", 0.5f); // player will be ablle to see completed matches
                    }
                    // This names the private method onNodeCompletion, not the parameter. It runs
                    // after 1.5 s on every completion, once the ticks have had time to show.
                    Invoke("onNodeCompletion", 1.5f);

                    setStadiumIconPlayed();
                    break;

                // The node is not reached yet: every match is locked and the stadium turns grey.
                case -1:
                    status[0] = M2GNodeMatchStatus.LOCKED;
                    status[1] = M2GNodeMatchStatus.LOCKED;
                    status[2] = M2GNodeMatchStatus.LOCKED;
                    for (int i = 0; i < 3; i++)
                    {
                        mZone.matchUnplayed[i].SetActive(true);
                        mZone.matchPlayed[i].SetActive(false);
                    }
                    setStadiumIconGrey();
                    break;
            }

            // After the first call, ticks that newly appear play their animation.
            dataloadedFirstTime = false;
        }

        /// <summary>
        /// Hides every tick and icon and locks all three slots, so getPlayableMatchIndex returns -1
        /// and taps are ignored.
        /// </summary>
        public void resetM2GBracketStadium()
        {
            status[0] = M2GNodeMatchStatus.LOCKED;
            status[1] = M2GNodeMatchStatus.LOCKED;
            status[2] = M2GNodeMatchStatus.LOCKED;
            for (int i = 0; i < 3; i++)
            {
                mZone.matchUnplayed[i].SetActive(false);
                mZone.matchPlayed[i].SetActive(false);
            }
            setBracketStadiumInactive();
        }


        /// <summary>
        /// PlayCrackerEffect triggers this 0.4 s after the particles start.
        /// </summary>
        void playSoundForFireWork()
        {
            Singleton<GameAudioManager>.Instance.playCredTransferSound(Resources.Load(GameConstants.M2G_NODE_OVER_FIREWORKS) as AudioClip);
        }
        UnityAction onComplete;
        /// <summary>
        /// setMatchesStatus calls this by name through Invoke.
        /// </summary>
        void onNodeCompletion()
        {
            if (onComplete != null)
            {
                onComplete();
            }

            onComplete = null;
        }

        /// <summary>
        /// In all three state methods, icon slot 0 is the active art, slot 1 is grey and slot 2 is
        /// played. The match marks are moved to a different offset for each state.
        /// </summary>
        private void setStadiumIconActive()
        {
            if (isSpecialNode)
            {
                mZone.specialIcon[0].SetActive(true);
                mZone.specialIcon[1].SetActive(false);
                mZone.specialIcon[2].SetActive(false);

                mZone.univLogoSpecialActive.SetActive(true);
                mZone.univLogoSpecial.SetActive (false);

                mZone.matchParent.transform.localPosition = new Vector3(-32, 25, mZone.matchParent.transform.localPosition.z);
            }
            else
            {
                mZone.normalIcon[0].SetActive(true);
                mZone.normalIcon[1].SetActive(false);
                mZone.normalIcon[2].SetActive(false);

                mZone.univLogoNormalActive.SetActive(true);
                mZone.univLogoNormal.SetActive (false);

                mZone.matchParent.transform.localPosition = new Vector3(-23, 13, mZone.matchParent.transform.localPosition.z);
            }
            // All three effects are switched off first, so exactly one is on when this method
            // ends.
            mZone.activeNodeVfxSpecial.SetActive(false);
            mZone.activeNodeVfxNormal.SetActive(false);
            mZone.activeNodeVfxNormal_Brackets.SetActive(false);
            if (univForBrackets)
            {
                if (isSpecialNode)
                {
                    mZone.activeNodeVfxSpecial.SetActive(true);
                }
                else
                {
                    mZone.activeNodeVfxNormal_Brackets.SetActive(true);
                }
            }
            else
            {
                if (isSpecialNode)
                {
                    mZone.activeNodeVfxSpecial.SetActive(true);
                }
                else
                {
                    mZone.activeNodeVfxNormal.SetActive(true);
                }
            }
            // Only the active state runs the tween animator; the grey, played and bracket states
            // disable it.
            mZone.tweenObj.enabled = true;
            // The reward display codes are 0 for active, 1 for played and 2 for grey.
            showRewardsOnStadium(0);
        }

        private void setStadiumIconGrey()
        {
            if (isSpecialNode)
            {
                mZone.specialIcon[0].SetActive(false);
                mZone.specialIcon[1].SetActive(true);
                mZone.specialIcon[2].SetActive(false);

                mZone.univLogoSpecial.SetActive(true);
                mZone.univLogoSpecialActive.SetActive(false);

                mZone.matchParent.transform.localPosition = new Vector3(-19, 20, mZone.matchParent.transform.localPosition.z);
            }
            else
            {
                mZone.normalIcon[0].SetActive(false);
                mZone.normalIcon[1].SetActive(true);
                mZone.normalIcon[2].SetActive(false);

                mZone.univLogoNormal.SetActive(true);
                mZone.univLogoNormalActive.SetActive(false);

                mZone.matchParent.transform.localPosition = new Vector3(-14, -9, mZone.matchParent.transform.localPosition.z);
            }
            // Tapping a grey node plays the inactive clip.
            GetComponent<Transform>().GetComponent<BButton>().splAudioClip = Resources.Load(GameConstants.M2G_INACTIVE_NODE) as AudioClip;

            mZone.tweenObj.enabled = false;
            mZone.activeNodeVfxNormal.SetActive(false);
            mZone.activeNodeVfxSpecial.SetActive(false);
            mZone.activeNodeVfxNormal_Brackets.SetActive(false);
            // Code 2 shows the reward with grey art under rewardLight[2].
            showRewardsOnStadium(2);
        }

        private void setStadiumIconPlayed()
        {
            if (isSpecialNode)
            {
                mZone.specialIcon[0].SetActive(false);
                mZone.specialIcon[1].SetActive(false);
                mZone.specialIcon[2].SetActive(true);

                mZone.univLogoSpecial.SetActive(true);
                mZone.univLogoSpecialActive.SetActive(false);

                mZone.matchParent.transform.localPosition = new Vector3(-28, 20, mZone.matchParent.transform.localPosition.z);
            }
            else
            {
                mZone.normalIcon[0].SetActive(false);
                mZone.normalIcon[1].SetActive(false);
                mZone.normalIcon[2].SetActive(true);

                mZone.univLogoNormal.SetActive(true);
                mZone.univLogoNormalActive.SetActive(false);

                mZone.matchParent.transform.localPosition = new Vector3(-14, -9, mZone.matchParent.transform.localPosition.z);
            }

            // A completed node also plays the inactive clip when tapped.
            GetComponent<Transform>().GetComponent<BButton>().splAudioClip = Resources.Load(GameConstants.M2G_INACTIVE_NODE) as AudioClip;

            mZone.tweenObj.enabled = false;
            mZone.activeNodeVfxNormal.SetActive(false);
            mZone.activeNodeVfxSpecial.SetActive(false);
            mZone.activeNodeVfxNormal_Brackets.SetActive(false);
            // Code 1 hides the reward and shows the court image instead.
            showRewardsOnStadium(1);
        }

        /// <summary>
        /// Hides both logos and all state icons and stops the effects and tween. It leaves the
        /// reward display unchanged.
        /// </summary>
        private void setBracketStadiumInactive()
        {
            if (isSpecialNode)
            {
                mZone.specialIcon[0].SetActive(false);
                mZone.specialIcon[1].SetActive(false);
                mZone.specialIcon[2].SetActive(false);

                mZone.univLogoSpecial.SetActive(false);
                mZone.univLogoSpecialActive.SetActive(false);
            }
            else
            {
                mZone.normalIcon[0].SetActive(false);
                mZone.normalIcon[1].SetActive(false);
                mZone.normalIcon[2].SetActive(false);

                mZone.univLogoNormal.SetActive(false);
                mZone.univLogoNormalActive.SetActive(false);
            }

            GetComponent<Transform>().GetComponent<BButton>().splAudioClip = Resources.Load(GameConstants.M2G_INACTIVE_NODE) as AudioClip;

            mZone.tweenObj.enabled = false;
            mZone.activeNodeVfxNormal.SetActive(false);
            mZone.activeNodeVfxSpecial.SetActive(false);
            mZone.activeNodeVfxNormal_Brackets.SetActive(false);
        }


        /// <summary>
        /// Does nothing for normal nodes. Code 1 swaps the reward for the court image. Codes 0 and
        /// 2 light rewardLight[nodestatus], so that array needs at least three entries, and show
        /// the reward with normal art or, for code 2, grey art.
        /// </summary>
        void showRewardsOnStadium(int nodestatus)
        {
            if (!isSpecialNode)
            {
                return;
            }

            if (nodestatus == 1)
            {
                mZone.rewardCred.transform.parent.SetActive(false);
                mZone.specialIcon[2].transform.GetChild(0).SetActive(false);
                mZone.courtImage.SetActive(true);
                return;
            }
            mZone.rewardCred.transform.parent.SetActive(true);
            mZone.specialIcon[2].transform.GetChild(0).SetActive(true);
            mZone.courtImage.SetActive(false);
            for (int i = 0; i < mZone.rewardLight.Length; i++)
            {
                mZone.rewardLight[i].SetActive(false);
            }
            // Only the light for the current state stays lit.
            mZone.rewardLight[nodestatus].SetActive(true);

            M2GRewards rewardrType = getSpecialRewardType();

            if (rewardrType == M2GRewards.Diamonds)
            {
                mZone.rewardDiamond.SetActive(true);
                if (nodestatus == 2)
                {
                    // Both reward sprite arrays are indexed by the integer value of the reward
                    // type.
                    mZone.rewardDiamond.sprite = mZone.rewardGreyIcon[(int)rewardrType];
                }
                else
                {
                    mZone.rewardDiamond.sprite = mZone.rewardNormalIcon[(int)rewardrType];
                }

            }
            else if (rewardrType == M2GRewards.Cred)
            {
                mZone.rewardCred.SetActive(true);
                if (nodestatus == 2)
                {
                    mZone.rewardCred.sprite = mZone.rewardGreyIcon[(int)rewardrType];
                }
                else
                {
                    mZone.rewardCred.sprite = mZone.rewardNormalIcon[(int)rewardrType];
                }
            }
            else
            {
                // This branch covers the bag types and None. For None, the bag is shown with
                // whatever sprite it already has.
                mZone.rewardBagGray.SetActive(false);
                mZone.bagOuterGlowGray.SetActive(false);
                mZone.rewardBagNormal.SetActive(false);
                mZone.bagOuterGlowNormal.SetActive(false);
                if (nodestatus == 2)
                {
                    mZone.rewardBagGray.SetActive(true);
                    mZone.bagOuterGlowGray.SetActive(true);
                    if (rewardrType != M2GRewards.None)
                    {
                        mZone.rewardBagGray.sprite = mZone.rewardGreyIcon[(int)rewardrType];
                    }
                }
                else
                {
                    mZone.rewardBagNormal.SetActive(true);
                    mZone.bagOuterGlowNormal.SetActive(true);
                    if (rewardrType != M2GRewards.None)
                    {
                        mZone.rewardBagNormal.sprite = mZone.rewardNormalIcon[(int)rewardrType];
                    }
                }
            }
        }


        /// <summary>
        /// On the first load, a tick appears at once at full scale. After that, only ticks that are
        /// not yet active animate, so setting the same count again does not replay them.
        /// </summary>
        void showCheckBoxAnimation(GameObject target)
        {
            if (dataloadedFirstTime)
            {
                target.SetActive(true);
                target.transform.GetChild(0).localScale = Vector3.one;

                return;
            }
            if (!target.activeSelf)
            {
                target.SetActive(true);
                StartCoroutine(PlayTickEffect(target));
            }
        }

        /// <summary>
        /// Waits 0.2 s, then plays the tick's tween and the particles on its child named Effect.
        /// </summary>
        IEnumerator PlayTickEffect(GameObject target)
        {
            yield return new WaitForSeconds(0.2f);
            target.GetComponent<UIPlayTween>().Play(true);
            Transform effect = target.transform.FindChild("Effect");
            effect.SetActive(true);
            effect.GetComponent<ParticleEffectController>().Play();
        }

        /// <summary>
        /// Starts the completion particles and queues the firework sound.
        /// </summary>
        void PlayCrackerEffect()
        {
            mZone.crackerEffect.SetActive(true);
            mZone.crackerEffect.GetComponent<ParticleEffectController>().Play();
            Invoke("playSoundForFireWork", 0.4f);
        }


        /// <summary>
        /// connectLine sets this target line length in UI units, and fillNow and move fill up to
        /// it.
        /// </summary>
        float width;

        /// <summary>
        /// Vector2.Angle has no sign, so dir supplies one from whether the end lies below the
        /// line's origin. For example, an end straight to the right gives srcVector (-d, 0), an
        /// angle of 180 and dir 1, so the final angle is 0 and the line points right.
        /// </summary>
        public void connectLine(Transform end)
        {
            endObj = end; //set it now because to be used to open next node directly without opening popup

            Vector2 srcVector = transform.position - end.position;

            float dir;
            if (end.position.y - mZone.lineSystem.position.y < 0)
                dir = -1;
            else
                dir = 1;

            float angle = 180 - Vector2.Angle(Vector2.right, srcVector) * dir;

            // Multiplying by 19.45 turns the world distance into the line's UI width.
            width = (srcVector.magnitude) * 19.45f;

            mZone.line.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
            mZone.progress.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));

            mZone.line.rectTransform.sizeDelta = new Vector2(width, 30);
            // The progress bar starts empty at the same angle, ready to be filled.
            mZone.progress.rectTransform.sizeDelta = new Vector2(0, 30);

            mZone.lineSystem.SetActive(true);

        }



        /// <summary>
        /// Sets the bonus audio source to loop; move turns the looping off when the fill finishes.
        /// </summary>
        void playM2GSound()
        {
            Singleton<GameAudioManager>.Instance.mZone.bonusAudioSource.loop = true;
            Singleton<GameAudioManager>.Instance.playInGameVfxSound((Resources.Load(GameConstants.M2G_MOVE_2_NEXT_NODE_PROGRESS)) as AudioClip, 1f);
        }

        /// <summary>
        /// Fills the bar at once with no animation or sound.
        /// </summary>
        public void fillNow()
        {
            mZone.progress.rectTransform.sizeDelta = new Vector2(width, 30);
        }


        /// <summary>
        /// Plays the looping progress sound, then grows the bar over several frames and invokes the
        /// callback at the end.
        /// </summary>
        public void fillWithProgress(UnityAction callback)
        {

            playM2GSound();
            StartCoroutine(move(callback));
        }

        /// <summary>
        /// Starts from the bar's current width and adds 15 units per frame. For example, a width of
        /// 100 starting from 0 takes 7 frames and ends at 105, since the last step can overshoot by
        /// up to 15.
        /// </summary>
        IEnumerator move(UnityAction callback)
        {
            float w = mZone.progress.rectTransform.rect.width;

            while (w < width)
            {

                w = w + 15f;
                mZone.progress.rectTransform.sizeDelta = new Vector2(w, 30);
                yield return new WaitForEndOfFrame();
            }

            // Stops the looping sound before calling the callback, which must not be null.
            Singleton<GameAudioManager>.Instance.mZone.bonusAudioSource.loop = false;
            callback();
        }


        /// <summary>
        /// Checks in order that the node is tappable, that some match is unlocked, and that one
        /// ticket is available. Without a ticket, it only sets the inactive clip.
        /// </summary>
        public void onClickListener()
        {
            if (!isTappable)
            {
                return;
            }

            if (getPlayableMatchIndex() == -1)
            {
                return;
            }

            if (Singleton<M2GManager>.Instance.m2gTicketManager.IfHasSufficientTicket(1))
            //check if user has M2G tickets
            {
                GetComponent<Transform>().GetComponent<BButton>().splAudioClip = Resources.Load(GameConstants.M2G_ACTIVE_NODE) as AudioClip;
                createM2GNodePopUp();
            }
            else
            {
                GetComponent<Transform>().GetComponent<BButton>().splAudioClip = Resources.Load(GameConstants.M2G_INACTIVE_NODE) as AudioClip;
            }
        }

        /// <summary>
        /// M2gUnivInfoPopUpCount allows only one popup; once it is 1 or more, this returns null.
        /// The count is raised here, the top zone is hidden, and the popup is created under the
        /// game UI canvas with this node's state.
        /// </summary>
        public M2GMatchInfoManager createM2GNodePopUp()
        {
            if (Singleton<M2GManager>.Instance.M2gUnivInfoPopUpCount >= 1)
            {
                return null;
            }

            Singleton<M2GManager>.Instance.M2gUnivInfoPopUpCount++;
            Singleton<UIManager>.Instance.gameUIManager.EnableTopZone(false);
            GameObject m2gMatchInfoPopUp = Instantiate(mZone.m2gInfoPopup, Singleton<UIManager>.Instance.gameUIManager.mZone.canvas, false) as GameObject;
            M2GMatchInfoManager m2gMatchMgr = m2gMatchInfoPopUp.GetComponent<M2GMatchInfoManager>();
            m2gMatchMgr.setMatchStatus(this, status, index, nodeData, uData, isSpecialNode);
            m2gMatchMgr.showUnivLogo(bundleDummy, uData.id);

            return m2gMatchMgr;
        }

        public bool isNodeCompletelyPlayed()
        {

            return isNodeCompleted;
        }

        /// <summary>
        /// Returns the first unlocked slot, or -1 when the node is locked, complete or reset.
        /// </summary>
        public int getPlayableMatchIndex()
        {

            for (int i = 0; i < status.Length; i++)
            {
                if (status[i] == M2GNodeMatchStatus.UNLOCKED)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Clears the special flag and every reward visual and makes the node tappable again. The
        /// status array and the state icons are left unchanged.
        /// </summary>
        public void resetUnivNode()
        {

            isSpecialNode = false;
            for (int i = 0; i < mZone.rewardLight.Length; i++)
            {
                mZone.rewardLight[i].SetActive(false);
            }
            mZone.rewardDiamond.SetActive(false);
            mZone.rewardCred.SetActive(false);
            mZone.rewardBagGray.SetActive(false);
            mZone.bagOuterGlowGray.SetActive(false);
            mZone.rewardBagNormal.SetActive(false);
            mZone.bagOuterGlowNormal.SetActive(false);
            mZone.courtImage.SetActive(false);
            setCurrentNodeState(true);

        }


        /// <summary>
        /// Expects a playable match; the index from getPlayableMatchIndex selects that match's
        /// entry.
        /// </summary>
        public ItemsData.M2GMapNodeData getPlayableMapNodeData()
        {
            return nodeData.nodeData[getPlayableMatchIndex()];
        }


        /// <summary>
        /// Reads only the first special reward, so specialRewards must be non-empty. A reward or
        /// bag type not listed here gives None.
        /// </summary>
        public M2GRewards getSpecialRewardType()
        {

            M2GRewards ret = M2GRewards.None;

            if (nodeData.specialRewards[0].reward == M2GRewardType.SOFTCURRENCY) // softCurrency
            {
                ret = M2GRewards.Cred;
            }
            else if (nodeData.specialRewards[0].reward == M2GRewardType.HARDCURRENCY) // hardCurrency
            {
                ret = M2GRewards.Diamonds;
            }
            else if (nodeData.specialRewards[0].reward == M2GRewardType.REWARDBAGS) // rewardBags
            {

                if (this.nodeData.specialRewards[0].bagType == RewardBagType.SilverBag)
                {
                    ret = M2GRewards.SilverBag;
                }
                else if (this.nodeData.specialRewards[0].bagType == RewardBagType.GoldBag)
                {
                    ret = M2GRewards.GoldBag;
                }
                else if (this.nodeData.specialRewards[0].bagType == RewardBagType.PlatinumBag)
                {
                    ret = M2GRewards.PlatinumBag;
                }
                else if (this.nodeData.specialRewards[0].bagType == RewardBagType.MVPBag)
                {
                    ret = M2GRewards.MVPBag;
                }
            }

            return ret;
        }
    }
}
