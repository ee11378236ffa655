/*
 * Posts a screenshot of the current screen to the logged-in user's photos through the Facebook
 * SDK, logging in first if needed. The button stays disabled from the click until the upload
 * callback returns or a login ends without a session. m_isWaiting makes LoginCompleted ignore
 * logins this button did not start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FacebookFeedButton : MonoBehaviour
{
    public GameObject FeedButton;

    private bool m_isWaiting;

    public void Start()
    {
        FacebookManager.OnLoginComplete += LoginCompleted;
    }

    public void OnClick()
    {
        if (!FB.IsLoggedIn)
        {
            FacebookManager.Login();
        }
        else
        {
            StartCoroutine(TakeScreenshot());
        }

        // Set after either branch, so the shared login event is acted on only after this button's
        // own click.
        m_isWaiting = true;
        FeedButton.GetComponentInChildren<UIButton>().isEnabled = false;
    }

    private void OnDestroy()
    {
        FacebookManager.OnLoginComplete -= LoginCompleted;
    }

    private void LoginCompleted()
    {
        if (m_isWaiting)
        {
            if (FB.IsLoggedIn)
            {
                StartCoroutine(TakeScreenshot());
            }
            else
            {
                m_isWaiting = false;
                FeedButton.GetComponentInChildren<UIButton>().isEnabled = true;
            }
        }
    }

    private IEnumerator TakeScreenshot()
    {
        // Pixels are read at end of frame, once rendering of the frame is complete.
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        byte[] screenshot = tex.EncodeToPNG();
        Destroy(tex);
        var wwwForm = new WWWForm();

        wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
        wwwForm.AddField("message", "J'ai obtenu un super score sur Evvidor Wars!");

        FB.API("me/photos", Facebook.HttpMethod.POST, ScreenShotTaken, wwwForm);
    }

    private void ScreenShotTaken(FBResult result)
    {
        // Runs on success or error alike, clearing the wait and re-enabling the button.
        m_isWaiting = false;
        FeedButton.GetComponentInChildren<UIButton>().isEnabled = true;
    }
}
