/*
 * Slides arena background images horizontally when the selected arena moves left or right. The two
 * move callbacks check the index against the material array, then a private setup step places the
 * incoming image 56 units to one side, gives it the arena's material and swaps the two Image
 * references. A repeating invoke then shifts both images one unit per call until the incoming
 * image reaches x = 0. The other interface callbacks have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

using com.quavovel.bball.listener;

namespace com.quavovel.bball.manager
{
    public class UIArenaManager : BManager, IArena
    {
        /// <summary>
        /// Indexed by arena index; the incoming image takes its material from the entry at that
        /// index.
        /// </summary>
        public Material[] bgMaterials;

        /// <summary>
        /// currentImage and nextImage trade referents on every slide, so each names a role and not
        /// a fixed Image object.
        /// </summary>
        public Image currentImage;
        public Image nextImage;

        public void onArenaChangedStarted()
        {
        }

        void OnEnable()
        {
        }

        public void on()
        {
            gameObject.SetActive(true);
        }

        public void off()
        {
            gameObject.SetActive(false);
        }

        private void next(int index)
        {
            // The incoming image starts 56 units to the right of the visible one at x = 0, so it
            // slides in leftwards.
            nextImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(56, 0);
            currentImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            nextImage.material = bgMaterials[index];
            // After the swap, currentImage refers to the incoming image, so moveLeft tracks its
            // position. For example, starting at x = 56 it steps down by 1 per call until it
            // reaches 0.
            swap();

            // Stops any slide still running in the opposite direction, so the two repeating
            // invokes never move the images at the same time.
            CancelInvoke("moveRight");
            InvokeRepeating("moveLeft", 0f, 0.001f);
        }

        private void previous(int index)
        {
            // Mirror of next: the incoming image starts 56 units to the left and slides in
            // rightwards.
            nextImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(-56, 0);
            currentImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            nextImage.material = bgMaterials[index];
            swap();

            CancelInvoke("moveLeft");
            InvokeRepeating("moveRight", 0f, 0.001f);
        }

        private void swap()
        {
            Image tempImage = currentImage;
            currentImage = nextImage;
            nextImage = tempImage;
        }

        private void moveLeft()
        {
            RectTransform currentRectTransform = currentImage.GetComponent<RectTransform>();
            RectTransform nextRectTransform = nextImage.GetComponent<RectTransform>();

            Vector2 anchored = currentRectTransform.anchoredPosition;
            // The check reads the position before this call's step is applied.
            if (anchored.x <= 0)
            {
                CancelInvoke("moveLeft");
            }

            currentRectTransform.anchoredPosition = new Vector2(currentRectTransform.anchoredPosition.x - 1, currentRectTransform.anchoredPosition.y);
            nextRectTransform.anchoredPosition = new Vector2(nextRectTransform.anchoredPosition.x - 1, nextRectTransform.anchoredPosition.y);
        }

        private void moveRight()
        {
            RectTransform currentRectTransform = currentImage.GetComponent<RectTransform>();
            RectTransform nextRectTransform = nextImage.GetComponent<RectTransform>();

            Vector2 anchored = currentRectTransform.anchoredPosition;
            if (anchored.x >= 0)
            {
                CancelInvoke("moveRight");
            }

            currentRectTransform.anchoredPosition = new Vector2(currentRectTransform.anchoredPosition.x + 1, currentRectTransform.anchoredPosition.y);
            nextRectTransform.anchoredPosition = new Vector2(nextRectTransform.anchoredPosition.x + 1, nextRectTransform.anchoredPosition.y);
        }

        public void onChangedArenaLoadingCompleted()
        {
        }

        public void onArenaSelected(int index)
        {
        }

        public void onMoveLeft(int index)
        {
            // Only the upper bound is checked before the array is indexed.
            if (index < bgMaterials.Length)
            {
                previous(index);
            }
        }

        public void onMoveRight(int index)
        {
            if (index < bgMaterials.Length)
            {
                next(index);
            }
        }
    }
}
