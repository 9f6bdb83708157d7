/*
 * Serializable record for one university, built on ItemData. Price, main and optional colors, an
 * asset bundle index, gear ids, a rival id, a tier and a title come from serialized data and are
 * exposed mostly read-only. logo and groundLogo are NonSerialized, so Unity neither saves nor
 * loads them, and they must be assigned at runtime.
 */
using System;
using UnityEngine;
using System.Runtime;
using com.quavovel.bball.util;

namespace com.quavovel.bball.data
{
    [Serializable]
    public class UniversityData : ItemData, IUniversity
    {
        public int index = 0;
        [SerializeField] protected PriceInfo _PriceInfo;
        [SerializeField] protected Color _UniversityColor;
        /// <summary>
        /// universityColorOptional returns the optional color whatever this flag says, so callers
        /// must check useOptionalColor themselves.
        /// </summary>
        public bool useOptionalColor = false;
        [SerializeField] protected Color _UniversityColorOptional;

        [SerializeField]
        private int assetBundleArrayId = 0;
        [SerializeField]
        private string[] gearId = null;
        [SerializeField]
        private string rivalUnivId = string.Empty;
        /// <summary>
        /// The initializer value 3 stays unless serialized data overwrites it.
        /// </summary>
        [SerializeField]
        private int tier = 3;

        public string Title;
        [NonSerialized]
        public Sprite logo;
        [NonSerialized]
        public Texture groundLogo;

        public PriceInfo priceInfo
        {
            get
            {
                return this._PriceInfo;
            }
        }
        public Color universityColor
        {
            get
            {
                return this._UniversityColor;
            }
        }
        public Color universityColorOptional
        {
            get
            {
                return this._UniversityColorOptional;
            }
        }
        public int AssetBundleArrayId
        {
            get { return assetBundleArrayId; }
        }
        /// <summary>
        /// Null until serialized data or this setter supplies an array; the getter returns the
        /// array itself, so editing its elements changes this object.
        /// </summary>
        public string[] GearId {
            get
            {
                return gearId;
            }
            set
            {
                gearId = value;
            }
        }
        public string RivalUnivId {
            get
            {
                return rivalUnivId;
            }
        }
        public int Tier {
            get
            {
                return tier;
            }
        }
    }
}
