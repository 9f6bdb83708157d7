using UnityEngine;
using com.quavovel.util;

namespace com.quavovel.bball.manager
{
    // The 3D bag shown with a bag prize: its material, and a glow coloured by the bag.
    public class LevelUpBagVFX_Zone : BZone
    {
        public Material bagMaterial;
        public Material glowMaterial;
        public Color[] glowColors;

        public void changeGlowColor(int colorIndex)
        {
            if (glowColors.Length == 0)
            {
                return;
            }
            glowMaterial.color = glowColors[Mathf.Clamp(colorIndex, 0, glowColors.Length - 1)];
        }

        public override void resetZoneState()
        {
            changeGlowColor(0);
        }
    }
}
