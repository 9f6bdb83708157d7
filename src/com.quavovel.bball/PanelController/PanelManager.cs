/*
 * Reports a panel's enable and disable to the shared PanelOrderController and passes that
 * controller's ordering calls to the panel's hierarchy as broadcast messages. Enable is reported
 * after a coroutine waits for the end of the frame, while disable is reported at once. isInFront
 * makes OnBackJust go only to a panel that is leaving the front.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using com.quavovel.util;

namespace com.quavovel.bball.PanelController
{    
	public class PanelManager : BMonoBehaviour 
	{
		bool isInFront;

		void OnEnable()
		{
			StartCoroutine(this.sendForEnable());
		}
		
		void OnDisable()
		{
			Singleton<PanelOrderController>.Instance.OnPanelDisabled(this);
		}


		IEnumerator sendForEnable()
		{
			// The controller learns of the panel only after the frame that enabled it has finished
			// rendering.
			yield return new WaitForEndOfFrame();
			Singleton<PanelOrderController>.Instance.OnPanelEnabled(this);
		}

		
		#region Methods to be called from the Manager
		internal void OnFront()
		{	
			isInFront = true;
			_OnFrontJust ();
		}
		
		internal void OnBack ()
		{
			if (isInFront)
			{
				_OnBackJust ();
				isInFront = false;
			}
			else 
			{
				_OnBackOnly ();
			}
		}
		
		
		internal void OnSecond()
		{	
			if (isInFront)
			{
				_OnBackJust ();
				isInFront = false;
			}
			
			_OnSecondFront ();
		}	
		
		#endregion
		
		#region Private Methods
		private void _OnBackJust ()
		{
			// BroadcastMessage reaches every component on this object and its children; with the
			// default option Unity logs an error if none defines the method.
			BroadcastMessage("OnBackJust");
		}
		
		private void _OnFrontJust ()
		{
			BroadcastMessage("OnFrontJust");
		}
		
		private void _OnSecondFront ()
		{
			BroadcastMessage("OnSecondFront");
		}
		
		private void _OnBackOnly ()
		{
			BroadcastMessage("OnBackOnly");
		}
		#endregion

	}
}
