/*
 * Tests how the login and share buttons drive the FB calls through the menu's button objects. Each
 * test builds a button object, adds the Facebook component to it, and then plays frames so that
 * the login answer and the end-of-frame screenshot can arrive. The constructor resets the FB login
 * state, the recorded requests and the offline flag. These are static, so they would otherwise
 * carry over from one test to the next. Login tests read the label text and whether the button is
 * enabled, while share tests read the request recorded in FB.Requests.
 */
using UnityEngine;
using Xunit;

public class FacebookTests : SceneTest
{
    public FacebookTests()
    {
        FB.Logout();
        FB.Requests.Clear();
        OfflineVersion.IsOffline = false;
    }

    // A button object as the menu holds it: a label, the collider that enables it, and the button.
    private static GameObject ButtonObject(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<UILabel>().text = "Login";
        go.AddComponent<Collider>();
        go.AddComponent<UIButton>();
        return go;
    }

    private static GameObject LoginButton()
    {
        GameObject go = ButtonObject("Login");
        FacebookLoginButton login = go.AddComponent<FacebookLoginButton>();
        // The login component points at its own object, so the label and button changes land on
        // the object the tests inspect.
        login.LoginButton = go;
        // The click is wired by hand through onClick; without this, OnPress would never reach the
        // login component.
        go.GetComponent<UIButton>().onClick.Add(new EventDelegate(login.OnClickNotified));
        Frames(1);
        return go;
    }

    private static GameObject FeedButton()
    {
        GameObject go = ButtonObject("Share");
        go.AddComponent<FacebookFeedButton>().FeedButton = go;
        Frames(1);
        return go;
    }

    [Fact]
    public void ALoginClickDisablesTheButtonUntilTheLoginIsAccepted()
    {
        GameObject go = LoginButton();
        go.SendMessage("OnPress", true);
        Assert.False(go.GetComponent<UIButton>().isEnabled);
        // The login answer comes only on the next frame, so the button stays disabled from the
        // press until then.
        Frames(1);
        Assert.True(FB.IsLoggedIn);
        Assert.Equal("Logout", go.GetComponent<UILabel>().text);
        Assert.True(go.GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void ADeclinedLoginLeavesLoginAndEnablesTheButton()
    {
        GameObject go = LoginButton();
        // The next login fails, which leaves the label on "Login" and must still re-enable the
        // button.
        FB.DeclineNextLogin = true;
        go.SendMessage("OnPress", true);
        Frames(1);
        Assert.False(FB.IsLoggedIn);
        Assert.Equal("Login", go.GetComponent<UILabel>().text);
        Assert.True(go.GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void AClickWhileLoggedInLogsOutAndEmptiesTheFriends()
    {
        GameObject go = LoginButton();
        go.SendMessage("OnPress", true);
        Frames(1);
        // A friend id is planted so the test can show that logging out empties
        // FacebookManager.FriendIds.
        FacebookManager.FriendIds.Add("42");
        bool heard = false;
        System.Action loggedOut = () => heard = true;
        FacebookManager.OnLogOut += loggedOut;
        // No frame is played after this press, so the logout, the label change and the OnLogOut
        // event all happen during the press itself.
        go.SendMessage("OnPress", true);
        // The handler is removed before the asserts so the static event does not keep it for later
        // tests.
        FacebookManager.OnLogOut -= loggedOut;
        Assert.False(FB.IsLoggedIn);
        Assert.Equal("Login", go.GetComponent<UILabel>().text);
        Assert.Empty(FacebookManager.FriendIds);
        Assert.True(heard);
    }

    [Fact]
    public void AClickWhileOfflineOnlyLeavesOfflineMode()
    {
        GameObject go = LoginButton();
        // While offline, a press only clears the offline flag; it neither logs in nor leaves the
        // button disabled.
        OfflineVersion.IsOffline = true;
        go.SendMessage("OnPress", true);
        Frames(1);
        Assert.False(OfflineVersion.IsOffline);
        Assert.False(FB.IsLoggedIn);
        Assert.True(go.GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void AFeedClickPostsAScreenshotToMePhotosAtTheEndOfTheFrame()
    {
        // Logging in first lets the share click go straight to posting.
        FacebookManager.Login();
        GameObject go = FeedButton();
        go.SendMessage("OnClick");
        Assert.False(go.GetComponent<UIButton>().isEnabled);
        // Nothing is posted during the click itself, because the screenshot is taken at the end of
        // the frame.
        Assert.Empty(FB.Requests);
        Frames(1);
        FB.Request post = Assert.Single(FB.Requests);
        Assert.Equal("me/photos", post.Query);
        Assert.Equal(Facebook.HttpMethod.POST, post.Method);
        byte[] png = (byte[])post.Fields["image"];
        // Only the first 24 bytes of the posted image are compared, against a fixed sequence.
        Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 4, 0, 0, 0, 3, 0 }, png[..24]);
        Assert.NotEmpty((string)post.Fields["message"]);
        // The button stays disabled through the posting frame and is enabled again one frame
        // later.
        Assert.False(go.GetComponent<UIButton>().isEnabled);
        Frames(1);
        Assert.True(go.GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void AFeedClickWhileLoggedOutLogsInFirstThenPosts()
    {
        GameObject go = FeedButton();
        go.SendMessage("OnClick");
        // A single frame covers both the login answer and the post that follows it.
        Frames(1);
        Assert.True(FB.IsLoggedIn);
        Assert.Equal("me/photos", Assert.Single(FB.Requests).Query);
        Frames(1);
        Assert.True(go.GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void AFeedClickWhoseLoginIsDeclinedPostsNothingAndEnablesTheButton()
    {
        GameObject go = FeedButton();
        FB.DeclineNextLogin = true;
        go.SendMessage("OnClick");
        Frames(1);
        // When the login is declined, no request is recorded and the button is enabled again.
        Assert.Empty(FB.Requests);
        Assert.True(go.GetComponent<UIButton>().isEnabled);
    }
}
