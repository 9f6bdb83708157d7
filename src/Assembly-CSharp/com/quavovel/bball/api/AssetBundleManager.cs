/*
 * Downloads the game's startup asset bundles through Unity's cache, keeps each loaded bundle in a
 * dictionary keyed by the relative path it was requested with, and drives loading-screen text and
 * a running progress value while downloads run. downloadAllInitialAssetBundles reads the bundle
 * paths from the dashboard data and awaits downloadAssetbundle for each bundle in turn. Items and
 * promotions data are loaded from their bundles first, unless they are flagged as local. Each path
 * carries its cache version after a "/bundle_Ver:" marker, which getVersion and getAbsoluteURL
 * split apart for Unity's Caching calls. Other code then reads bundles with getAssetBundle or
 * loadAsset, checks the cache with allAssetBundlesDownloadedSuccessfully and frees bundles with
 * UnloadBundle.
 */
namespace com.quavovel.bball.api
{
    using com.quavovel.bball.data;
    using com.quavovel.bball.ds;
    using com.quavovel.bball.listener;
    using com.quavovel.bball.manager;
    using com.quavovel.bball.play.manager;
    using com.quavovel.bball.ui;
    using com.quavovel.bball.util;
    using com.quavovel.data;
    using com.quavovel.util;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class AssetBundleManager : Singleton<AssetBundleManager>, IManager
    {
        /// <summary>
        /// Bundle paths taken from the dashboard data when downloadAllInitialAssetBundles starts;
        /// allAssetBundlesDownloadedSuccessfully reads it, so it is only usable after that
        /// coroutine has begun.
        /// </summary>
        private DashboardInfo.AssetData assetBundleURLs;
        /// <summary>
        /// Divisor that splits overall progress across downloads (0x12 = 18), so each finished
        /// bundle adds 1/18 to total.
        /// </summary>
        private int count = 0x12;
        /// <summary>
        /// Loaded bundles keyed by the unprefixed path passed to downloadAssetbundle, not by the
        /// full URL.
        /// </summary>
        private Dictionary<string, assetBundleRef> dicAssetBundle = new Dictionary<string, assetBundleRef>();
        /// <summary>
        /// Time.timeSinceLevelLoad of the last hint shown by setLoadingText, used to show at most
        /// one hint per second.
        /// </summary>
        private float lastloadingTextShow;
        private int loadingIndex;
        internal Text loadingText;
        /// <summary>
        /// Set once setLoadingText has shown a download hint; no shown code clears it, so
        /// AlterLoadingText stops restarting the random-text cycle after that.
        /// </summary>
        private bool bundleNeedsDownload;
        internal Text percText;
        internal Image progressBar;
        internal float progressFromScene;
        [Range(0f, 1f)]
        internal float progressWeightage_AssetBundle;
        private AssetBundle sampleAssetBundle;
        /// <summary>
        /// Running progress total; each download adds its slice on top of the value it found when
        /// it started.
        /// </summary>
        public float total;
        /// <summary>
        /// Stays empty until loadUniversityBundle resolves the selected university's bundle path.
        /// </summary>
        private string univBundleUrl = string.Empty;

        /// <summary>
        /// Checks the cache in a fixed order and returns the first bundle path whose version is not
        /// cached, or an empty string when every bundle is cached. Promotions and items are skipped
        /// when their data is flagged as local, and the university bundle is checked only once
        /// univBundleUrl has been filled.
        /// </summary>
        public string allAssetBundlesDownloadedSuccessfully()
        {
            if (!this.checkBundleExist(this.assetBundleURLs.PromotionsUrl) && !MacroData.Instance.PromotionsDataFromLocal)
            {
                return this.assetBundleURLs.PromotionsUrl;
            }
            if (!this.checkBundleExist(this.assetBundleURLs.PlayerAvatarURL))
            {
                return this.assetBundleURLs.PlayerAvatarURL;
            }
            if (!this.checkBundleExist(this.assetBundleURLs.PlayerFemaleAvatarURL))
            {
                return this.assetBundleURLs.PlayerFemaleAvatarURL;
            }
            if (!this.checkBundleExist(this.assetBundleURLs.scriptableObjectsURL.itemsDataURL) && !MacroData.Instance.ItemsDataFromLocal)
            {
                return this.assetBundleURLs.scriptableObjectsURL.itemsDataURL;
            }
            if (!this.checkBundleExist(this.assetBundleURLs.UniversityLogos))
            {
                return this.assetBundleURLs.UniversityLogos;
            }
            if (!this.checkBundleExist(this.assetBundleURLs.gearsURL.CasualGearsURL))
            {
                return this.assetBundleURLs.gearsURL.CasualGearsURL;
            }
            if (!this.checkBundleExist(this.assetBundleURLs.ArenaBgURL))
            {
                return this.assetBundleURLs.ArenaBgURL;
            }
            if (!this.checkBundleExist(this.assetBundleURLs.BgURL))
            {
                return this.assetBundleURLs.BgURL;
            }
            if (!this.checkBundleExist(this.assetBundleURLs.BallsUrl))
            {
                return this.assetBundleURLs.BallsUrl;
            }
            // An empty univBundleUrl means no university was selected, so it counts as complete.
            if ((this.univBundleUrl.Length <= 0) || this.checkBundleExist(this.univBundleUrl))
            {
                return string.Empty;
            }
            return this.univBundleUrl;
        }

        /// <summary>
        /// Starts the random-text cycle every half second, but only while nothing has shown
        /// download progress and the cycle is not already running.
        /// </summary>
        private void AlterLoadingText()
        {
            if (!base.IsInvoking("ChangeRandomText") && !this.bundleNeedsDownload)
            {
                base.InvokeRepeating("ChangeRandomText", 0f, 0.5f);
            }
        }

        /// <summary>
        /// Cached means Unity holds the exact version parsed from the path's "/bundle_Ver:" suffix
        /// for the path with that suffix removed.
        /// </summary>
        public bool checkBundleExist(string url)
        {
            int version = this.getVersion(url);
            return Caching.IsVersionCached(this.getAbsoluteURL(url), version);
        }

        /// <summary>
        /// Cycles through the configured loading texts in order and wraps around. For example, with
        /// 3 texts and loadingIndex 2, the third text is shown and the index returns to 0.
        /// </summary>
        private void ChangeRandomText()
        {
            if (this.loadingText)
            {
                string[] loadingTexts = BData<UIData>.Instance.loadingTexts;
                this.loadingText.text = loadingTexts[this.loadingIndex].ToUpper();
                this.loadingIndex++;
                if (this.loadingIndex == loadingTexts.Length)
                {
                    this.loadingIndex = 0;
                }
            }
        }

        /// <summary>
        /// Downloads the startup bundles strictly one after another, since each StartCoroutine is
        /// awaited, and then invokes onComplete.
        /// </summary>
        public IEnumerator downloadAllInitialAssetBundles(UnityAction onComplete)
        {
            // With no asset bundle data from the server, the paths saved earlier under "AB_Info"
            // are restored.
            if (Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData == null)
            {
                Singleton<DashboardManager>.Instance.dashboardInfo.updateAssetBundleURL(PlayerPrefs.GetString("AB_Info"));
            }
            this.assetBundleURLs = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData;
            if (!MacroData.Instance.ItemsDataFromLocal)
            {
                yield return base.StartCoroutine(this.loadItemsData(this.assetBundleURLs.scriptableObjectsURL.ItemsDataURL));
            }
            if (!MacroData.Instance.PromotionsDataFromLocal)
            {
                yield return base.StartCoroutine(this.loadPromotionsData(this.assetBundleURLs.PromotionsUrl));
            }
            string dashBoardInfoJson = JsonUtility.ToJson(Singleton<DashboardManager>.Instance.dashboardInfo);

            // The first-time-user metric is sent a moment later, without waiting for the
            // downloads.
            base.Invoke("printFTUE_Metrics", 0.1f);
            yield return base.StartCoroutine(this.downloadAssetbundle(this.assetBundleURLs.gearsURL.CasualGearsURL, false, false));
            yield return base.StartCoroutine(this.loadBallsTextures(this.assetBundleURLs.BallsUrl));
            yield return base.StartCoroutine(this.loadUniversityBundle(null));
            yield return base.StartCoroutine(Singleton<AssetBundleManager>.Instance.downloadAssetbundle(this.assetBundleURLs.UniversityLogos, false, false));
            yield return base.StartCoroutine(Singleton<AssetBundleManager>.Instance.downloadAssetbundle(this.assetBundleURLs.PlayerAvatarURL, false, false));
            yield return base.StartCoroutine(Singleton<AssetBundleManager>.Instance.downloadAssetbundle(this.assetBundleURLs.PlayerFemaleAvatarURL, false, false));
            yield return base.StartCoroutine(Singleton<AssetBundleManager>.Instance.downloadAssetbundle(this.assetBundleURLs.ArenaBgURL, false, false));
            yield return base.StartCoroutine(Singleton<AssetBundleManager>.Instance.downloadAssetbundle(this.assetBundleURLs.BgURL, false, false));
            // The repeating showDemoProgress and random text keep running until stopInitialInvokes
            // cancels them.
            base.InvokeRepeating("showDemoProgress", 0f, 0.005f);
            yield return new WaitForEndOfFrame();
            onComplete.Invoke();
        }

        /// <summary>
        /// Downloads one bundle through Unity's cache, reports progress to the download listeners
        /// and stores the bundle under _url. When isABListUrl is set, the path gets a version from
        /// a counter saved in PlayerPrefs.
        /// </summary>
        public IEnumerator downloadAssetbundle(string _url, bool notifyDownloadEvents = false, bool isABListUrl = false)
        {
            int version;
            string url = APIConst.ASSETBUNDLE_URL_PREFIX + _url;
            if (isABListUrl)
            {
                // The saved counter becomes the version, so every list request uses a new cache
                // version. For example, a stored 5 is used as version 5 and 6 is saved. A stored
                // 101 is used as is, then reset so 1 is saved.
                int urlVersion = PlayerPrefs.GetInt(PrefsConsts.assetBundleListUrlVersion, 0);
                url = url + "/bundle_Ver:" + urlVersion;
                if (urlVersion > 100)
                {
                    urlVersion = 0;
                }
                PlayerPrefs.SetInt(PrefsConsts.assetBundleListUrlVersion, urlVersion + 1);
            }
            if (notifyDownloadEvents)
            {
                Singleton<AllListeners>.Instance.univDownloadListener.ForEach(delegate(IDownloadListener x) {
                    x.downloadingStarted();
                });
            }
            // Version and absolute URL come from the prefixed url, after any list suffix has been
            // added.
            version = this.getVersion(url);
            string absoluteURL = this.getAbsoluteURL(url);
            // A negative version parsed from the path skips the download and leaves the dictionary
            // unchanged.
            if (this.shouldDownloadAssetBundle(version))
            {
                // LoadFromCacheOrDownload needs the cache system to be ready, so the coroutine
                // waits frame by frame until it is.
                while (!Caching.ready)
                {
                    yield return null;
                }

                WWW www_asset = WWW.LoadFromCacheOrDownload(absoluteURL, version);
                // Progress is added to the total found when this download started, so sequential
                // downloads stack. With weightage 0.5 and progress 0.5, the total rises by 0.5 ×
                // 0.5 / 18 ≈ 0.014.
                float total_cache = this.total;
                while (!www_asset.isDone)
                {
                    this.total = total_cache + (www_asset.progress * this.progressWeightage_AssetBundle / ((float) this.count));
                    Singleton<AllListeners>.Instance.univDownloadListener.ForEach(delegate(IDownloadListener x) {
                        x.downloadingGoingOn(((www_asset.progress * 10f) / 10f));
                    });
                    if (this.progressBar)
                    {
                        // Zero progress means nothing has arrived yet, so random texts run instead
                        // of a hint for this bundle.
                        if (www_asset.progress > 0f)
                        {
                            this.setLoadingText(url);
                        }
                        else
                        {
                            this.AlterLoadingText();
                        }
                    }
                    yield return 0;
                }
                // On completion the slice is set to a full 1/18 (about 0.056), without the
                // weightage used while in flight.
                this.total = total_cache + (1f / ((float) this.count));
                if (www_asset.error != null)
                {
                    // A failure on the bundle-list path falls through quietly to the completion
                    // notice. Any other failure shows the network popup and ends the coroutine
                    // before listeners are told and before the request is disposed.
                    if (!_url.Equals("AssetBundle/aburl_list_and"))
                    {
                        BManager<GameManager>.Instance.showGenericPopup("GOT STUCK. INTERNET OR SYSTEM ERROR. PLEASE TRY AGAIN.", "NETWORK ERROR", "TRY AGAIN");
                        yield break;
                    }
                }
                else
                {
                    // Dictionary.Add throws if _url is already stored, so a path must be unloaded
                    // or checked with getAssetBundle before it is downloaded again.
                    this.dicAssetBundle.Add(_url, new assetBundleRef(version, _url, www_asset.assetBundle));
                }
                if (notifyDownloadEvents)
                {
                    // Listeners are called on a copy of the list, so a listener that removes
                    // itself during downloadingComplete does not disturb the loop.
                    new List<IDownloadListener>(Singleton<AllListeners>.Instance.univDownloadListener).ForEach(delegate(IDownloadListener x) {
                        x.downloadingComplete(_url);
                    });
                }
                www_asset.Dispose();
            }
        }

        /// <summary>
        /// Removes the version suffix to give the URL the cache is keyed on. For example,
        /// "x/bundle_Ver:7" becomes "x".
        /// </summary>
        public string getAbsoluteURL(string url)
        {
            if (url.Contains("/bundle_Ver:"))
            {
                int index = url.IndexOf("/bundle_Ver:");
                return url.Substring(0, index);
            }
            return url;
        }

        /// <summary>
        /// Returns null both for paths never requested and for paths whose download failed, since
        /// failures are not stored.
        /// </summary>
        public AssetBundle getAssetBundle(string URL)
        {
            assetBundleRef bundleRef = null;
            this.dicAssetBundle.TryGetValue(URL, out bundleRef);
            if (bundleRef != null)
            {
                return bundleRef.bundle;
            }
            return null;
        }

        /// <summary>
        /// Parses the text after the "/bundle_Ver:" marker as the version. For example,
        /// "x/bundle_Ver:7" gives 7, and text that does not parse leaves 0.
        /// </summary>
        public int getVersion(string url)
        {
            int result = 0;
            int startIndex = url.IndexOf("/bundle_Ver:");
            string s = url.Substring(startIndex + "/bundle_Ver:".Length, (url.Length - startIndex) - "/bundle_Ver:".Length);
            int.TryParse(s, out result);
            return result;
        }

        /// <summary>
        /// Starts each new instance with no loaded bundles.
        /// </summary>
        public override void onInstanceCreated()
        {
            this.dicAssetBundle.Clear();
        }

        /// <summary>
        /// Resolves the selected university's bundle path through its bundle id and downloads it
        /// unless it is already loaded. onComplete may be null; with no university selected, only
        /// onComplete runs.
        /// </summary>
        public IEnumerator loadUniversityBundle(UnityAction onComplete)
        {
            if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId.Trim().Length > 0)
            {
                int arrayId = Singleton<EnvironmentManager>.Instance.getUnivData<int>(univDataRetType.univBundleId, Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId);
                this.univBundleUrl = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.getUniversityBundleURL(arrayId);
                if (getAssetBundle(this.univBundleUrl) == null)
                {
                    yield return base.StartCoroutine(Singleton<AssetBundleManager>.Instance.downloadAssetbundle(this.univBundleUrl, false, false));
                }
                yield return null;
            }
            if (onComplete != null)
            {
                onComplete.Invoke();
            }
        }

        /// <summary>
        /// Downloads the balls bundle and reads its asset names, stopping early when the bundle
        /// failed to load.
        /// </summary>
        private IEnumerator loadBallsTextures(string url)
        {
            yield return StartCoroutine(downloadAssetbundle(url));
            var bundle = getAssetBundle(url);
            if (bundle == null)
            {
                yield break;
            }
            var names = bundle.GetAllAssetNames();
        }

        /// <summary>
        /// Downloads the items bundle and registers the ItemsData asset it holds. Nothing is
        /// registered if the download failed.
        /// </summary>
        private IEnumerator loadItemsData(string url)
        {
            yield return base.StartCoroutine(this.downloadAssetbundle(url, false, false));
            AssetBundle bundle = this.getAssetBundle(url);
            if (bundle == null)
            {
                yield break;
            }
            string[] allAssetNames = bundle.GetAllAssetNames();
            // loadAsset returns null for a missing bundle, but the early exit above already covers
            // that case here.
            Singleton<ItemsDataManager>.Instance.registerItemsData(this.loadAsset<ItemsData>(APIConst.ITEMSDATA_FILENAME, bundle));
        }
        /// <summary>
        /// Same flow as loadItemsData, for the asset named "PromotionsData".
        /// </summary>
        private IEnumerator loadPromotionsData(string url)
        {
            yield return base.StartCoroutine(this.downloadAssetbundle(url, false, false));
            AssetBundle bundle = this.getAssetBundle(url);
            if (bundle == null)
            {
                yield break;
            }
            string[] allAssetNames = bundle.GetAllAssetNames();
            Singleton<PromotionsDataManager>.Instance.registerPromotionsData(this.loadAsset<PromotionsData>("PromotionsData", bundle));
        }
        /// <summary>
        /// Downloads the casual gears bundle and reads its asset names.
        /// </summary>
        private IEnumerator loadCasualGearsData(string url)
        {
            yield return base.StartCoroutine(this.downloadAssetbundle(url, false, false));
            AssetBundle bundle = this.getAssetBundle(url);
            string[] allAssetNames = bundle.GetAllAssetNames();
        }

        /// <summary>
        /// Players with fewer than 6 total matches report through the coach messages; everyone else
        /// logs the screen to analytics.
        /// </summary>
        private void printFTUE_Metrics()
        {
            if (Singleton<DashboardManager>.Instance.dashboardInfo.TOTAL_MATCHES() < 6)
            {
                Singleton<UIManager>.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_ASSETBUNDLE_DOWNLOADING, true);
            }
            else
            {
                GoogleAnalyticsManager.Instance.LogScreenInFTUE(GameConstants.FTUE_ASSETBUNDLE_DOWNLOADING);
            }
        }

        private void showDemoProgress()
        {
        }

        /// <summary>
        /// Replaces the random-text cycle with a hint chosen by the first keyword found in the
        /// lowercased path. At most one hint is set per second. The keywords are tested in order,
        /// so a path containing both "t1" and "gears" shows the "t1" hint.
        /// </summary>
        private void setLoadingText(string url)
        {
            if (base.IsInvoking("ChangeRandomText"))
            {
                base.CancelInvoke("ChangeRandomText");
            }
            if ((Time.timeSinceLevelLoad - this.lastloadingTextShow) >= 1f)
            {
                {
                    this.bundleNeedsDownload = true;
                    if (url.ToLower().Contains("scriptable"))
                    {
                        loadingText.text = ("Loading Profile ").ToUpper();
                    }
                    else if (url.ToLower().Contains("t1"))
                    {
                        loadingText.text = ("Gearing Up").ToUpper();
                    }
                    else if (url.ToLower().Contains("t2"))
                    {
                        loadingText.text = ("Make a basket off the glowing backboard for +3 points!").ToUpper();
                    }

                    else if (url.ToLower().Contains("t3"))
                    {
                        loadingText.text = ("Get your ball on fire, and get 2x the points.").ToUpper();
                    }
                    else if (url.ToLower().Contains("t4"))
                    {
                        loadingText.text = ("Backboard shots give bonuses").ToUpper();
                    }
                    else if (url.ToLower().Contains("t5"))
                    {
                        loadingText.text = ("Swipe or flick to shoot").ToUpper();
                    }
                    else if (url.ToLower().Contains("gears"))
                    {
                        loadingText.text = ("Flick or swipe faster when shooting past the free-throw").ToUpper();
                    }
                    else if (url.ToLower().Contains("univ"))
                    {
                        loadingText.text = ("Keep your phone straight to aim straight").ToUpper();
                    }
                    else if (url.ToLower().Contains("logos"))
                    {
                        loadingText.text = ("Swipe your finger straight to aim straight").ToUpper();
                    }
                    else
                    {
                        loadingText.text = ("The faster you flick or swipe, the less control you have on the ball").ToUpper();
                    }

                }
                this.lastloadingTextShow = Time.timeSinceLevelLoad;
            }
        }

        /// <summary>
        /// Waits 3.5 seconds, fills the progress bar to 100%, and stops the repeating calls started
        /// during loading.
        /// </summary>
        public IEnumerator stopInitialInvokes()
        {
            yield return new WaitForSeconds(3.5f);

            if (this.progressBar)
            {
                this.progressBar.fillAmount = 1f;
                // A fill of 1 prints as "100%"; the "00" format keeps at least two digits.
                this.percText.text = (this.progressBar.fillAmount * 100f).ToString("00") + "%";
            }
            if (base.IsInvoking("showDemoProgress"))
            {
                base.CancelInvoke("showDemoProgress");
            }
            if (base.IsInvoking("ChangeRandomText"))
            {
                base.CancelInvoke("ChangeRandomText");
            }
        }

        /// <summary>
        /// A missing bundle yields default(T), which is null for Unity objects, instead of calling
        /// into the bundle.
        /// </summary>
        public T loadAsset<T>(string assetName, AssetBundle bundle) where T: UnityEngine.Object
        {
            if (bundle == null)
            {
                return default(T);
            }
            T asset = bundle.LoadAsset<T>(assetName);
            return asset;
        }

        private bool shouldDownloadAssetBundle(int version)
        {
            return (version >= 0);
        }

        /// <summary>
        /// Removing the entry after unloading lets a later downloadAssetbundle store the same path
        /// again without a duplicate-key error. Unknown paths are ignored.
        /// </summary>
        public void UnloadBundle(string url, bool unloadAllLoadedObjects)
        {
            assetBundleRef bundleRef;
            if (this.dicAssetBundle.TryGetValue(url, out bundleRef))
            {
                bundleRef.bundle.Unload(unloadAllLoadedObjects);
                this.dicAssetBundle.Remove(url);
            }
        }

        /// <summary>
        /// Record stored per loaded bundle: the path it is keyed by, the version it was fetched
        /// with and the bundle itself.
        /// </summary>
        private class assetBundleRef
        {
            public AssetBundle bundle;
            public string URL;
            public int version;

            public assetBundleRef(int myVersion, string myURL, AssetBundle myBundle)
            {
                this.version = myVersion;
                this.URL = myURL;
                this.bundle = myBundle;
            }
        }
    }
}
