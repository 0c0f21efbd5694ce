// Stand-in for the Google Mobile Ads network (GoogleMobileAds.Api), a service that is not rebuilt here:
// an ad loads at once, showing a loaded one prints it, and a shown rewarded video pays its reward.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public abstract class Ad
    {
        protected bool loaded;

        public void LoadAd()
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }
    }

    public class InterstitialAd : Ad
    {
        public void Show()
        {
            loaded = false;
            Engine.Log("Ad: interstitial shown");
        }
    }

    public class RewardBasedVideoAd : Ad
    {
        public event EventHandler OnAdRewarded;

        public void Show()
        {
            loaded = false;
            Engine.Log("Ad: rewarded video shown");
            OnAdRewarded?.Invoke(this, EventArgs.Empty);
        }
    }
}
