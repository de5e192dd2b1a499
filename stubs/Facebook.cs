// Stand-in for the Facebook SDK (sign-in and Graph API upload): a sign-in service is not rebuilt.
// Init answers at once, Login signs in without an error, and API writes what it would send.
using System;
using System.Linq;
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod
    {
        POST
    }

    public class FBResult
    {
        public string Error;
    }

    public static class FB
    {
        public static bool IsLoggedIn { get; private set; }

        public static void Init(Action onInitComplete, Action<bool> onHideUnity)
        {
            onInitComplete();
        }

        public static void Login(string scope, Action<FBResult> callback)
        {
            IsLoggedIn = true;
            Debug.Log("Facebook: signed in for " + scope);
            callback(new FBResult());
        }

        public static void Logout()
        {
            IsLoggedIn = false;
        }

        public static void API(string query, HttpMethod method, Action<FBResult> callback, WWWForm form)
        {
            Debug.Log("Facebook: " + method + " " + query + " with " + string.Join(", ", form.fields.Select(field =>
                field.Key + " (" + (field.Value is byte[] ? ((byte[])field.Value).Length : ((string)field.Value).Length) + " bytes)")));
            callback(new FBResult());
        }
    }
}
