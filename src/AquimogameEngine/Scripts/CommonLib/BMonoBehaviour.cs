using UnityEngine;

namespace com.quavovel.util
{
	public class BMonoBehaviour : MonoBehaviour
	{
		// View classes override this to show the info they are given.
		public virtual void updateInfo(IInfo mInfo)
		{
		}
	}
}
