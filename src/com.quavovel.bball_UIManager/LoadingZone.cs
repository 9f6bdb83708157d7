/*
 * Loading screen zone exposing its label, progress and background images, transition speed and
 * video launcher.
 */
using UnityEngine;
using com.quavovel.bball.api;
using com.quavovel.bball.ui;
using com.quavovel.bball.manager;
using UnityEngine.SceneManagement;
using com.quavovel.bball;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.api.dashboard.model;

namespace com.quavovel.bball.ui
{
    public class LoadingZone : BZone
    {
        public Text loadingText, abshow, percShow;
        public Image progressBar, progressBarBg, splashBg, loadingImage;
        public float transitionSpeed;
        public GameObject VidLauncher;
        public Image BG;

        public override void resetZoneState()
        {
            // Only the label text is put back; the progress bars and percentage text keep whatever
            // they last showed.
            loadingText.text = "Loading..";
        }
    }
}
