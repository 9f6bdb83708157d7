/*
 * Sets the screen to a fixed 1152x2048, non-fullscreen resolution on devices whose model name
 * contains "ipad", ignoring case.
 */
using UnityEngine;

namespace com.quavovel.bball.manager
{
    public class ControllingCameraAspectRatio : MonoBehaviour
    {
        private string type = "ipad";

        void Awake()
        {
            if (SystemInfo.deviceModel.ToLower().Contains(type))
            {
                Screen.SetResolution(1152, 2048, false);
            }
        }
    }
}
