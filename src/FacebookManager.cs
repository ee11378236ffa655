using System;
using System.Collections.Generic;

public static class FacebookManager
{
    /// <summary>
    /// Raised when a login answers, whether it was accepted or not.
    /// </summary>
    public static event Action OnLoginComplete;

    /// <summary>
    /// Raised when the player logs out, so the rest of the game hears of it.
    /// </summary>
    public static event Action OnLogOut;

    /// <summary>
    /// The player's friends' ids.
    /// </summary>
    public static List<string> FriendIds = new List<string>();

    public static void Login()
    {
        FB.Login("public_profile,user_friends,publish_actions", LoginAnswered);
    }

    public static void Logout()
    {
        FB.Logout();
    }

    public static void CallLogOut()
    {
        if (OnLogOut != null)
            OnLogOut();
    }

    private static void LoginAnswered(FBResult result)
    {
        if (OnLoginComplete != null)
            OnLoginComplete();
    }
}
