/*
 * Switches sprites on and off in response to static dressing events raised by DropPesonResiver and
 * TapablePers. HideItem turns its cached sprite off and ItemListener turns it on. Each costume
 * subclass hooks the inherited On_Activate to its own pair of events in OnEnable and unhooks it in
 * OnDisable, so only enabled objects react. The sprite is cached in Start, so a handler expects
 * Start to have run before its event arrives.
 */
using UnityEngine;

public class HideItem : MonoBehaviour
{
    private SpriteRenderer sprite;

    // Use this for initialization
    private void Start()
    {
        sprite = gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// HideBody and HideHead pass this as their event handler; it only stops rendering and leaves
    /// the GameObject active.
    /// </summary>
    protected void On_Deactivate()
    {
        sprite.enabled = false;
    }
}

public abstract class ItemListener : MonoBehaviour
{
    private SpriteRenderer sprite;

    // Use this for initialization
    private void Start()
    {
        sprite = gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Every costume and mask subclass uses this as its handler; showing a sprite that is already
    /// shown changes nothing.
    /// </summary>
    protected void On_Activate()
    {
        sprite.enabled = true;
    }
}

/// <summary>
/// Listens for the bat costume from both drop and tap; the super, spider, iron and hulk classes
/// below repeat the same pattern.
/// </summary>
public class BatCostume : ItemListener
{
    private void OnEnable()
    {
        DropPesonResiver.ActivateBat += On_Activate;
        TapablePers.ActivateBat += On_Activate;
    }

    private void OnDisable()
    {
        DropPesonResiver.ActivateBat -= On_Activate;
        TapablePers.ActivateBat -= On_Activate;
    }
}

public class HulkCostume : ItemListener
{
    private void OnEnable()
    {
        DropPesonResiver.ActivateHulk += On_Activate;
        TapablePers.ActivateHulk += On_Activate;
    }

    private void OnDisable()
    {
        DropPesonResiver.ActivateHulk -= On_Activate;
        TapablePers.ActivateHulk -= On_Activate;
    }
}

public class IronCostume : ItemListener
{
    private void OnEnable()
    {
        DropPesonResiver.ActivateIron += On_Activate;
        TapablePers.ActivateIron += On_Activate;
    }

    private void OnDisable()
    {
        DropPesonResiver.ActivateIron -= On_Activate;
        TapablePers.ActivateIron -= On_Activate;
    }
}

public class SpiderCostume : ItemListener
{
    private void OnEnable()
    {
        DropPesonResiver.ActivateSpider += On_Activate;
        TapablePers.ActivateSpider += On_Activate;
    }

    private void OnDisable()
    {
        DropPesonResiver.ActivateSpider -= On_Activate;
        TapablePers.ActivateSpider -= On_Activate;
    }
}

public class SuperCostume : ItemListener
{
    private void OnEnable()
    {
        DropPesonResiver.ActivateSuper += On_Activate;
        TapablePers.ActivateSuper += On_Activate;
    }

    private void OnDisable()
    {
        DropPesonResiver.ActivateSuper -= On_Activate;
        TapablePers.ActivateSuper -= On_Activate;
    }
}
