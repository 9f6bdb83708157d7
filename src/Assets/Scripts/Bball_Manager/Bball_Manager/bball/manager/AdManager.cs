using UnityEngine;
using AdNetwork;
using com.quavovel.util;

namespace com.quavovel.bball.manager
{
    /*
     * Rewarded video ads (the cred boost's "watch a video"): keeps one ad requested and tells the
     * IAdStatus listeners when an ad starts, is watched to the end (OnAdEnd) or is closed early (OnAdQuit).
     */
    public class AdManager : Singleton<AdManager>
    {
        bool engineStarted = false;
        bool adAvailable = false;

        public void StartEngine()
        {
            VideoAds.Start(AdConst.FYBER_APP_ID, AdConst.FYBER_SECURITY_TOKEN);
            engineStarted = true;
            requestAds();
        }

        public void requestAds()
        {
            if (!engineStarted)
            {
                return;
            }
            VideoAds.Request(available => adAvailable = available);
        }

        public void showVideoAd()
        {
            if (!adAvailable)
            {
                requestAds();
            }
            if (!adAvailable || !VideoAds.Show(onAdStarted, onAdFinished))
            {
                Debug.LogWarning("No video ad to show");
                Singleton<AllListeners>.Instance.adListeners.ForEach(x => x.OnAdQuit());
                return;
            }
            adAvailable = false;
        }

        void onAdStarted()
        {
            Singleton<AllListeners>.Instance.adListeners.ForEach(x => x.OnAdStart());
        }

        void onAdFinished(bool watchedToTheEnd)
        {
            if (watchedToTheEnd)
            {
                Singleton<AllListeners>.Instance.adListeners.ForEach(x => x.OnAdEnd());
            }
            else
            {
                Singleton<AllListeners>.Instance.adListeners.ForEach(x => x.OnAdQuit());
            }
            requestAds();
        }
    }
}
