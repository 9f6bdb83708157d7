/*
 * Drives a horizontal arena picker from one normalized target position, k, from 0 to 1, where each
 * thumbnail is one step of ScrollSteps = 1 / (count - 1) apart. Start lays the thumbnails out,
 * sizes the scroll content and moves k to the arena chosen by _SelectedCourt. FixedUpdate eases k
 * and the scroll bar toward the nearest step and grows the centred thumbnail while shrinking the
 * rest. It also pulls the scroll bar toward k after a button press or release, and toggles the
 * arrow buttons. LateUpdate turns mouse releases into snaps or one-step swipes, and AriseEvent
 * turns k into an arena index, notifying listeners when it changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.listener;
using com.quavovel.bball.manager;
using com.quavovel.bball.thirdparty;
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;
using UnityEngine.UI;

public class SliderManager : BManager
{
    public string SlidesNamePrefix = "Button 0";
    public Color PreviousSlideColor = new Color(1f, 1f, 1f, 255f);
    public Color ActiveSlideColor = new Color(1f, 1f, 1f, 255f);
    public Color NextSlideColor = new Color(1f, 1f, 1f, 255f);
    /// <summary>
    /// Easing rate used when the scroll bar follows k; AriseEvent resets it to 0.1 on every
    /// FixedUpdate, so the 1 set by reset or Start only lasts until then.
    /// </summary>
    private float lerpFactor;
    public Canvas YourCanvas;
    public int SlidesInView;
    public float prefabX;
    public float prefabPosY;
    public float prefabPosZ;
    public bool Enable_Show_ScrollBar;
    public Scrollbar HorizontalScrollBar;
    public bool ShowButtons;
    public Sprite ButtonSprite;
    /// <summary>
    /// Target position in 0..1; with 5 thumbnails, k = 0.5 means index 2.
    /// </summary>
    public float k;
    /// <summary>
    /// While true, FixedUpdate pulls the scroll bar toward k; ContentDrag clears it so the bar
    /// follows the user instead.
    /// </summary>
    private bool ButtonClicked;
    public bool shouldScroll = true;
    public Sprite Background;
    public RectTransform ScrollContent;
    public List<GameObject> LevelThumbnails;
    public float Element_Width;
    public float Element_Height;
    public float Element_Margin;
    public float Element_Scale;
    public float Transition_In;
    public float Transition_Out;
    public bool DesktopPlatform;
    public GameObject previousButton;
    public GameObject nextButton;
    private float n;
    /// <summary>
    /// Stays 0 until Start has laid out the thumbnails.
    /// </summary>
    private float ScrollSteps;
    private float k_Cache;
    private int selectedCourt;
    /// <summary>
    /// Last index reported by AriseEvent; a move is announced only when selectedCourt differs from
    /// it.
    /// </summary>
    private int selectedCourt_cache;
    /// <summary>
    /// Gates AriseEvent and the arrow buttons until layout is done.
    /// </summary>
    private bool startCompleted;
    private float xPosStart;
    private float xPosEnd;
    private float startK;
    private float endK;
    private float startTimer;
    private float endtimer;

    private void OnEnable()
    {

    }

    /// <summary>
    /// Jumps the scroll bar straight to the current arena, because lerpFactor 1 makes the next
    /// follow step land on k at once.
    /// </summary>
    public void reset()
    {
        fastLerpFactor();
        updateK();
    }

    /// <summary>
    /// This first updateK runs while ScrollSteps is still 0, so k becomes 0; the second call after
    /// the layout frame places k on the chosen arena.
    /// </summary>
    private IEnumerator Start()
    {
        nextButton.SetActive(false);
        foreach (GameObject lt in LevelThumbnails)
        {
            lt.SetActive(false);
        }
        Transition_In *= 1f;
        Transition_Out *= 1f;
        fastLerpFactor();
        updateK();
        yield return new WaitForEndOfFrame();
        // Half the screen width in pixels, so the first thumbnail starts at the screen centre.
        Vector3 temp = Camera.main.ViewportToScreenPoint(new Vector3(0.5f, 0, 0));
        float extraSpace = temp.x;
        float lastPosition = 0f;
        // Leaves room for half of the extra size of an enlarged thumbnail; with Element_Scale 1.4
        // this is 1.2, so Width 200 and Margin 20 put centres 260 apart.
        float spaceForExtraScaling = (Element_Scale - 1f) * 0.5f + 1f;
        for (int i = 0; i < LevelThumbnails.Count; i++)
        {
            LevelThumbnails[i].GetComponent<RectTransform>().sizeDelta = new Vector2(Element_Width, Element_Height);
            if (i == 0)
            {
                LevelThumbnails[i].transform.position = new Vector3(extraSpace, -45, 0);
                LevelThumbnails[i].GetComponent<RectTransform>().localPosition = new Vector3(LevelThumbnails[i].GetComponent<RectTransform>().localPosition.x, -45f, 0f);
            }
            else
            {
                LevelThumbnails[i].GetComponent<RectTransform>().localPosition = new Vector3(lastPosition + Element_Width * spaceForExtraScaling + Element_Margin, -45f, 0f);
            }

            lastPosition = LevelThumbnails[i].GetComponent<RectTransform>().localPosition.x;
        }

        float lastBlockPosition = LevelThumbnails[LevelThumbnails.Count - 1].GetComponent<RectTransform>().localPosition.x;
        float extraSpaceInCanvas = LevelThumbnails[0].GetComponent<RectTransform>().localPosition.x;
        // Adds the leading offset again at the end, so the last thumbnail can also sit at the
        // centre.
        float ContentWidth = lastBlockPosition + extraSpaceInCanvas;
        ScrollContent.GetComponent<RectTransform>().sizeDelta = new Vector2(ContentWidth, Element_Height);
        n = LevelThumbnails.Count - 1;
        // With 5 thumbnails n is 4 and each step is 0.25; a single thumbnail makes n 0.
        ScrollSteps = 1f / n;
        previousButton.SetActive(false);
        yield return new WaitForEndOfFrame();
        updateK();
        foreach (GameObject lt in LevelThumbnails)
        {
            lt.SetActive(true);
        }

        startCompleted = true;
    }

    /// <summary>
    /// On a first unlock (pref equal to 1) the highest affordable arena is shown. If that arena is
    /// the newly unlocked one, the cache is set one lower so AriseEvent reports a move right into
    /// it. Players with fewer than 3 wins plus losses see their last played arena.
    /// </summary>
    public int _SelectedCourt
    {
        get
        {
            bool userUnlockedFirstTime = PlayerPrefs.GetInt(PrefsConsts.NEW_ARENA_UNLOCKED) == 1;
            int total_matches = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Wins + Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Losses;
            //first unlock handling
            if (userUnlockedFirstTime)
            {
                setHighestPlayableArena();
                if (selectedCourt == Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked)
                {
                    selectedCourt_cache = selectedCourt - 1; // to make animation look smooth
                }
                else // User most recent played match arena
                {
                    selectedCourt = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
                }
            }
            else if (total_matches < 3)
            {
                selectedCourt = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
            }
            else// IF any Higher arena can be Unlocked with Default arena, View it
            {
                setHighestPlayableArena();
            }
            return selectedCourt;
        }
    }

    /// <summary>
    /// Converts the chosen arena index into a slider position, for example index 3 times 0.25 gives
    /// 0.75.
    /// </summary>
    private void updateK()
    {
        Singleton<UIManager>.Instance.arenaManager.GetComponent<ArenaBgController>().overrideMovement = true;
        k = _SelectedCourt * ScrollSteps;
    }

    /// <summary>
    /// Keeps the last arena whose level requirement is met (indexes 0 and 1 skip that check) and
    /// whose coin cost the player can pay, and falls back to 0.
    /// </summary>
    private void setHighestPlayableArena()
    {
        int arenaCount = Singleton<ItemsDataManager>.Instance.arenaDataClass.ReturnArenaData<int>(arenaDataRetType.arenaCount, 0);

        int LEVEL = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.Level;
        int SoftCurrencyInUserACC = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SoftCurrency;
        selectedCourt = 0;
        for (int i = 0; i < arenaCount; i++)
        {

            ArenaSelection data = Singleton<ItemsDataManager>.Instance.arenaDataClass.ReturnArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer, i);
            int SoftCurrencyCost = data.coinCost.count;
            if (data.LevelsToUnlock <= Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.Level || i <= 1)
            {
                if (SoftCurrencyInUserACC >= SoftCurrencyCost)
                {
                    selectedCourt = i;
                }

            }
        }
    }

    /// <summary>
    /// Each band runs from half a step before a slot to half a step after it; with step 0.25, slot
    /// 2 owns (0.375, 0.625].
    /// </summary>
    void FixedUpdate()
    {
        if (Enable_Show_ScrollBar)
        {
            HorizontalScrollBar.gameObject.SetActive(true);
        }
        else
        {
            HorizontalScrollBar.gameObject.SetActive(false);
        }

        // Snaps the scroll bar only on touch builds with no finger down, so it does not fight an
        // active drag.
        if (!DesktopPlatform && Input.touchCount == 0)
        {
            for (int j = 0; j < LevelThumbnails.Count; j++)
            {

                if (HorizontalScrollBar.value > (ScrollSteps / 2f) + ((j - 1) * ScrollSteps) && HorizontalScrollBar.value <= Mathf.Clamp((ScrollSteps / 2f) + (j * ScrollSteps), 0f, 1f))
                {
                    HorizontalScrollBar.value = Mathf.Lerp(HorizontalScrollBar.value, j * ScrollSteps, .1f);
                }
            }

        }

        for (int j = 0; j < LevelThumbnails.Count; j++)
        {

            // Eases k 10% toward the slot whose band it is in, on every fixed step.
            if (k > (ScrollSteps / 2f) + ((j - 1) * ScrollSteps) && k <= Mathf.Clamp((ScrollSteps / 2f) + (j * ScrollSteps), 0f, 1f))
            {
                k = Mathf.Lerp(k, j * ScrollSteps, .1f);
            }
        }

        /* Arena Slider scrolling animation */
        for (int j = 0; j < LevelThumbnails.Count; j++)
        {
            // Inside this loop k is the loop index and hides the field k; the band test uses the
            // scroll bar value, not the target.
            for (int k = 0; k < LevelThumbnails.Count; k++)
            {
                if (HorizontalScrollBar.value > (ScrollSteps / 2f) + ((j - 1) * ScrollSteps) && HorizontalScrollBar.value <= Mathf.Clamp((ScrollSteps / 2f) + (j * ScrollSteps), 0f, 1f))
                {
                    if (k != j)
                    {
                        LevelThumbnails[k].transform.localScale = Vector3.Lerp(LevelThumbnails[k].transform.localScale, new Vector3(prefabX, prefabPosY, prefabPosZ), Transition_Out);
                    }
                    if (k == j)
                    {
                        LevelThumbnails[j].transform.localScale = Vector3.Lerp(LevelThumbnails[j].transform.localScale, new Vector3(Element_Scale, Element_Scale, 1f), Transition_In);
                    }
                }
            }
        }

        if (ButtonClicked)
        {
            // Runs before AriseEvent sets lerpFactor back to 0.1, so a reset gets one full jump.
            HorizontalScrollBar.value = Mathf.Lerp(HorizontalScrollBar.value, k, lerpFactor);
        }
        OnOffNextPreviousButton();
        AriseEvent();
        Invoke("playAudio", 0.4f);
    }

    private void playAudio()
    {
        Singleton<GameAudioManager>.Instance.mZone.transitionObj.SetActive(true);
    }

    private void slowLerpFactor()
    {
        lerpFactor = 0.1f;
    }

    private void fastLerpFactor()
    {
        lerpFactor = 1f;
    }

    /// <summary>
    /// AdjustAutoScrolling must run first: if its rounding changes k, the swipe check below sees a
    /// different startK and endK and ignores the swipe.
    /// </summary>
    void LateUpdate()
    {
        AdjustAutoScrolling();
        AdjustSmoothTransition();
    }

    private void AdjustAutoScrolling()
    {
        if (Input.GetMouseButtonUp(0) && !ButtonClicked)
        {
            slowLerpFactor();
            float p = HorizontalScrollBar.value;
            // Rounds the released scroll value to a slot, for example 0.6 times 4 is 2.4, giving
            // slot 2 and k = 0.5.
            k = Mathf.RoundToInt(p * (1 / ScrollSteps)) * ScrollSteps;
            ButtonClicked = true;
        }
    }

    /// <summary>
    /// A press records the x position, k and time; the release acts on them.
    /// </summary>
    private void AdjustSmoothTransition()
    {
        if (Input.GetMouseButtonDown(0))
        {
            xPosStart = Input.mousePosition.x;
            xPosEnd = 0;
            startK = k;
            startTimer = Time.time;
        }

        // A release counts as a swipe only if k did not change, it came within 0.35 s of the
        // press, and the press x was not 0. More than 25 px to the right moves back one step, and
        // more than 25 px to the left moves forward one step, clamped to 0..1.
        if (Input.GetMouseButtonUp(0))
        {
            endK = k;
            endtimer = Time.time;


            //if position changed by user
            if (xPosStart != 0 && startK == endK && (endtimer - startTimer) < 0.35f)
            {
                xPosEnd = Input.mousePosition.x;
                float differenceX = xPosEnd - xPosStart;
                if (differenceX > 25)
                {
                    k -= ScrollSteps;
                    if (k < 0)
                    {
                        k = 0;
                    }
                }
                else if (differenceX < -25)
                {
                    k += ScrollSteps;
                    if (k > 1f)
                    {
                        k = 1f;
                    }
                }
            }

            xPosStart = 0;
        }
    }

    /// <summary>
    /// Until layout ends it hides both arrows and polls itself every 0.1 s.
    /// </summary>
    private void OnOffNextPreviousButton()
    {
        if (!startCompleted)
        {
            previousButton.SetActive(false);
            nextButton.SetActive(false);
            Invoke("OnOffNextPreviousButton", 0.1f);
            return;
        }
        previousButton.SetActive(true);
        nextButton.SetActive(true);

        // Only one arrow is hidden at a time; with 5 thumbnails Previous hides below k = 0.25 and
        // Next above k = 0.75.
        if (k < ScrollSteps * 1f && previousButton.activeSelf)
        {
            previousButton.SetActive(false);
        }
        else if (k > ScrollSteps * (LevelThumbnails.Count - 2) && nextButton.activeSelf)
        {
            nextButton.SetActive(false);
        }
    }

    public void NextButton()
    {
        if (shouldScroll)
        {
            slowLerpFactor();
            k = Mathf.Clamp(k + ScrollSteps, 0f, 1f);
            ButtonClicked = true;
        }
    }

    public void PreviousButton()
    {
        if (shouldScroll)
        {
            slowLerpFactor();
            k = Mathf.Clamp(k - ScrollSteps, 0f, 1f);
            ButtonClicked = true;
            ButtonClicked = true;
        }
    }

    /// <summary>
    /// Hands control back to the scroll bar: the target follows its value and the pull toward k
    /// stops.
    /// </summary>
    public void ContentDrag()
    {
        if (shouldScroll)
        {
            ButtonClicked = false;
            k = Mathf.Clamp(HorizontalScrollBar.value, 0f, 1f);
        }
    }

    private void AriseEvent()
    {
        slowLerpFactor();
        if (!startCompleted)
        {
            return;
        }
        // Index is k times n rounded, capped at the last thumbnail.
        selectedCourt = Mathf.RoundToInt(k * (1 / ScrollSteps));
        if (selectedCourt >= LevelThumbnails.Count)
        {
            selectedCourt = LevelThumbnails.Count - 1;
        }
        // The sign of the change picks the right or left sound and listener call; each listener
        // receives the new index.
        if (selectedCourt != selectedCourt_cache)
        {
            int diffWithPrevious = selectedCourt - selectedCourt_cache;
            if (diffWithPrevious > 0)
            {
                Singleton<GameAudioManager>.Instance.playSoundEffect(Resources.Load(GameConstants.ARENA_TRANSITION_RIGHT) as AudioClip);
                Singleton<AllListeners>.Instance.arenaChangeListener.ForEach(x => x.onMoveRight(selectedCourt));
            }
            else
            {
                Singleton<GameAudioManager>.Instance.playSoundEffect(Resources.Load(GameConstants.ARENA_TRANSITION_LEFT) as AudioClip);
                Singleton<AllListeners>.Instance.arenaChangeListener.ForEach(x => x.onMoveLeft(selectedCourt));
            }

            selectedCourt_cache = selectedCourt;
        }
    }
}
