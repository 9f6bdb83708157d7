/*
 * Orders the open UI panels under this controller by their place in the hierarchy and tells each
 * one its layer. OnPanelEnabled turns the panel's chain of sibling indices into a decimal number,
 * stores the panel and that number in the parallel lists PanelsOpen and panelIndex, and re-ranks
 * every panel. OnPanelDisabled swap-removes the panel from both lists and re-ranks. Ranking gives
 * the highest number OnFront, the next highest OnSecond, and every other panel OnBack. The two
 * cache fields stop OnFront and OnSecond from firing again while the same panel keeps its rank.
 */
using UnityEngine;
using com.quavovel.util;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Globalization;

namespace com.quavovel.bball.PanelController
{
    public class PanelOrderController : Singleton<PanelOrderController>
    {
        /// <summary>
        /// Last panels told OnFront and OnSecond, so those calls fire only when the holder changes.
        /// </summary>
        private PanelManager PanelOnFrontCache;
        private PanelManager PanelOnBackCache;
        public PanelManager PanelOnFront;
        public PanelManager PanelOnSecondFront;

        public List<PanelManager> PanelsOpen;

        string currentPanelIndexString;
        string currentPanelIndexStringCache = string.Empty;

        string lastPanelIndexString;
        double lastPanelIndexInt = -0.1f;

        double currentPanelIndexInt;

        float frontIndexMin;
        float backIndexMin = float.NegativeInfinity;

        public List<double> panelIndex;

        /// <summary>
        /// The steps must run in this order: build the index, store it, re-rank, then clear the
        /// strings. GetSiblingIndexUptoCanvas prepends to the string, so without ResetValue the
        /// next panel's digits would be glued onto this one's.
        /// </summary>
        public void OnPanelEnabled(PanelManager currentPanel)
        {
            GetSiblingIndexUptoCanvas(currentPanel);
            EnterInArray(currentPanel);
            lastPanelIndexInt = currentPanelIndexInt;
            checkPanelStatus();
            ResetValue();
        }
        public void OnPanelDisabled(PanelManager currentPanelToRemove)
        {
            FindIfInArray(currentPanelToRemove);
            checkPanelStatus();
        }

        /// <summary>
        /// Walks up from the panel to this controller's own GameObject and prepends each sibling
        /// index. The index of the ancestor just under the controller becomes the integer part, and
        /// everything below it becomes the fraction. Example: panel index 3, under B at index 0,
        /// under A at index 1: the string builds as "3", "03", "103", and the cache ends at "03",
        /// giving "1.03". A panel directly under the controller at index 2 gives "2.", which parses
        /// as 2.
        /// </summary>
        private void GetSiblingIndexUptoCanvas(PanelManager currentPanel)
        {
            GameObject currentGameObject = currentPanel.gameObject;
            bool nonPanel = false;
            while (currentGameObject != base.gameObject)
            {
                    // A null string on the first call still concatenates, because string + null is
                    // just the string.
                    currentPanelIndexString = currentGameObject.transform.GetSiblingIndex() + currentPanelIndexString;
                    currentGameObject = currentGameObject.transform.parent.gameObject;
                    nonPanel = true;

                    // The cache keeps the digits gathered below the top-level ancestor, so it
                    // misses only that ancestor's index.
                    if (currentGameObject != base.gameObject){
                        currentPanelIndexStringCache = currentPanelIndexString;
                    }
            }
            // nonPanel stays false only when the panel is this controller itself, and then its own
            // sibling index is used.
            if (!nonPanel)
            {
                currentPanelIndexString = currentGameObject.transform.GetSiblingIndex().ToString();
            }else
            {
                currentPanelIndexString = currentPanelIndexString.Substring(0,currentPanelIndexString.Length - currentPanelIndexStringCache.Length) + "." + currentPanelIndexStringCache;
            }

            // Trailing zeros would vanish when parsed, so "1.1" and "1.10" would tie. Appending
            // the digits makes "1.10" parse as 1.10000000001, just above 1.1, and makes "2.0" rank
            // above a bare "2.".
            if (currentPanelIndexString.Length > 2 && currentPanelIndexString.Substring(currentPanelIndexString.Length - 1) == "0")
            {
                    currentPanelIndexString += "000000001";
            }
            
            lastPanelIndexString = currentPanelIndexString;

            // InvariantCulture makes "." the decimal separator on every locale. If parsing fails,
            // the out value is 0.
            double.TryParse(currentPanelIndexString, NumberStyles.Float, CultureInfo.InvariantCulture, out currentPanelIndexInt);
        }

        /// <summary>
        /// Fills the first null slot if one exists, otherwise appends. panelIndex must stay the
        /// same length as PanelsOpen and line up with it slot by slot.
        /// </summary>
        private void EnterInArray(PanelManager currentPanel)
        {
            bool addedInArr = false;
			for (int i = 0; i < PanelsOpen.Count; i++)
            {
                if (PanelsOpen [i] == null)
                {
                    PanelsOpen [i] = currentPanel;
                    panelIndex [i] = currentPanelIndexInt;
                    addedInArr = true;
                    break;
                }
            }
            if (!addedInArr)
            {
                PanelsOpen.Add(currentPanel);
                panelIndex.Add(currentPanelIndexInt);
            }
        }

        /// <summary>
        /// Higher numbers are further down the hierarchy and so are drawn in front. The comparison
        /// is strict, so on a tie the earlier slot wins.
        /// </summary>
        private void checkPanelStatus()
        {
            Stack<PanelManager> panelToClose = new Stack<PanelManager>();
            int indexOnFront = 0;
            int indexOnSecondFront = 0;
            frontIndexMin = float.NegativeInfinity;

            for (int i = 0; i < PanelsOpen.Count; i++)
			{
                if (panelIndex[i] > frontIndexMin)
                {
                    indexOnFront = i;
                    frontIndexMin = (float) panelIndex[i];
                    PanelOnFront = PanelsOpen[i];
                }
			}

            frontIndexMin = float.NegativeInfinity;
            // Same scan as above, skipping the front slot, so this picks the second highest.
            for (int i = 0; i < PanelsOpen.Count; i++)
            {
                if (panelIndex[i] > frontIndexMin && i != indexOnFront)
                {
                    backIndexMin = (float)panelIndex[i];
                    PanelOnSecondFront = PanelsOpen[i];
                    indexOnSecondFront = i;
                    frontIndexMin = (float)panelIndex[i];
                }
            }

            if (PanelOnFront != PanelOnFrontCache)
            {
                PanelOnFront.OnFront();
                PanelOnFrontCache = PanelOnFront;
            }

            if (PanelOnSecondFront != PanelOnBackCache)
            {
                PanelOnSecondFront.OnSecond();
                PanelOnBackCache = PanelOnSecondFront;
            }

            // Every panel that is neither front nor second is told OnBack on every re-rank, even
            // if it was already at the back.
            for (int i = 0; i < PanelsOpen.Count; i++)
            {
                if (i != indexOnFront && i != indexOnSecondFront)
                {
                    PanelsOpen[i].OnBack();
                }
            }
        }

        /// <summary>
        /// Moves the last entry into the removed slot and drops the last, in both lists together.
        /// This keeps the lists aligned without shifting, and the order does not matter because
        /// ranking scans all slots. Only the first match is removed. A panel that is not found
        /// leaves the lists unchanged.
        /// </summary>
        private void FindIfInArray(PanelManager currentPanelToRemove)
        {
            int currentIndex = 0;
            for(currentIndex = 0; currentIndex < PanelsOpen.Count; currentIndex++)
            {
                if (currentPanelToRemove == PanelsOpen[currentIndex])
                {
                    PanelsOpen[currentIndex] = PanelsOpen[PanelsOpen.Count - 1];
                    panelIndex[currentIndex] = panelIndex[panelIndex.Count - 1];
                    PanelsOpen.RemoveAt(PanelsOpen.Count - 1);
                    panelIndex.RemoveAt(panelIndex.Count - 1);
                    break;
                }
            }
        }

        private void ResetValue()
        {
            currentPanelIndexString = currentPanelIndexStringCache = string.Empty;
        }
    }
}
