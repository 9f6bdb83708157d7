/*
 * Holds a play book type and its list of pages. The constructor starts the list empty, so pages
 * can be added right away.
 */
using System.Collections.Generic;
using com.quavovel.games.football;
using com.quavovel.util;
using UnityEngine;

namespace com.quavovel.football.ui
{
    public class PlaySelectionInfo : IInfo
    {
        /// <summary>
        /// PageInfo is a struct, so the list holds copies. To change one, read it, edit the copy
        /// and write it back at the same index.
        /// </summary>
        public struct PageInfo
        {
            public Sprite bluePrintImg;
            public string pageHeader;
            public int pageId;
            public bool isPurchased;

            public PageInfo(Sprite bluePrintImg, string pageHeader, int pageId, bool isPurchased)
            {
                this.pageId = pageId;
                this.pageHeader = pageHeader;
                this.isPurchased = isPurchased;
                this.bluePrintImg = bluePrintImg;
            }
        }
        public PlayBookType type;
        public List<PageInfo> mPageInfoList;

        public PlaySelectionInfo(PlayBookType type)
        {
            mPageInfoList = new List<PageInfo>();
            this.type = type;
        }
    }
}
