using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.bball.api;

/// <summary>
/// Horizontal slide carousel. k is the target scroll value in [0,1], and slide i sits at i *
/// ScrollSteps.
/// </summary>
public class ShopSliderManager : MonoBehaviour
{

    public Canvas YourCanvas;   // Canvas Object where all of Image Buttons are the childs
    public int SlidesInView;    // Number of Slides that you want to be active in the screen

    public float prefabX;       // Default Prefab Scale X Coordinate 
    public float prefabPosY;    // Default Prefab Scale Y Coordinate 
    public float prefabPosZ;    // Default Prefab Scale Z Coordinate 

    // Variable To Show Scroll Bar In Canvas
    public bool Enable_Show_ScrollBar;
    public Scrollbar HorizontalScrollBar;
    public bool ShowButtons;

    public Sprite ButtonSprite;


    // Slide Number / Sprite Buttons
    public float k;     // Slides Size
    bool ButtonClicked; // If Next / Prev Button Clicked It Should be true so that Scroll Bar Move Smoothly To that Specific Slide...


    public string SlidesNamePrefix = "Button 0";   // Slide Name
    public Color PreviousSlideColor = new Color(1, 1, 1, 255);
    public Color ActiveSlideColor = new Color(1, 1, 1, 255);
    public Color NextSlideColor = new Color(1, 1, 1, 255);

    // Background Sprite
    public Sprite Background;
    public RectTransform ScrollContent;

    // List Of Slides
    public List<GameObject> LevelThumbnails = new List<GameObject>();

    public float Element_Width;     // Element Width / Image Buttons
    public float Element_Height;    // Element Height / Image Buttons
    public float Element_Margin;    // Element Margen / Image Buttons
    public float Element_Scale;     // Element Scale for Image Buttons Which is in Focus in Canvas

    public float Transition_In = 1.0f; // Element Transition In Speed or Element Scale Transition In Speed in Canvas
    public float Transition_Out = 1.0f; // Element Transition Out Speed or Element Scale Transition Out Speed in Canvas

    public bool DesktopPlatform;
    public bool shouldScroll = true;
    public GameObject previousButton;
    public GameObject nextButton;

    // For Lerp Effect
    private float lerpFactor = 0.1f;

    private float n;     
    private float ScrollSteps;
    private float k_Cache;
    private int selectedCourt;
    private int selectedCourt_cache;

    // Stores mouse position for min drag requirement and  where to start and stop the rotation
    private float xPosStart = 0f, xPosEnd = 0f;
    private float startK, endK;
    private float startTimer, endtimer;
      
    /// <summary>
    /// Coroutine that must be started with StartCoroutine. It lays out the slides, sizes the
    /// content and sets k after the frame ends.
    /// </summary>
    public IEnumerator StartS()
    {

        Vector3 CanvasCenter = Camera.main.ViewportToScreenPoint(new Vector3(0.5f, 0f, 0f));
        float extraSpace = CanvasCenter.x; // Add First extraSpace = CanvasCenter.X One Time Fof SCroll Bar Start From Left Side In Starting...

        float lastPosition = 0; // Last Item Its an Important Essential Var to Check The Last Items Position so that it can add New items after it to there..


        // Widens spacing for half the focused slide's extra size, e.g. Element_Scale 1.4 gives
        // 1.2.
        float spaceForExtraScaling = (Element_Scale - 1) * 0.5f + 1;    // Increasing Space between Prefabs when first created cuz Scale Factor
        
        for (int i = 0; i < LevelThumbnails.Count; i++)
        {

            LevelThumbnails[i].GetComponent<RectTransform>().sizeDelta = new Vector2(Element_Width, Element_Height);

            if (i == 0)
            {
                // Added ExtraSpace on First Prefab For Scroll Bar Start From Left Side
                LevelThumbnails[i].transform.position = new Vector3(extraSpace, 34, 0);
                // Keeps the screen-centre x as a local x, and forces local y to 34.
                LevelThumbnails[i].transform.localPosition = new Vector3(LevelThumbnails[i].transform.localPosition.x, 34, 0);
            }
            else
            {
                // Adding New Prefabs After Last Prfabs
                LevelThumbnails[i].GetComponent<RectTransform>().localPosition = new Vector3(lastPosition + Element_Width * spaceForExtraScaling + Element_Margin, 34, 0);
            }
            lastPosition = LevelThumbnails[i].GetComponent<RectTransform>().localPosition.x; // Updating Last Position For Upcoming New Prefabs 
        }

        float lastBlockPosition = LevelThumbnails[LevelThumbnails.Count - 1].GetComponent<RectTransform>().localPosition.x; // Important to Create End POint to Last Prefabs in Canvas so that Last Prefab Can Also Move To Center Which is in Focus In Canvas..
        
        float extraSpaceInCanvas = LevelThumbnails[0].GetComponent<RectTransform>().localPosition.x; // Important To Add Extra Space So that Scroll Bar Can End in Right Side

        // Adding Left and Right Extra Space For Scroll Bar so that It Can End From Both Sides EveryWhere From Left Side It Starts and Ends From Right Side
        float ContentWidth = lastBlockPosition + extraSpaceInCanvas;        
        ScrollContent.GetComponent<RectTransform>().sizeDelta = new Vector2(ContentWidth, ScrollContent.GetComponent<RectTransform>().sizeDelta.y); // Giving Content Width Its Important that ScrollContentWidth is greater than Prefabs Width When they are Replicating to_leftside thats why first prefab start from leftside and end at right side...

        // Needs at least two slides. One gives n = 0 and an infinite step; none fails the index
        // lookups above.
        n = LevelThumbnails.Count - 1;   
        // e.g. 5 slides give n = 4 and steps of 0.25.
        ScrollSteps = 1f / n;   // How many Steps Scroll Bar has it will take..

        // Turn Off Left Button
        previousButton.SetActive(false);

        // Selected COurt
        selectedCourt = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
        selectedCourt_cache = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena - 1;
        yield return new WaitForEndOfFrame();

        // LastPlayedArena is used as a zero-based slide index, e.g. 2 of 5 slides gives k = 0.5.
        k = selectedCourt * ScrollSteps;
    }

    void Update()
    {
        if (LevelThumbnails != null)
        {
            // Show Or Hide Scroll Bar
            if (Enable_Show_ScrollBar)
            {
                HorizontalScrollBar.gameObject.SetActive(true); // Set True For Active Scroll Bar
            }
            else
            {
                HorizontalScrollBar.gameObject.SetActive(false); // Set False To InActive Scroll Bar
            }

            // Checks if Not Desktop Platform and if nothing touched, for our Smooth Transition of Image Buttons
            if (!DesktopPlatform && Input.touchCount == 0)
            {

                // Check Which Slides is Nearest Mouse if mouse is Stoped Between Slides
                for (var i = 0; i < LevelThumbnails.Count; i++)
                {
                    
                    // Slide i owns the band ((i-0.5)*step, (i+0.5)*step], capped at 1. With step
                    // 0.25 and i = 2 that is 0.375 to 0.625.
                    if (HorizontalScrollBar.GetComponent<Scrollbar>().value > ScrollSteps / 2 + (i - 1) * ScrollSteps &&
                        HorizontalScrollBar.GetComponent<Scrollbar>().value <= Mathf.Clamp(ScrollSteps / 2 + (i) * ScrollSteps, 0, 1))
                    {
                        // A lerp factor of 0.1 per frame covers 10% of the remaining distance, so
                        // snap speed depends on frame rate.
                        HorizontalScrollBar.GetComponent<Scrollbar>().value = Mathf.Lerp(HorizontalScrollBar.GetComponent<Scrollbar>().value, i * ScrollSteps, lerpFactor);    // a linear interpolation or interpolation between two vectors                       

                    }
                }
            }

            // if Next / Prev Button not Touched than do this so smoothly traansitiion
            for (var i = 0; i < LevelThumbnails.Count; i++)
            {
                if (k > ScrollSteps / 2 + (i - 1) * ScrollSteps && k <= Mathf.Clamp(ScrollSteps / 2 + (i) * ScrollSteps, 0, 1))
                {
                    k = Mathf.Lerp(k, i * ScrollSteps, lerpFactor);    // smooth transition..                    
                }
            }

            // If ScrollBars Value True Than Slides Get Transition to get Smooth transition in Slides as well
            for (var i = 0; i < LevelThumbnails.Count; i++)
            {
                for (var b = 0; b < LevelThumbnails.Count; b++)
                {
                    if (HorizontalScrollBar.GetComponent<Scrollbar>().value > ScrollSteps / 2 + (i - 1) * ScrollSteps &&
                        HorizontalScrollBar.GetComponent<Scrollbar>().value <= Mathf.Clamp(ScrollSteps / 2 + (i) * ScrollSteps, 0, 1))
                    {
                        
                        // A transition value of 1 jumps straight to the target scale; smaller
                        // values ease in over frames.
                        if (b != i)
                        {
                            // Setting Other Prefabs Scale to Default Scale
                            LevelThumbnails[b].transform.localScale = Vector3.Lerp(LevelThumbnails[b].transform.localScale, new Vector3(prefabX, prefabPosY, prefabPosZ), Transition_Out);
                        }

                        if (b == i)
                        {
                            // Focused Prefabs Which is in Canvas Center Point or Scaling in that Point...
                            LevelThumbnails[i].transform.localScale = Vector3.Lerp(LevelThumbnails[i].transform.localScale, new Vector3(Element_Scale,Element_Scale,1), Transition_In);
                            // Later siblings draw over earlier ones in UI, so this keeps the
                            // focused slide on top.
                            LevelThumbnails[i].gameObject.transform.SetAsLastSibling(); // it make Focuses Item at Last so there no need to change Render Queue in shaders..

                        }
                    }
                }
            }


            // The bar keeps chasing k until ContentDrag clears ButtonClicked.
            if (ButtonClicked)
            {
                // Linear interpolation of Scroll Bar From Current Position to required Position in Seconds
                HorizontalScrollBar.GetComponent<Scrollbar>().value = Mathf.Lerp(HorizontalScrollBar.GetComponent<Scrollbar>().value, k, lerpFactor);
            }
                  
            OnOffNextPreviousButton();
        }
    }

    /// <summary>
    /// Order matters on release. Auto-scroll may round k first, and then the swipe check sees
    /// startK != endK and skips.
    /// </summary>
    void LateUpdate()
    {
        AdjustAutoScrolling();
        AdjustSmoothTransition();
    }

    void AdjustAutoScrolling()
    {
        if (Input.GetMouseButtonUp(0) && !ButtonClicked)
        {
            // Nearest Scroll Value to round value fynction
            float currentScrollPos = HorizontalScrollBar.GetComponent<Scrollbar>().value;
            // e.g. value 0.6 with step 0.25: 2.4 rounds to 2, giving k = 0.5.
            k = Mathf.RoundToInt(currentScrollPos * (1f / ScrollSteps)) * ScrollSteps;

            ButtonClicked = true;
        }
    }

    void AdjustSmoothTransition()
    {
        // For Mouse Button Events 
        if (Input.GetMouseButtonDown(0))
        {
            xPosStart = Input.mousePosition.x;       // x Position When Mouse Button Pressed State
            xPosEnd = 0;      // x Position When Mouse Button Up
            startK = k;
            startTimer = Time.time;
        }

        if (Input.GetMouseButtonUp(0))
        {
            endK = k;
            endtimer = Time.time;
            
            // A swipe needs a recorded press, an unchanged k and under 0.75 s. A press at exactly
            // x = 0 is treated as no press.
            if (xPosStart != 0 && startK == endK && (endtimer - startTimer) < 0.75f )
            {
                xPosEnd = Input.mousePosition.x;

                float dif = xPosEnd - xPosStart;

                // A drag of more than 25 pixels to the right moves to the previous slide; to the
                // left, the next.
                if (dif > 25)
                {
                    // Transit through Left Side
                    k -= ScrollSteps;
                    if (k < 0) k = 0f;
                }
                else if (dif < -25)
                {
                    // Transit through Right Side
                    k += ScrollSteps;
                    if (k > 1f) k = 1f;
                }
            }

            // Defualt X Pos Assignment so that it cannot repeat Same Slides Transition
            xPosStart = 0f;
        }
    }

    void OnOffNextPreviousButton()
    {
        // Right / Left Button Activation When Scroll Bar Value is 0 and 1 (0 Value its for left side button is off and right side button is on)
        previousButton.SetActive(true);
        nextButton.SetActive(true);

        // e.g. 5 slides, step 0.25: previous is hidden below 0.25, next above 0.75.
        if (k < ScrollSteps * 1 && previousButton.activeSelf)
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
            // Clamping keeps k in [0,1] at the last slide.
            k = Mathf.Clamp(k + ScrollSteps, 0f, 1f);
            ButtonClicked = true;
        }
    }

    public void PreviousButton()
    {
        if (shouldScroll)
        {
            k = Mathf.Clamp(k - ScrollSteps, 0f, 1f);
            ButtonClicked = true;
            ButtonClicked = true;
        }
    }

    public void ContentDrag()
    {
        if (shouldScroll)
        {
            ButtonClicked = false;
            // Dragging hands control back to the scrollbar, and k follows its value.
            k = Mathf.Clamp(HorizontalScrollBar.GetComponent<Scrollbar>().value, 0, 1);
        }
    }

}
