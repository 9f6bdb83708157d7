/*
 * Home screen display events, one per element from background to shadow effect, numbered 0 through
 * 10.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
	public enum HomeScreenMsgEvents
	{
        DISP_HS_BG,
        DISP_UNIV_LOGO,
        DISP_SIDEBAG_BUTTONS,
        DISP_BOTTOM_BAR,
        DISP_CHEST_HOLDER,
        DISP_CROWD_BG,
        DISP_BALL_BG,
        DISP_HS_ICONS,
        DISP_HS_PLAYBTN,
        DISP_TOP_BAR,
        DISP_SHADOW_EFFECT
	}
}
