/*
 * On enable, asks its zone component to set avatar and camera attributes; the zone reference is
 * fetched and cached on first use.
 */
using UnityEngine;
using com.quavovel.bball.zone;

namespace com.quavovel.bball.manager
{
    public class LockerMiniGameManager : MonoBehaviour
    {

        LockerMiniGameZone _mZone;
        public LockerMiniGameZone mZone
        {
            get
            {
                if (_mZone == null)
                {
                    _mZone = GetComponent<LockerMiniGameZone>();
                }
                return _mZone;
            }
        }

        void OnEnable()
        {
            mZone.setAvatarAndCamAttributes();
        }

    }
}
