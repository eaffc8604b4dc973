/*
 * Wraps Android Java ad objects for banner and interstitial ads. Each C# ad creates its Java
 * object, calls Create with its settings and then SetCallbacks with an AndroidJavaProxy listener.
 * Java invokes the listener's callback methods by name; those forward to BaseAd's Fire methods,
 * which raise the matching C# events. Load, Show, Hide and Remove pass straight through to the
 * Java object. BannerAd also tracks each constructed banner in a static list until its Remove is
 * called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace com.rentelor.OGAdAdmob {
    public class BaseAd
    {
        /// <summary>
        /// Assigned by each subclass constructor after the base constructor runs; BaseAd itself
        /// never sets it.
        /// </summary>
        protected AndroidJavaObject m_androidRef;
        protected AndroidAdListener m_androidAdListener;
        private String m_adNetworkName = String.Empty;

        public class AdLoadedEventArgs : EventArgs
        {
            public string AdNetworkName { get; set; }
        };

        public class AdFailedToLoadEventArgs : EventArgs
        {
            public string Message { get; set; }
        };

        /// <summary>
        /// Each event starts with an empty delegate, so the Fire methods can raise it with no null
        /// check when nobody has subscribed.
        /// </summary>
        public event EventHandler<AdLoadedEventArgs> AdLoaded = delegate {};
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad = delegate {};
        public event EventHandler AdOpened = delegate {};
        public event EventHandler AdClosed = delegate {};
        public event EventHandler AdLeftApplication = delegate {};

        public BaseAd()
        {
            // Created in the base constructor so it already exists when subclass constructors pass
            // it to SetCallbacks.
            m_androidAdListener = new AndroidAdListener(this);

           
        }

        public String AdNetworkName {
            get {
                return m_adNetworkName;
            }
        }

        protected void FireAdLoaded(String adNetworkName)
        {
            // Stored before raising, so handlers reading AdNetworkName see the network that just
            // loaded.
            m_adNetworkName = adNetworkName;

            AdLoadedEventArgs args = new AdLoadedEventArgs();
            args.AdNetworkName = m_adNetworkName;

            AdLoaded(this, args);
        }

        protected void FireAdFailedToLoad(String message)
        {
            AdFailedToLoadEventArgs args = new AdFailedToLoadEventArgs();
            args.Message = message;

            AdFailedToLoad(this, args);
        }

        protected void FireAdOpened()
        {
            AdOpened(this, EventArgs.Empty);
        }

        protected void FireAdClosed()
        {
            AdClosed(this, EventArgs.Empty);
        }

        protected void FireAdLeftApplication()
        {
            AdLeftApplication(this, EventArgs.Empty);
        }

        /// <summary>
        /// Stands in for the named Java interface. Java calls are matched to these private methods
        /// by name and parameters, so renaming or changing them breaks the link silently.
        /// </summary>
        protected class AndroidAdListener : AndroidJavaProxy
        {
            private BaseAd m_unityRef;

            public AndroidAdListener(BaseAd unityRef) : base("com.rentelor.ads.admob.AndroidAdListener")
            {
                m_unityRef = unityRef;
            }

            private void AdLoadedCallback(String adNetworkName) {
                m_unityRef.FireAdLoaded(adNetworkName);
            }

            private void AdFailedToLoadCallback(String errorReason) {
                m_unityRef.FireAdFailedToLoad(errorReason);
            }

            private void AdOpenedCallback() {
                m_unityRef.FireAdOpened();
            }

            private void AdClosedCallback() {
                m_unityRef.FireAdClosed();
            }

            private void AdLeftApplicationCallback() {
                m_unityRef.FireAdLeftApplication();
            }
        }
    }

    public class AdSize
    {
        private int width;
        private int height;

        /// <summary>
        /// Preset width and height pairs, passed as plain ints to the Java Create call.
        /// </summary>
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize Rectangle = new AdSize(300, 250);
        public static readonly AdSize Leaderboard = new AdSize(728, 90);

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int Width
        {
            get
            {
                return width;
            }
        }

        public int Height
        {
            get
            {
                return height;
            }
        }
    }

    public class BannerAd : BaseAd
    {

        private bool m_isTest = false;
        private static List<BannerAd> s_adList = null;
        private AdPosition m_adPosition = AdPosition.Bottom;

        public BannerAd(string adUnitId, AdSize adSize, AdPosition adPosition, bool isTest = false) : base()
        {
            // Registered before the Java object is made; only Remove takes it out of the shared
            // list.
            AdList.Add(this);

            m_isTest = isTest;
            m_adPosition = adPosition;
            m_androidRef = new AndroidJavaObject("com.rentelor.ads.admob.BannerAd");
            // The position goes to Java as its integer enum value.
            m_androidRef.Call("Create", adUnitId, adSize.Width, adSize.Height, (int)adPosition);
            m_androidRef.Call("SetCallbacks", m_androidAdListener);
        }

        public static List<BannerAd> AdList
        {
            get
            {
                if (s_adList == null)
                {
                    s_adList = new List<BannerAd>();
                }
                return s_adList;
            }
        }

        public bool isTest
        {
            get
            {
                return m_isTest;
            }
        }

        public AdPosition AdPosition
        {
            get
            {
                return m_adPosition;
            }
        }

        public void Load()
        {
            m_androidRef.Call("Load");
        }

        public void Show()
        {
            m_androidRef.Call("Show");
        }

        public void Hide()
        {
            m_androidRef.Call("Hide");
        }

        public void Remove()
        {
            m_androidRef.Call("Remove");
            // Removal here is what lets AdList drop its reference to this banner.
            AdList.Remove(this);
        }
    }

    public class InterstitialAd : BaseAd
    {
        public InterstitialAd(string adUnitId) : base() {
            m_androidRef = new AndroidJavaObject("com.rentelor.ads.admob.InterstitialAd");
            m_androidRef.Call("Create", adUnitId);
            m_androidRef.Call("SetCallbacks", m_androidAdListener);
        }

        public void Load()
        {
            m_androidRef.Call("Load");
        }

        public bool IsLoaded()
        {
            // Blocks on the Java call and returns its boolean.
            return m_androidRef.Call<bool>("IsLoaded");
        }

        public void Show()
        {
            m_androidRef.Call("Show");
        }

        public void Remove()
        {
            // Unlike BannerAd, interstitials are tracked in no list, so this only forwards to
            // Java.
            m_androidRef.Call("Remove");
        }
    }
}
