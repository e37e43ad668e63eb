/// <summary>
/// Hides this sprite whenever a drop or tap raises HideBody for a body-covering costume.
/// </summary>
public class HideBody : HideItem
{
    private void OnEnable()
    {
        DropPesonResiver.HideBody += On_Deactivate;
        TapablePers.HideBody += On_Deactivate;
    }

    private void OnDisable()
    {
        DropPesonResiver.HideBody -= On_Deactivate;
        TapablePers.HideBody -= On_Deactivate;
    }
}
