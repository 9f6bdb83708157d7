/*
 * Sets which card option buttons are active and rebinds their click handlers. Every public method
 * first clears the listeners on the update, info and use buttons, so handlers from an earlier card
 * never pile up. Only setData attaches new actions; the other methods change active state alone
 * and leave the buttons with no listeners. hideBtn is never touched here.
 */
using UnityEngine;

namespace com.quavovel.bball.ui
{
	/// <summary>
	/// Controller class for showing card options on card click
	/// </summary>
	public class BallCardOptionZone : com.quavovel.util.BZone
	{
		//UI properties
		public UnityEngine.UI.Button updateBtn;
		public UnityEngine.UI.Button useBtn;
		public UnityEngine.UI.Button infoBtn;
		public UnityEngine.UI.Button hideBtn;
		
		public void setData(UnityEngine.Events.UnityAction updateAction,UnityEngine.Events.UnityAction useAction,UnityEngine.Events.UnityAction infoAction,bool isUpdate){
			
			resetClickEvents ();
			updateBtn.SetActive(isUpdate);
			infoBtn.SetActive(!isUpdate);
			useBtn.SetActive(!isUpdate);

			if(isUpdate){
				updateBtn.onClick.AddListener(updateAction);
			}else{
				useBtn.onClick.AddListener(useAction);
				infoBtn.onClick.AddListener(infoAction);
			}
		}

		/// <summary>
		/// implement state logic
		/// </summary>
		/// <param name="info">Info.</param>
		public void showBtn(BallInfo info){
			resetClickEvents ();
			useBtn.SetActive(!info.isEquiped);
			
			// Update shows only when the available amount has reached the total and the two are
			// not both zero, e.g. 12 of 10 shows update, 4 of 10 or 0 of 0 shows info.
			if( info.totalCap<=info.availableCap ){
				if(info.totalCap==0 && info.availableCap==0){
					updateBtn.SetActive(false);
					infoBtn.SetActive(true);
				}
				else{
					updateBtn.SetActive(true);
					infoBtn.SetActive(false);
				}
			}
			else{
				updateBtn.SetActive(false);
				infoBtn.SetActive(true);
			}

		}

		public void showBtnForGear(){
			resetClickEvents ();
			updateBtn.SetActive (false);
			infoBtn.SetActive (false);
			useBtn.SetActive (true);
		}

		public void showBtnForLockedBall(){
			resetClickEvents ();
			infoBtn.SetActive (true);
			updateBtn.SetActive (false);
			useBtn.SetActive (false);
		}

		private void resetClickEvents(){
			updateBtn.onClick.RemoveAllListeners();
			infoBtn.onClick.RemoveAllListeners();
			useBtn.onClick.RemoveAllListeners();
		}

		public override void resetZoneState()
		{

		}
	}
}
