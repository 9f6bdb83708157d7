using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;

public class SwishBagZone : BZone
{
  public Image Bag;
  public Material gray;
  public Animator bagAnim;
  public Button BagClaimButton;
  public Text Timer;
  public Text ProgressText;
  public Image FG;
  public GameObject ProgressObj;

  public override void resetZoneState()
  {
  }

  // on: the bag is ready (normal colours, animated); off: the bag is greyed out
  public void MakeGrayScale(bool on)
  {
    Bag.material = on ? null : gray;
    bagAnim.enabled = on;
  }
}
