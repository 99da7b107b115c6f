// Stand-in for the AdMob plug-in: an ad service is not rebuilt. It prints what it shows or removes
// and keeps whether a banner is up and when an interstitial was loaded; like the real load, which goes
// over the network, a loaded interstitial is ready only from a later frame.
using UnityEngine;

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public static class AdPosition
    {
        public const int BOTTOM_CENTER = 2;
    }

    public class Admob
    {
        private static readonly Admob instance = new Admob();

        public event AdmobEventHandler bannerEventHandler;

        private bool bannerShown;
        private float interstitialLoadedAt = float.MaxValue;

        public static Admob Instance()
        {
            return instance;
        }

        public void initAdmob(string bannerId, string interstitialId)
        {
        }

        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
        {
            bannerShown = true;
            Debug.Log("Ad: banner " + instanceName + " shown at the bottom");
            bannerEventHandler?.Invoke("onAdLoaded", instanceName);
        }

        public void removeBanner(string instanceName)
        {
            if (bannerShown)
            {
                Debug.Log("Ad: banner " + instanceName + " removed");
            }
            bannerShown = false;
        }

        public void loadInterstitial()
        {
            interstitialLoadedAt = Time.time;
        }

        public bool isInterstitialReady()
        {
            return Time.time > interstitialLoadedAt;
        }

        public void showInterstitial()
        {
            if (isInterstitialReady())
            {
                Debug.Log("Ad: interstitial shown");
            }
            interstitialLoadedAt = float.MaxValue;
        }
    }
}
