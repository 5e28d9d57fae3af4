// Stands in for Facebook sign-in: logging in only sets the local user and raises the service's events.
using System;
using UnityEngine;

namespace TelneDor.Services.SocialNetworking
{
    public class FacebookUser : IUser
    {
        public Texture Picture { get; set; }
    }

    public class FacebookService : ISocialNetwork
    {
        public event Action<IUser> UserChanged;
        public event Action SessionStateChanged;

        public bool IsLoggedIn { get; private set; }
        public IUser LocalUser { get; private set; }

        public void LogIn(IUser user)
        {
            LocalUser = user;
            IsLoggedIn = true;
            UserChanged?.Invoke(user);
            SessionStateChanged?.Invoke();
        }
    }
}
