/*
 * Toggles the Facebook session from one button whose label reads Logout when logged in and Login
 * otherwise. In the offline build a click resets the offline state instead. While a login is
 * pending, clicks are ignored and the button stays disabled until the shared login-complete event
 * arrives.
 */
using UnityEngine;

public class FacebookLoginButton : MonoBehaviour
{
    private const string LoginCaption = "Login";

    private const string LogoutCaption = "Logout";

    public GameObject LoginButton;

    private bool m_isWaiting;

    void Start()
    {
        FacebookManager.OnLoginComplete += LoginCompleted;
        if (!OfflineVersion.IsOffline)
        {
            UpdateCaption();
        }
    }

    private void OnDestroy()
    {
        FacebookManager.OnLoginComplete -= LoginCompleted;
    }

    public void OnClickNotified()
    {
        if (OfflineVersion.IsOffline)
        {
            OfflineVersion.Reset();
            return;
        }
        if (m_isWaiting)
        {
            return;
        }

        if (FB.IsLoggedIn)
        {
            FacebookManager.Logout();
            // The caption is forced to the logged-out text instead of being read from
            // FB.IsLoggedIn, and cached friend ids are dropped.
            UpdateCaption(false);
            FacebookManager.FriendIds.Clear();
            FacebookManager.CallLogOut();
        }
        else
        {
            FacebookManager.Login();
            m_isWaiting = true;
            LoginButton.GetComponentInChildren<UIButton>().isEnabled = false;
        }
    }

    private void UpdateCaption(bool? forceLoggedIn = null)
    {
        bool loggedIn = FB.IsLoggedIn;
        if (forceLoggedIn.HasValue)
        {
            loggedIn = forceLoggedIn.Value;
        }

        string text = loggedIn ? LogoutCaption : LoginCaption;

        if (LoginButton == null)
        {
            return;
        }

        LoginButton.GetComponentInChildren<UILabel>().text = text;
    }

    private void LoginCompleted()
    {
        // Reacts only to logins this button started.
        if (m_isWaiting)
        {
            UpdateCaption();
            m_isWaiting = false;
            LoginButton.GetComponentInChildren<UIButton>().isEnabled = true;
        }
    }
}
