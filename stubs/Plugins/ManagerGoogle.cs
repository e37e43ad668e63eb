// Stands in for the Google ads and billing manager (global MonoBehaviour singleton ManagerGoogle): always the unpaid state, purchases refused.
using System;
using UnityEngine;

public class ManagerGoogle : MonoBehaviour
{
    static ManagerGoogle instance;

    /// <summary>The one manager; made on first use (kept across scenes) when the host placed none.</summary>
    public static ManagerGoogle Instance
    {
        get
        {
            if (instance == null)
            {
                var go = new GameObject("ManagerGoogle");
                instance = go.AddComponent<ManagerGoogle>();
                DontDestroyOnLoad(go);
            }
            return instance;
        }
    }

    /// <summary>Raised with false when ads are switched off by a purchase. The stand-in never raises it.</summary>
    public static event Action<bool> OnAdsEnabled;

    void Awake()
    {
        if (instance == null) instance = this;
    }

    /// <summary>True: ads on, nothing bought. Always, whatever was stored or set.</summary>
    public bool IsAdmobEnabled() => true;

    /// <summary>Any purchase is refused: nothing is bought, and OnAdsEnabled is not raised.</summary>
    public bool Purchase(string productId)
    {
        Engine.Print("billing: purchase refused: " + productId);
        return false;
    }
}
