/*
 * A plain holder for one stash gear card: its id and name, rarity, gear and piece kind, card
 * state, arena, image and texture, and the equipped and new flags.
 */
using com.quavovel.bball.util;
using UnityEngine.UI;
using UnityEngine;
using com.quavovel.util;
using UnityEngine.Sprites;

namespace com.quavovel.bball.manager
{
    public class StashGearInfo
    {
        public string gearId, gearName;
        public CardType cardType;
        public GearType gearType;
        public GearItemType gearItemtype;
        public CardState cardState;
        public string arenaName;
        public Sprite gearImage;
        public Texture gearTexture;
        public bool isEquipped;
        public bool isNew;
    }
}
