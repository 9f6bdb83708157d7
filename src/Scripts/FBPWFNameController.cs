/*
 * Shows one friend's picture and name in a play-with-friend row.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.api;

public class FBPWFNameController : MonoBehaviour
{
	public RawImage proPic;

	public Text myName;

	public void SetData(Texture myPic, string _name)
	{
		proPic.texture = myPic;
		myName.text = _name;
	}
}
