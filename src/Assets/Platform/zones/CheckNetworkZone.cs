/*
 * Holds Inspector references to three text fields and four button objects of a dialog, plus a
 * hidden quitOnClick flag that starts false.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckNetworkZone : MonoBehaviour
{
    public Text description;
    public Text title;
    public Text buttonText;
    public GameObject updateButton;
    public GameObject retryButton;
    public GameObject crossButton;
    public GameObject fbButton;

    [HideInInspector]
    public bool quitOnClick = false;
}
