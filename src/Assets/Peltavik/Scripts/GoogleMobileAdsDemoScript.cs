/*
 * Wraps an interstitial and a rewarded video ad and routes a finished rewarded video to the chest
 * or to GUIManager. Start creates and loads both ads, and the reward event only sets isRewarded.
 * The next Update clears that flag and calls CallBack_VideoCompleted on Chest.instance when its
 * isChestClicked flag is set, clearing that flag too; otherwise it calls GUIManager. The first
 * instance survives scene loads, and later copies destroy themselves.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public int adFrequency;

    public static GoogleMobileAdsDemoScript instance;

    InterstitialAd interstitial;
    RewardBasedVideoAd rewardBasedVideo;
    bool isRewarded;

    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        interstitial = new InterstitialAd();
        interstitial.LoadAd();
        rewardBasedVideo = new RewardBasedVideoAd();
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        RequestRewardBasedVideo();
    }

    // Ad events come off the main thread: the reward is handed on here, in a later frame
    void Update()
    {
        if (isRewarded)
        {
            isRewarded = false;
            // The chest's flag is cleared before its callback, so a later reward goes to
            // GUIManager unless the chest sets the flag again.
            if (Chest.instance.isChestClicked)
            {
                Chest.instance.isChestClicked = false;
                Chest.instance.CallBack_VideoCompleted();
            }
            else
            {
                GUIManager.instance.CallBack_VideoCompleted();
            }
        }
    }

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        // A new ad is requested on every call, whether or not one was shown.
        interstitial.LoadAd();
    }

    public void RequestRewardBasedVideo()
    {
        rewardBasedVideo.LoadAd();
    }

    public void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }

    void HandleRewardBasedVideoRewarded(object sender, EventArgs args)
    {
        isRewarded = true;
    }
}
