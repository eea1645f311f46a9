// Stand-in for the analytics component (no analytics service): LogScreen writes the screen view.
using System;

public class GoogleAnalyticsV4 : UnityEngine.MonoBehaviour
{
    public void LogScreen(string title) { Console.WriteLine("Screen view: " + title); }
}
