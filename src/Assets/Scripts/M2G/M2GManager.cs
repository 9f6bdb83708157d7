/*
 * Singleton that coordinates the M2G map screen. It spawns a bracket-open popup whose button runs
 * a caller callback, plays a sound and closes the popup. It slides the leaderboard button, ticket
 * container and top bar through their SmoothLerp components, or snaps them to SmoothLerp start or
 * end points. It loops a scroll sound while the content transform's x keeps changing.
 * CheckSoundStatus starts polling that every 0.1 s, and stopSound cuts the sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using SimpleJSON;
using com.quavovel.fyber;
using com.quavovel.util;
using com.quavovel.bball.util;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.manager;
using com.quavovel.bball.data.vo;
using com.quavovel.bball.network;
using com.quavovel.bball.animation;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.play.character;
using com.quavovel.bball.character;
using com.quavovel.bball.sprite.character.data;
using com.quavovel.bball.manager.part;
using com.quavovel.bball.play.zone;
using com.quavovel.bball.zone;
public class M2GManager : Singleton<M2GManager>
{
    public com.quavovel.bball.manager.M2GMapManager m2gMapManager;
    public com.quavovel.bball.manager.M2GBracketManager m2gBracketManager;
    public M2GTicketManager m2gTicketManager;
    public GameObject M2GGenericPopup;
    public GameObject M2gVfxcamera;
    M2GUnivListData m2gUnivData;
    public Transform content;
    public int M2gUnivInfoPopUpCount;

    /// <summary>
    /// isScroll records whether the looping scroll sound is playing; localPositionScroll is the
    /// content x from the previous playSound tick and is used to detect movement.
    /// </summary>
    bool isScroll = false;
    float localPositionScroll;

    public void parseM2GUnivList(string json)
    {
        int a = Singleton<ItemsDataManager>.Instance.m2GData.returnM2GData<int>(m2GDataRetType.m2gMapDataCount, 0, 0);        
    }

    /// <summary>
    /// Plain get and set over m2gUnivData with no checks, so a null value is stored as given.
    /// </summary>
    public M2GUnivListData M2gUnivData
    {
        get
        {
            return m2gUnivData;
        }
        set
        {
            m2gUnivData = value;
        }
    }


    public void showM2GBracketOpenPopup(UnityAction onComplete)
    {
        GameObject popup = Instantiate(M2GGenericPopup, UIManager.Instance.gameUIManager.mZone.canvas, false);
        popup.transform.parent = UIManager.Instance.gameUIManager.mZone.canvas;
        // Centres the popup on the canvas after parenting.
        popup.transform.localPosition = Vector3.zero;
        popup.GetComponent<M2GGenericPopupManager>().setPopupType(M2GPopupType.BRACKET_OPEN);

        // The listener goes on the bracketOpen button inside this popup instance, so each popup
        // carries its own callback.
        Button b = popup.GetComponent<M2GGenericPopupManager>().mZone.bracketOpenHolder.bracketOpen;

        b.onClick.AddListener(() => {
            // onComplete is optional; when it is null, the sound and the popup's own handler still
            // run.
            if (onComplete != null)
                onComplete();
            // The clip is loaded from Resources by path on every click; the as cast gives null
            // rather than throwing if the asset is missing or is not an AudioClip.
            Singleton<GameAudioManager>.Instance.playCredTransferSound(Resources.Load(GameConstants.M2G_MOVE_MAP_2_BRACKET) as AudioClip);
            popup.GetComponent<M2GGenericPopupManager>().onClickListener();
        });
    }

    public void setAvatarInFindRival()
    {        
        // The coroutine is started on this manager, so it is stopped when this object is disabled
        // or destroyed, not when ChallengeManager is.
        StartCoroutine(BManager<ChallengeManager>.Instance.uiAvatarRuleManager.setAvatarFindRival(false));
    }

    public void playSlideUPAnimation()
    {
        // Both SmoothLerp coroutines run on this manager alongside the top-bar animation. The
        // empty lambdas mean nothing happens on finish, and false is the opposite flag to the true
        // used in playSlideDownAnimation.
        StartCoroutine(m2gMapManager.mZone.LeaderBoardButton.GetComponent<SmoothLerp>().startSliding(() =>
        {
        }, false));
        StartCoroutine(m2gTicketManager.mZone.TicketContainer.GetComponent<SmoothLerp>().startSliding(() =>
        {
        }, false));
        UIManager.Instance.gameUIManager.playTopBarSlideUpAnimation();
    }

    public void playSlideDownAnimation()
    {
        StartCoroutine(m2gMapManager.mZone.LeaderBoardButton.GetComponent<SmoothLerp>().startSliding(() =>
        {
        }, true));
        StartCoroutine(m2gTicketManager.mZone.TicketContainer.GetComponent<SmoothLerp>().startSliding(() =>
        {
        }, true));
        UIManager.Instance.gameUIManager.playTopBarSlideDownAnimation();
    }

    public void moveTopBarToUp()
    {
        // Snaps positions to each SmoothLerp endPos with no animation. The leaderboard button
        // copies localPosition while the others copy world position, so its endPos only lines up
        // if it shares the button's parent space.
        m2gMapManager.mZone.LeaderBoardButton.transform.localPosition = m2gMapManager.mZone.LeaderBoardButton.GetComponent<SmoothLerp>().endPos.localPosition;
        m2gTicketManager.mZone.TicketContainer.transform.position = m2gTicketManager.mZone.TicketContainer.GetComponent<SmoothLerp>().endPos.position;
        // Only the first entry of Dependencies is moved; any other entries stay where they are.
        UIManager.Instance.gameUIManager.mZone.topPanel.topPanelDependencies.Dependencies[0].transform.position = UIManager.Instance.gameUIManager.mZone.topPanel.topPanelDependencies.Dependencies[0].GetComponent<SmoothLerp>().endPos.position;
        UIManager.Instance.gameUIManager.mZone.topPanel.mobj.transform.position = UIManager.Instance.gameUIManager.mZone.topPanel.mobj.GetComponent<SmoothLerp>().endPos.position;
    }

    public void moveTopBarToDown()
    {
        // Same as moveTopBarToUp but using each SmoothLerp's startPos.
        m2gMapManager.mZone.LeaderBoardButton.transform.localPosition = m2gMapManager.mZone.LeaderBoardButton.GetComponent<SmoothLerp>().startPos.localPosition;
        m2gTicketManager.mZone.TicketContainer.transform.position = m2gTicketManager.mZone.TicketContainer.GetComponent<SmoothLerp>().startPos.position;
        UIManager.Instance.gameUIManager.mZone.topPanel.topPanelDependencies.Dependencies[0].transform.position = UIManager.Instance.gameUIManager.mZone.topPanel.topPanelDependencies.Dependencies[0].GetComponent<SmoothLerp>().startPos.position;
        UIManager.Instance.gameUIManager.mZone.topPanel.mobj.transform.position = UIManager.Instance.gameUIManager.mZone.topPanel.mobj.GetComponent<SmoothLerp>().startPos.position;
    }

    /// <summary>
    /// Polled by CheckSoundStatus. For example, if the previous x was 10 and the current x is 14,
    /// the difference is nonzero and the sound starts looping. If the next tick also reads 14, the
    /// difference is 0, so the sound stops and isScroll resets.
    /// </summary>
    public void playSound()
    {
        if (!isScroll)
        {
            // Exact float comparison, so any movement, however small, counts as scrolling.
            if (content.transform.position.x - localPositionScroll != 0)
            {
                isScroll = true;
                GetComponent<AudioSource>().loop = true;
                GetComponent<AudioSource>().Play();
            }
        }

        // Uses the same difference as the check above, so a single tick cannot both start and stop
        // the sound.
        if(content.transform.position.x - localPositionScroll == 0)
        {
            GetComponent<AudioSource>().loop = false;
            GetComponent<AudioSource>().Stop();
            isScroll = false;
        }

        // Saves the current x for the next tick. On the first tick the field is still 0, so any
        // nonzero x counts as movement.
        localPositionScroll = content.transform.position.x;

    }

    public void CheckSoundStatus()
    {
        // InvokeRepeating finds playSound by name and runs it immediately (delay 0), then every
        // 0.1 s.
        InvokeRepeating("playSound", 0f, 0.1f);
    }

    public void stopSound()
    {
        // Compares the absolute x with 0, not with the last sample. When the content sits at x 0,
        // the sound and isScroll are left unchanged.
        if (content.transform.position.x != 0)
        {
            isScroll = false;
            GetComponent<AudioSource>().loop = false;
            GetComponent<AudioSource>().Stop();
        }
    }
}
