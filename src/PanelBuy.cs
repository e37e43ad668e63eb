/*
 * The dialog that sells the full version (the AllFight location). ShowPannel opens or closes the
 * panel and raises panelShow (the Intro's costumes take no taps while it is open). Buy asks the
 * billing (ManagerGoogle) for the purchase, which is refused, and closes the panel.
 */
using System;
using OBTAVEL_Prototype;
using UnityEngine;

public class PanelBuy : MonoBehaviour
{
    public static event Action<bool> panelShow;

    public GameObject panel;
    public string productId = "full_version";

    /// <summary>animated changes nothing here.</summary>
    public void ShowPannel(bool show, bool animated)
    {
        panel.SetActive(show);
        if (panelShow != null) panelShow(show);
    }

    public void Buy()
    {
        // A purchase that went through would be announced by ManagerGoogle.OnAdsEnabled(false).
        ManagerGoogle.Instance.Purchase(productId);
        ShowPannel(false, false);
    }

    /// <summary>A button on the panel: Buy when buy is set, otherwise Close.</summary>
    public class PanelButton : ButtonClickHandler
    {
        public PanelBuy owner;
        public bool buy;

        protected override void OnButtonCLick()
        {
            if (buy) owner.Buy();
            else owner.ShowPannel(false, false);
        }
    }
}
