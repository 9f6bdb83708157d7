/*
 * Fills one shop entry from values given by a caller: title, description and amount texts, a
 * currency icon picked from two serialized sprites, and a click action. setInfo always calls
 * resetZoneState first. That clears the texts and removes earlier click listeners before the new
 * one is added, so a reused entry never fires an old action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.vfx;

namespace com.quavovel.bball.ui {
    public class ShopCardZone : BZone {
        public Text title;
        public Text description;
        public Text amount;
        public Image currencyImg;
        public BButton click;
        [SerializeField]
        Sprite diamond;
        [SerializeField]
        Sprite cred;

        // The bag-opening screen (ShopCardManager): the bag, the cards it gives out and their effects.
        public GameObject Bag;
        public Animator bagAnimator;
        public Material BagTexMaterial;
        public Texture[] BagTextures;
        public Texture[] PackTextures;
        public ParticleSystem[] bagParticleEffects;
        public GameObject OtherStaffs;
        public GameObject touchZone;
        public Camera RenderingCamera;
        public GameObject cardLeftObj;
        public Text cardLeft;
        public GameObject BallCard, BallCardCanvas, newBallCard, newBallCardCanvas;
        public GameObject JerseyCard, ShoeCard, ShortCard, GearCardCanvas;
        public GameObject SoftCurrencyCard, SoftCurrencyCardCanvas, HardCurrencyCard, HardCurrencyCanvas;
        public Material BallCardMat, ShoesCardMat, SoftCurrencyCardMat, HardCurrencyCardMat;
        public Material rarityCardMaterial;
        public Texture CommonCard, RareCard, EpicCard;
        public Color CommonColor, RareColor, EpicColor;
        public AudioClip commonCardSound;
        public BU_CardClaimZone BU_CardClaimZone;
        public GameObject BallCardExitVFX, BallCardExitVFX1;
        public GameObject RareEffect, EpicEffect, rareEntryBlastEffect, epicEntryBlastEffect, wildBallEffect;
        public GameObject splEventCommonVfx, splEventRareVfx, splEventEpicVfx;
        public GameObject CardEndHolder, CardEndPrefab, NiceHaulText;
        public GameObject ftuePopUp;
        public SmoothLerp msgBox, coach;
        public Text msg;
        /// <summary>
        /// Clears the three texts and strips every click listener. The currency sprite is left
        /// alone because setInfo always overwrites it.
        /// </summary>
        public override void resetZoneState() {
            title.text = string.Empty;
            description.text = string.Empty;
            amount.text = string.Empty;
            click.onClick.RemoveAllListeners_Callback(click);
        }

        public void setInfo(String title, String description, String amount, bool isDiamond, UnityEngine.Events.UnityAction action) {
            resetZoneState();
            this.title.text = title;
            this.description.text = description;
            this.amount.text = amount;
            // True picks the diamond sprite and false picks the cred sprite.
            currencyImg.sprite = isDiamond ? diamond : cred;
            // Becomes the only listener, since resetZoneState has just removed the others.
            click.onClick.AddListener(action);
        }
    }
}
