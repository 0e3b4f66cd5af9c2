// Part of the stand-in for the Unity engine: the local user, whose sign-in always refuses (there is no
// social platform here).
using System;

namespace UnityEngine.SocialPlatforms
{
    internal class LocalUser : ILocalUser
    {
        public string userName { get { return string.Empty; } }
        public string id { get { return "0"; } }
        public bool isFriend { get { return false; } }
        public bool authenticated { get { return false; } }
        public bool underage { get { return false; } }

        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Social: sign-in refused");
            if (callback != null)
            {
                callback(false);
            }
        }
    }
}
