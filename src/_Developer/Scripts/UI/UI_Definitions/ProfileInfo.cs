/*
 * Holds profile display values. The constructor stores uName in tittle and name in name, and
 * leaves isPurchased false.
 */
using UnityEngine;

using com.quavovel.util;

namespace com.quavovel.bball.ui
{
    public class ProfileInfo : IInfo
    {   
        public string tittle;
        public string name;
        public string description;
        public Sprite logoSprite;
        public string uId;
        public bool isPurchased;

        /// <summary>
        /// The argument order differs from the field order: uName comes first and name third.
        /// </summary>
        public ProfileInfo(string uName, string description,string name, Sprite logoSprite, string uId)
        {
            this.uId = uId;
            this.tittle = uName;
            this.name = name;
            this.description = description;
            this.logoSprite = logoSprite;
        }
    }
}
