/*
 * Shows one bracket node's university name: setNodeValues turns the label on and writes the name,
 * and resetNode hides and clears it.
 */
using UnityEngine;
using com.quavovel.bball.zone;
using UnityEngine.UI;
using com.quavovel.bball.data;
using com.quavovel.util;
using static com.quavovel.bball.data.ItemsData;

namespace com.quavovel.bball.manager
{
    public class M2GBracketUnivManager : BManager {
        	private M2GBracketUnivZone _mZone;
    	
        	public M2GBracketUnivZone mZone
        	{
            		get
            		{
                			// The zone is looked up once and cached.
                			if (_mZone == null)
                			{
                    			_mZone = GetComponent<M2GBracketUnivZone>();
                			}
                			return _mZone;
            		}
        	}

        	#region BRACKET NODE FUNCTIONS   

        	public void setNodeValues(UniversityData uData, AssetBundle bundle)
        	{
            		ExtensionMethods.SetActive(mZone.univName,true);
            		mZone.univName.text = uData.name;
        	}

        	public void resetNode()
        	{
            		// M2GBracketManager.resetM2GBrackets calls this for every node of all three
            		// levels.
            		ExtensionMethods.SetActive(mZone.univName, false);
            		mZone.univName.text = string.Empty;
        	}
        	#endregion
    	}
}
