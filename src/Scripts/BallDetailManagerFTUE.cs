/*
 * Tutorial popup whose continue button asks the tutorial manager to show its next text and then
 * destroys the popup; mZone lazily fetches and caches the sibling BallDetailManagerFTUEZone.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.bball.ui;
using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.util;
using com.quavovel.bball.data;
using com.quavovel.bball.manager;

public class BallDetailManagerFTUE : MonoBehaviour {

	private BallDetailManagerFTUEZone _mZone;
	public BallDetailManagerFTUEZone mZone {
		get {
			if(_mZone == null) {
				_mZone = GetComponent<BallDetailManagerFTUEZone>();
			}
			return _mZone;
		}
	}

	public void onContinueClick() {
		Singleton<UIManager>.Instance.gameUIManager.tutorialManager.showTutorialText();
		Destroy(gameObject);
	}
}
