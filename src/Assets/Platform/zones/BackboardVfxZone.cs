/*
 * Collects backboard visual effect assets for other code to drive: a particle system, several
 * animators, animation clips, textures, entry, exit and score animation transforms, and a VFX
 * camera. A second group holds bonus sprites, materials, renderers, claim effects and a claim text
 * image. None of it is played here, and the reset override is empty.
 */
using UnityEngine;
using UnityEngine.UI;

using com.quavovel.util;

public class BackboardVfxZone : BZone
{
    public ParticleSystem backboardParticleSystem;
    public Animator backboardAnimator;
    public Animator backboardShotAnimator;
    public Transform ballCollideWithBackBoardVFX;
    public AnimationClip[] inGameVfx;
    public Texture[] animationImages;
    public Transform[] backboardEntryAnimation;
    public Transform[] backboardExitAnimation;
    public GameObject ScoreVFXParent;
    public Texture drawTexture;
    public Transform[] scoreAnimation;
    public AnimationClip[] inGameVfxAnimation;
    public GameObject vfxCamera;
    public Animator bBoardSmallRect;
    public Animator bBoardMegaRect;
    public GameObject[] bBoardBonusEntryEffect;

    #region new Backboard Vars
    public Sprite[] bonusIcons;
    public Sprite[] innerBoardIcons;
    public Sprite[] strokeImages;
    public Sprite[] backboardClaimTextImages;
    public Material[] bonusMaterials;
    public SpriteRenderer bonusImg;
    public SpriteRenderer innerBoard;
    public GameObject backboardBonusEntryText;
    public Image backboardBonusClaimText;
    public GameObject[] backBoardClaimVFX;
    public SpriteRenderer backboardStroke;
    public MeshRenderer backboardBorder;
    #endregion


    public override void resetZoneState()
    {
    }
}
