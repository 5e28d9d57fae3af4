/*
 * Social network contract: the login state, the local user with its picture, and events on user or
 * session change.
 */
using System;
using UnityEngine;

namespace TelneDor.Services.SocialNetworking
{
    public interface IUser
    {
        Texture Picture { get; }
    }

    public interface ISocialNetwork
    {
        event Action<IUser> UserChanged;
        event Action SessionStateChanged;
        bool IsLoggedIn { get; }
        IUser LocalUser { get; }
    }
}
