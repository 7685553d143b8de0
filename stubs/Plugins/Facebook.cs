// Stand-in for the Facebook SDK (Facebook.Unity): the types src/Facebook/Unity/FacebookGenerated.cs
// names, and the link share and app invite the game sends. Each prints what it sends and answers done.
using System;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
    }

    public interface IShareResult : IResult { }
    public interface IAppInviteResult : IResult { }
    public class AccessToken { }

    public static class FB
    {
        class Done : IShareResult, IAppInviteResult
        {
            public string Error => null;
            public bool Cancelled => false;
        }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, Action<IShareResult> callback = null)
        {
            Console.WriteLine($"[Facebook] shares {contentURL} \"{contentTitle}\" {contentDescription} {photoURL}");
            callback?.Invoke(new Done());
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, Action<IAppInviteResult> callback = null)
            {
                Console.WriteLine($"[Facebook] sends an invite to {appLinkUrl} {previewImageUrl}");
                callback?.Invoke(new Done());
            }
        }
    }
}
