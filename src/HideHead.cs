/// <summary>
/// Hides this sprite whenever a drop or tap raises HideHead for a head-covering mask.
/// </summary>
public class HideHead : HideItem
{
    private void OnEnable()
    {
        DropPesonResiver.HideHead += On_Deactivate;
        TapablePers.HideHead += On_Deactivate;
    }

    private void OnDisable()
    {
        DropPesonResiver.HideHead -= On_Deactivate;
        TapablePers.HideHead -= On_Deactivate;
    }
}
