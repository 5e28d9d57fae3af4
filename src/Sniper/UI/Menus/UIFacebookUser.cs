/*
 * Shows the current social user's avatar and name, and refreshes them whenever the Facebook
 * service reports a user or session change while this component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using TelneDor.Services.SocialNetworking;

namespace Sniper.UI.Menus
{
    public class UIFacebookUser : MonoBehaviour
    {
        [SerializeField] private RawImage _userAvatar;
        [SerializeField] private Text _userName;
        private void OnEnable()
        {
            App.Facebook.UserChanged += OnFacebookUserChanged;
            App.Facebook.SessionStateChanged += OnFacebookSessionChanged;
            // Refreshes right away, because changes raised while the component was disabled were
            // not observed.
            UpdateUI();
        }
        private void OnDisable()
        {
            // Handlers are removed only while App is valid, so App.Facebook is never touched when
            // it is not.
            if (App.IsValid)
            {
                App.Facebook.UserChanged -= OnFacebookUserChanged;
                App.Facebook.SessionStateChanged -= OnFacebookSessionChanged;
            }
        }

        private void OnFacebookUserChanged(IUser user)
        {
            UpdateUI();
        }
        private void OnFacebookSessionChanged()
        {
            UpdateUI();
        }

        private void UpdateUI()
        {
            // The avatar is replaced only when there is a logged-in local user, so after logout
            // the previous texture stays; the name is set on every refresh.
            if (App.Facebook.IsLoggedIn && App.Facebook.LocalUser != null)
            {
                _userAvatar.texture = App.Facebook.LocalUser.Picture;
            }
            _userName.text = App.NetworkUser.UserName;
        }
    }
}
