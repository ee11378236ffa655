// Stand-in for the Facebook SDK, a sign-in service that is not rebuilt here: nothing leaves this
// machine. A login is accepted unless the caller has set DeclineNextLogin; a request is kept in
// Requests. Each is answered on the next frame, as the real dialog and server answer later.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void FacebookDelegate(FBResult result);

public static class FB
{
    public class Request
    {
        public string Query;
        public Facebook.HttpMethod Method;
        public Dictionary<string, object> Fields;
    }

    private class Dialog : MonoBehaviour { }

    // The user declines the next login.
    public static bool DeclineNextLogin;
    public static readonly List<Request> Requests = new List<Request>();
    private static Dialog s_dialog;

    public static bool IsLoggedIn { get; private set; }

    public static void Login(string scope, FacebookDelegate callback)
    {
        bool accepted = !DeclineNextLogin;
        DeclineNextLogin = false;
        AnswerNextFrame(() =>
        {
            IsLoggedIn = accepted;
            callback(accepted ? new FBResult("{\"is_logged_in\":true}", null) : new FBResult(null, "The user declined the login"));
        });
    }

    public static void Logout()
    {
        IsLoggedIn = false;
    }

    // The answer names the stored request: its number in Requests, from 1.
    public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback, WWWForm form)
    {
        Requests.Add(new Request { Query = query, Method = method, Fields = form != null ? form.Fields : null });
        string id = Requests.Count.ToString();
        AnswerNextFrame(() => callback(new FBResult("{\"id\":\"" + id + "\"}", null)));
    }

    private static void AnswerNextFrame(Action answer)
    {
        if (!s_dialog) s_dialog = new GameObject("Facebook dialog").AddComponent<Dialog>();
        s_dialog.StartCoroutine(Answer(answer));
    }

    private static IEnumerator Answer(Action answer)
    {
        yield return null;
        answer();
    }
}
