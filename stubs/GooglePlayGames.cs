// Stand-in for Google Play Games: signs in at once, keeps scores and achievement progress in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled;
        static PlayGamesPlatform shared;
        User user = new User();
        Dictionary<string, long> scores = new Dictionary<string, long>();
        Dictionary<string, double> progress = new Dictionary<string, double>();

        public static PlayGamesPlatform Activate()
        {
            if (shared == null) shared = new PlayGamesPlatform();
            Social.Active = shared;
            Console.WriteLine("[play games] activated");
            return shared;
        }

        public ILocalUser localUser { get { return user; } }

        public void SignOut()
        {
            user.signedIn = false;
            Console.WriteLine("[play games] signed out");
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!scores.TryGetValue(board, out best) || score > best) scores[board] = score;
            if (callback != null) callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            this.progress[achievementID] = progress;
            if (callback != null) callback(true);
        }

        /// <summary>
        /// Prints the stored scores to the console rather than opening the leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI()
        {
            Console.WriteLine("[play games] leaderboards: " + scores.Count);
            foreach (KeyValuePair<string, long> s in scores) Console.WriteLine("[play games] leaderboard " + s.Key + ": " + s.Value);
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("[play games] achievements: " + progress.Count);
            foreach (KeyValuePair<string, double> p in progress) Console.WriteLine("[play games] achievement " + p.Key + ": " + p.Value + "%");
        }

        class User : ILocalUser
        {
            public bool signedIn;

            public bool authenticated { get { return signedIn; } }

            /// <summary>
            /// Sign-in succeeds at once and the callback runs synchronously with true. Google Play
            /// Games signs in through its service and can report failure.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                signedIn = true;
                Console.WriteLine("[play games] signed in");
                callback(true);
            }
        }
    }
}
