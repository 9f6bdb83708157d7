/*
 * Applies court textures from a loaded AssetBundle and updates tutorial material visibility.
 */
using UnityEngine;

namespace com.quavovel.bball.listener
{
	public interface IChangeCourtTextures
	{
		void changeCourtTextures (AssetBundle bundle);

		void setTutorialMaterialVisibility ();
	}
}
