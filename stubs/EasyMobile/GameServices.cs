// Stand-in for Easy Mobile (EasyMobile): GameServices (sign-in and achievements) and Achievement.
// No platform service is reached: the user is never signed in unless a test says so.
using System;
using System.Collections.Generic;

namespace EasyMobile
{
    public class Achievement
    {
        public string Name;

        public Achievement(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// A sign-in service. Init() signs in when the result a test chose with SetSignInResult(true) allows it
    /// and raises UserLoginSucceeded; otherwise (the default) it raises UserLoginFailed and stays signed out.
    /// IsInitialized() answers whether the user is signed in.
    /// </summary>
    public static class GameServices
    {
        public static event Action UserLoginSucceeded;
        public static event Action UserLoginFailed;

        static bool signInResult;
        static bool signedIn;
        static readonly List<string> unlocked = new List<string>();

        static GameServices()
        {
            UnityEngine.Host.Resetting += OnResetting;
        }

        /// <summary>For tests: whether the next Init() signs in (default false).</summary>
        internal static void SetSignInResult(bool succeeds)
        {
            signInResult = succeeds;
        }

        /// <summary>For tests: the achievements unlocked while signed in, in order.</summary>
        internal static IReadOnlyList<string> UnlockedAchievements
        {
            get { return unlocked; }
        }

        /// <summary>For tests: how many times the achievements page was asked for.</summary>
        internal static int AchievementsUIShown { get; private set; }

        public static bool IsInitialized()
        {
            return signedIn;
        }

        public static void Init()
        {
            if (signedIn)
            {
                return;
            }
            if (signInResult)
            {
                signedIn = true;
                UnityEngine.Debug.Log("GameServices: signed in.");
                Action handler = UserLoginSucceeded;
                if (handler != null)
                {
                    handler();
                }
            }
            else
            {
                UnityEngine.Debug.Log("GameServices: sign-in failed (no game service here).");
                Action handler = UserLoginFailed;
                if (handler != null)
                {
                    handler();
                }
            }
        }

        public static void SignOut()
        {
            signedIn = false;
        }

        public static void ShowAchievementsUI()
        {
            if (!signedIn)
            {
                UnityEngine.Debug.Log("GameServices: cannot show achievements, not signed in.");
                return;
            }
            AchievementsUIShown++;
            UnityEngine.Debug.Log("GameServices: achievements UI.");
        }

        /// <summary>Null when not signed in; otherwise an achievement of that name.</summary>
        public static Achievement GetAchievementByName(string name)
        {
            if (!signedIn || string.IsNullOrEmpty(name))
            {
                return null;
            }
            return new Achievement(name);
        }

        /// <summary>Calls back with true when signed in (the unlock is recorded), with false otherwise.</summary>
        public static void UnlockAchievement(string achievementName, Action<bool> callback = null)
        {
            bool ok = signedIn && !string.IsNullOrEmpty(achievementName);
            if (ok && !unlocked.Contains(achievementName))
            {
                unlocked.Add(achievementName);
            }
            if (callback != null)
            {
                callback(ok);
            }
        }

        static void OnResetting()
        {
            UserLoginSucceeded = null;
            UserLoginFailed = null;
            signInResult = false;
            signedIn = false;
            unlocked.Clear();
            AchievementsUIShown = 0;
        }
    }
}
