// Stand-in for the Facebook SDK (a sign-in service, not rebuilt): no user is signed in and the app
// has no app link. With the base of the SDK's example menus that src/Facebook/Unity/Example extends.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
    }

    public interface IAccessTokenRefreshResult : IResult { }

    public interface IAppLinkResult : IResult { }

    class Result : IAccessTokenRefreshResult, IAppLinkResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
    }

    public static class FB
    {
        public static string AppId = "";

        public static void LogAppEvent(string logEvent, Dictionary<string, object> parameters = null) =>
            Console.WriteLine("FB event " + logEvent + (parameters == null ? "" : " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value))));

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback) =>
            callback(new Result { RawResult = "{\"url\":\"\"}" });

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback) =>
                callback(new Result { Error = "No user is signed in" });

            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback) =>
                callback(new Result { RawResult = "{\"url\":\"\"}" });
        }
    }
}

namespace Facebook.Unity.Example
{
    internal abstract class MenuBase : MonoBehaviour
    {
        public string Status = "Ready";

        protected abstract void GetGui();

        protected bool Button(string label) => GUILayout.Button(label);

        protected void HandleResult(IResult result)
        {
            Status = result.Error == null ? "Success: " + result.RawResult : "Error: " + result.Error;
            LogView.AddLog(Status);
        }

        void OnGUI() => GetGui();
    }

    internal static class LogView
    {
        public static void AddLog(string log) => Console.WriteLine("FB log: " + log);
    }

    internal static class Constants
    {
        /// <summary>The host stands in for the phone.</summary>
        public static bool IsMobile = true;
    }
}
