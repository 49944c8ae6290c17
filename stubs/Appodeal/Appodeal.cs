// Stand-in for the Appodeal ad service's Unity API: no ads are fetched or drawn. The ad types asked
// for at initialize count as loaded, show and hide print the ad type, and a rewarded video calls its
// listener back as a finished view would.
using System;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded(bool precache);
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(double amount, string name);
        void onRewardedVideoClosed(bool finished);
        void onRewardedVideoExpired();
    }
}

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int BANNER = 2;
        public const int BANNER_BOTTOM = 4;
        public const int REWARDED_VIDEO = 8;

        static int _initializedTypes;
        static IRewardedVideoAdListener _rewardedVideoListener;

        public static void disableLocationPermissionCheck() { }
        public static void disableWriteExternalStoragePermissionCheck() { }
        public static void disableNetwork(string network) { }
        public static void setTesting(bool testing) { }

        public static void initialize(string appKey, int adTypes)
        {
            _initializedTypes = adTypes;
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            _rewardedVideoListener = listener;
        }

        public static bool isLoaded(int adTypes)
        {
            // Loaded as soon as initialize named the type; the real service fetches ads over the
            // network first.
            return (_initializedTypes & adTypes) == adTypes;
        }

        public static bool show(int adTypes)
        {
            Console.WriteLine("Appodeal: show " + TypeName(adTypes));
            // The real service calls these later, as the ad plays and closes; here all three run
            // before show returns, with a reward of 1.
            if (adTypes == REWARDED_VIDEO && _rewardedVideoListener != null)
            {
                _rewardedVideoListener.onRewardedVideoShown();
                _rewardedVideoListener.onRewardedVideoFinished(1, "reward");
                _rewardedVideoListener.onRewardedVideoClosed(true);
            }
            return true;
        }

        public static void hide(int adTypes)
        {
            Console.WriteLine("Appodeal: hide " + TypeName(adTypes));
        }

        static string TypeName(int adTypes)
        {
            switch (adTypes)
            {
                case INTERSTITIAL: return "INTERSTITIAL";
                case BANNER: return "BANNER";
                case BANNER_BOTTOM: return "BANNER_BOTTOM";
                case REWARDED_VIDEO: return "REWARDED_VIDEO";
                default: return adTypes.ToString();
            }
        }
    }
}
