// Stands in for the Google Analytics wrapper (OBTAVEL_Prototype.GoogleAnalytics singleton): prints each event instead of sending it.
using UnityEngine;

namespace OBTAVEL_Prototype
{
    public class GoogleAnalytics
    {
        static GoogleAnalytics instance;
        public static GoogleAnalytics Instance => instance ??= new GoogleAnalytics();

        public void LogEvent(string category, string action, string label, long value)
            => Engine.Print("analytics: " + category + "/" + action + "/" + label + "/" + value);
    }
}
