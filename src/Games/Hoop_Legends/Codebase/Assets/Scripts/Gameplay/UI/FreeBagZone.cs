/*
 * Greys out the two free bags and swaps the claim button's base sprite according to which bags are
 * on. Refresh defers to the base zone and reset does nothing.
 */
using UnityEngine;
using com.quavovel.util;
using UnityEngine.UI;
using com.quavovel.bball.api;
using com.quavovel.bball.manager;
using com.quavovel.fb;
using com.quavovel.bball.enums;

public class FreeBagZone : BZone
{
    public Image Bag1, Bag2,baseBtnImage;
    public Material gray;
    public Animator bag1Anim, bag2Anim;
    public Button ClaimButton;
    public Text Timer;
    public Sprite activeBtnSprite, deActiveBtnSprite;

    public override void refreshZoneState(bool state)
    {
        base.refreshZoneState(state);
               
    }

    public override void resetZoneState()
    {      
    }

    /// <summary>
    /// A null material makes each Image fall back to its default, which undoes the grey. The
    /// animator runs only for a bag that is on.
    /// </summary>
    public void MakeGrayScale(bool firstOn, bool secondOn)
    {
        //if bag 1 is on-->make it normal
        Bag1.material = firstOn ? null : gray;
        bag1Anim.enabled = firstOn;

        //if bag 2 is on --> make is normal
        Bag2.material = secondOn ? null : gray;
        bag2Anim.enabled = secondOn;

        
        // Only the case where both bags are off gives the inactive sprite. For example, (false,
        // true) greys bag 1 but keeps the button active.
        if (!firstOn && !secondOn)
        {
            //grayscale the button
            baseBtnImage.sprite = deActiveBtnSprite;
        }
        else
        {
            baseBtnImage.sprite = activeBtnSprite;
        }
    }
}
