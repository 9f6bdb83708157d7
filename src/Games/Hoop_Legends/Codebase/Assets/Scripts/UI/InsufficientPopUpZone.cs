/*
 * Plain holder for a popup's description, title, black background and holder object; it has no
 * behavior.
 */
using UnityEngine;
using com.quavovel.util;
using UnityEngine.UI;

namespace com.quavovel.bball.ui
{
public class InsufficientPopUpZone : MonoBehaviour {

    public Text discription, title;
    public GameObject blackBg;
    public GameObject Holder;
}
}
