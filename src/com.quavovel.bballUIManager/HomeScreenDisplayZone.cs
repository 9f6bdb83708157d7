/*
 * Holds the parts of the home screen, each holder grouped in a serializable struct with the
 * TweenPosition that moves it, plus helpers that switch them. setStateOfHolder shows or hides
 * every object in holder at once. TweenPosPlay enables a position tween and plays it forward, or
 * disables it and plays it in reverse. The scale and color helpers only set their tween's enabled
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using com.quavovel.bball.api;

namespace com.quavovel.bball.manager
{
public class HomeScreenDisplayZone : MonoBehaviour
{
    public float fadingSpeed;
    public IconHolder iconHolder;
    public CrowdHolder crowdHolder;
    public MainBgholder mainBgholder;
    public FreeBagHolder freeBagHolder;
    public PlayHolder playHolder;
    public GameObject[] holder;
    public BottomBar bottomBar;
    public BallPanel ballPanel;
    public TopBar topBar;
    public Image jumbotronUnivLogo;
    public SlotHolder bagSlotContainer;
    public Image blackBg;
    public GameObject tappableScreen;
    public GameObject watchVideoContainer;
    public GameObject shadowHomeScreen;
    public GameObject GiftCounterObj;
    public Text GiftCounterText;

    [System.Serializable]
    public struct BallPanel
    {
        public GameObject mObj;
        public Image ballImage;
        public TweenPosition iconTweenPos;

        public void playTweenForBall(bool status)
        {
            // Takes the second TweenPosition component on mObj in GetComponents order, which need
            // not be iconTweenPos. With fewer than two components the index throws
            // IndexOutOfRangeException.
            mObj.GetComponents<TweenPosition>()[1].enabled = status;
        }
    }

    [System.Serializable]
    public struct BottomBar
    {
        public GameObject mObj;
        public TweenPosition tweenBottom;
    }

    [System.Serializable]
    public struct CrowdHolder
    {
        public GameObject mObj;
        public TweenPosition bgTweenPos;
    }

    [System.Serializable]
    public struct FreeBagHolder
    {
        public GameObject mObj;
        public TweenPosition bgTweenPos;
    }

    [System.Serializable]
    public struct IconHolder
    {
        public GameObject watchVideo;
        public GameObject mObj;
        public TweenPosition iconTweenPos;
        public GameObject FBicon;
        public GameObject GiftIcon;
    }

    [System.Serializable]
    public struct MainBgholder
    {
        public GameObject mObj;
        public GameObject shadowTop;
        public GameObject shadowBottom;
    }

    [System.Serializable]
    public struct PlayHolder
    {
        public GameObject mObj;
        public Text PlayText;
        public TweenPosition bgTweenPos;
    }

    [System.Serializable]
    public struct SlotHolder
    {
        public GameObject mObj;
        public TweenPosition slotTween;
        public SlotRewardedBagManager slotRewardedBagManager;
    }

    [System.Serializable]
    public struct TopBar
    {
        public GameObject mObj;
    }

    public void setStateOfHolder(bool status)
    {

        // An empty holder array does nothing. A null entry throws when reached, and the entries
        // before it stay switched.
        for (int i = 0; i < holder.Length; i++)
        {
            holder[i].SetActive(status);
        }

    }

    public void TweenPosPlay(TweenPosition pos, bool status)
    {
        //If Tween Effect is ON
        pos.enabled = status;
        // When status is true the tween is enabled and plays forward; when false it is disabled
        // first and then played in reverse.
        if (status)
            pos.PlayForward();
        else
            pos.PlayReverse();
    }
    public void TweenScalePlay(TweenScale scale, bool status)
    {
        //If Tween Effect is ON
        scale.enabled = status;
    }
    public void TweenColorPlay(TweenColor color, bool status)
    {
        //If Tween Effect is ON
        color.enabled = status;
    }

}
}
