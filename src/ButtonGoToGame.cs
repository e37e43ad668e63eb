/*
 * Opens the app store page for BundleID on the device and logs an analytics event naming that id.
 */
using UnityEngine;
using OBTAVEL_Prototype;
using OBTAVEL_Prototype.UI;
using DG.Tweening;

public class ButtonGoToGame : MonoBehaviour
{
    public string BundleID;


    public void ContinueButton()
    {
        Application.OpenURL("market://details?id=" + BundleID);
        GoogleAnalytics.Instance.LogEvent("OpenURL: " + BundleID, "MoreGames", string.Empty, 0);
    }
}
