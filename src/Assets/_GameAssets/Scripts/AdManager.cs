/*
 * Controls whether banner, interstitial and rewarded ads are shown, based on a purchase flag and a
 * play-time counter. Start reads the flag from PlayerPrefs, configures the Appodeal SDK,
 * initializes the three ad types and registers this component for rewarded-video callbacks, so the
 * Show methods depend on Start having run. Update adds up elapsed seconds, and ShowInterstitial
 * uses that total to hold interstitials back for the first minute. The callback handlers only log.
 */
using System;
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

namespace Assets._GameAssets.Scripts
{
    public class AdManager : MonoBehaviour, IRewardedVideoAdListener
    {
        bool bought = false;
        float secondsPassed;

        void Start()
        {
            // Only the key's existence matters here; its stored value is not read, so any saved
            // value marks ads as removed.
            if (PlayerPrefs.HasKey("bought"))
            {
                bought = true;
            }

            string appKey = "YOUR_APPODEAL_APP_KEY";
            Appodeal.disableLocationPermissionCheck();
            Appodeal.disableWriteExternalStoragePermissionCheck();
            try
            {
                // Wrapped in try/catch so a failure to disable this network is logged and
                // initialization still goes ahead.
                Appodeal.disableNetwork("admob");
            }
            catch (Exception e)
            {
                Debug.Log("Lose");
                Debug.Log(e);
            }
            Appodeal.setTesting(false);
            // The ad type flags are OR-combined into one bitmask, so a single call initializes all
            // three.
            Appodeal.initialize(appKey, Appodeal.REWARDED_VIDEO |Appodeal.INTERSTITIAL | Appodeal.BANNER);
            Appodeal.setRewardedVideoCallbacks(this);
        }

        public void ShowBanner()
        {
            if (!bought)
            {
                if (Appodeal.isLoaded(Appodeal.BANNER))
                {
                    Appodeal.show(Appodeal.BANNER_BOTTOM);
                }
                else
                {
                    Debug.Log("Error showing banner");
                }
            }
        }

        public void HideBanner()
        {
            // Any exception from hiding is caught and logged, so callers need not check first
            // whether a banner is up.
            try
            {
                Appodeal.hide(Appodeal.BANNER);
            }
            catch
            {
                Debug.Log("THERE IS NO BANNER");
            }
        }

        public void ShowInterstitial()
        {
            if (!bought)
            {
                // secondsPassed counts from when this component starts updating and is not reset
                // here. At 45 s, a loaded interstitial is still refused and logged as an error.
                // Past 60 s, every call shows one whenever it is loaded.
                if (Appodeal.isLoaded(Appodeal.INTERSTITIAL) && secondsPassed > 60)
                {
                    Appodeal.show(Appodeal.INTERSTITIAL);
                }
                else
                {
                    Debug.Log("Error showing interstitial");
                }
            }
        }

        public void ShowRewarded()
        {
            if (!bought)
            {
                if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
                {
                    Appodeal.show(Appodeal.REWARDED_VIDEO);
                }
                else
                {
                    Debug.Log("Error showing rewarded");
                }
            }
        }

        private void Update()
        {
            // Adds this frame's duration in seconds, so the total grows by about 1 for each real
            // second of play.
            secondsPassed += Time.deltaTime;
        }


        #region rewarded video callback handler
        public void onRewardedVideoLoaded(bool precache)
        {
            Debug.Log("Rewarded Video Loaded");
        }

        public void onRewardedVideoFailedToLoad()
        {
            Debug.Log("Rewarded Video Failed To Load");
        }

        public void onRewardedVideoShown()
        {
            Debug.Log("Rewarded Video Shown");
        }

        public void onRewardedVideoFinished(double amount, string name)
        {
            // Only the reward amount and name are logged; nothing else is done with them here.
            print("Rewarded Video reward: " + amount + " " + name);
            Debug.Log("Rewarded Video Finished");
        }

        public void onRewardedVideoClosed(bool finished)
        {
            Debug.Log("Rewarded Video Closed");
        }

        public void onRewardedVideoExpired()
        {
            Debug.Log("Rewarded Video Expired");
        }
        #endregion
    }
}
