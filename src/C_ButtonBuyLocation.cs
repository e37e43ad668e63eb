/*
 * Shows or hides a buy button and sets the level's bought state from the ads flag that
 * ManagerGoogle reports. Awake sets the bought state from the current flag. Start sets the
 * button's visibility, subscribes to flag changes and to the star and intro events, and hides the
 * button again if the level is already active. OnDestroy removes the same four subscriptions. A
 * click opens panelBuy.
 */
using UnityEngine;

public class C_ButtonBuyLocation : MonoBehaviour
{
    public delegate void Callback();
    public static event Callback OnButtonBuyLocationClicked, LocationBuySuccesfull, LocationCancelledSuccesfull;

    public PanelBuy panelBuy;

    private void Awake()
    {
        // Awake runs before any Start in the scene, so levelBought is already set when other
        // scripts start.
        OpenOrCloseLocation(ManagerGoogle.Instance.IsAdmobEnabled());
    }

    private void Start()
    {
        EnableDisableButton(ManagerGoogle.Instance.IsAdmobEnabled());
        ManagerGoogle.OnAdsEnabled += EnableDisableButton;
        ManagerGoogle.OnAdsEnabled += OpenOrCloseLocation;
        StarsController.AllStarsInPosition += DisableButton;
        IntroController.EnableButtonBuy += EnableButton;

        // This check runs after the visibility from the ads flag is applied, so an activated level
        // keeps the button hidden even when ads are on.
        if (C_Game_Controller.Instance.levelActivated == true) DisableButton();
    }

    private void OnDestroy()
    {
        // Static events hold references to this instance, so without these removals a destroyed
        // button would still receive calls.
        ManagerGoogle.OnAdsEnabled -= EnableDisableButton;
        ManagerGoogle.OnAdsEnabled -= OpenOrCloseLocation;
        StarsController.AllStarsInPosition -= DisableButton;
        IntroController.EnableButtonBuy -= EnableButton;
    }

    /// <summary>
    /// Unity sends OnMouseDown only when the click lands on this object's collider.
    /// </summary>
    private void OnMouseDown()
    {
        panelBuy.ShowPannel(true, true);
    }

    private void DisableButton()
    {
        gameObject.SetActive(false);
    }

    private void EnableButton()
    {
        gameObject.SetActive(true);
    }

    private void EnableDisableButton(bool res)
    {
        gameObject.SetActive(res);
    }

    private void OpenOrCloseLocation(bool res)
    {
        // A false flag marks the location as bought, applies costume visuals with 0.7f and false,
        // and raises LocationBuySuccesfull. A true flag reverses this with 0f and true and raises
        // LocationCancelledSuccesfull.
        if (res == false)
        {
            C_Game_Controller.Instance.levelBought = true;
            C_Game_Controller.Instance.ChangeVisualizationOfAllCostumesStuff(0.7f, false);

            if (LocationBuySuccesfull != null) LocationBuySuccesfull();
        }
        else
        {
            C_Game_Controller.Instance.levelBought = false;
            C_Game_Controller.Instance.ChangeVisualizationOfAllCostumesStuff(0f, true);

            if (LocationCancelledSuccesfull != null) LocationCancelledSuccesfull();
        }
    }
}
