// Sign-in stand-in for the engine's Social API: signs in with the id in env GAME_SIGNED_IN_ID (unset/empty = sign-in fails); ReportProgress prints.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class User : ILocalUser
        {
            public string id { get; set; } = "";
            public bool authenticated => id != "";
            public void Authenticate(Action<bool> callback)
            {
                id = Environment.GetEnvironmentVariable("GAME_SIGNED_IN_ID") ?? "";
                callback?.Invoke(authenticated);
            }
        }

        static readonly User user = new User();
        public static ILocalUser localUser => user;
        internal static void Reset() => user.id = "";

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("ReportProgress: " + achievementID + " " + progress);
            // The callback only reports whether a user is signed in, not whether the progress was
            // recorded.
            callback?.Invoke(user.authenticated);
        }
    }
}
