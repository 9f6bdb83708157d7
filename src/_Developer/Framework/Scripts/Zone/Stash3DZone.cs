/*
 * Holds the inspector references for the 3D stash area: animators, reward prefabs, ball UI and
 * positions, animation transforms and four box colliders. Resetting the zone hands off to the
 * nested StashAvatarChanges, whose own reset calls setActiveAvatar with true. No other field is
 * touched on reset.
 */
using System;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.bball.manager;
using com.quavovel.data;
using com.quavovel.util;
using UnityEngine;
using UnityEngine.UI;

namespace com.quavovel.bball.zone
{
    public class Stash3DZone : BZone
    {
        public StashAvatarChanges stashAvatarChanges;
        public Animator stashAnimator;
        public Animator stashBagAnimator;

        public GameObject ballPrefab;
        public GameObject jerseyPrefab;
        public GameObject shortsPrefab;
        public GameObject shoesPrefab;
        public GameObject softCurrencyPrefab;

        public GameObject stashBallsUI;
        public Transform moreInfoBtn;

        public BallDetailManager ballDetailManager;
        public Transform sourcePosBallsPos;
        public Transform[] targePosBalls;

        public Transform[] stashAnimationBalls;
        public Transform stashJerseyAnimation;
        public Transform stashShortsAnimation;
        public Transform stashShoesAnimation;

        public GameObject EpicCard;

        public BoxCollider ballCollider;
        public BoxCollider gearCollider;
        public BoxCollider avatarCollider;
        public BoxCollider bagCollider;

        /// <summary>
        /// Serializable, so its avatar and camera transforms can be set inline on this zone in the
        /// inspector.
        /// </summary>
        [Serializable]
        //Used to Change between Avatar and Balls Info
        public class StashAvatarChanges
        {
            public Transform avatarPositionStash;
            public Transform cameraPositionStash;

            public void setActiveAvatar(bool status)
            {
            }

            public void resetZoneState()
            {
                setActiveAvatar(true);
            }
        }

        /// <summary>
        /// Only the nested holder is reset here; prefabs, animators and colliders keep whatever
        /// state they are in.
        /// </summary>
        public override void resetZoneState()
        {
            stashAvatarChanges.resetZoneState();
        }

        public void setBtnsActive(bool isActive)
        {
        }
    }
}
