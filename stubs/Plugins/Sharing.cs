// Stand-ins for two small plug-ins: FrispGames' ScreenshotSharer (takes the "screenshot" and prints what
// it shares) and GoogleAnalyticsV3 (records each screen name, prints nothing).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FrispGames.Social
{
    public class ScreenshotSharer
    {
        static ScreenshotSharer instance;
        public static ScreenshotSharer Instance() => instance ??= new ScreenshotSharer();

        public IEnumerator PostScreenshot(string title, string message)
        {
            yield return null;
            Console.WriteLine($"[Share] screenshot {Screen.width}x{Screen.height} \"{title}\": {message}");
        }
    }
}

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public static GoogleAnalyticsV3 instance;
    public List<string> screens = new List<string>();

    void Awake()
    {
        if (!instance) instance = this;
    }

    public void LogScreen(string title) => screens.Add(title);
}
