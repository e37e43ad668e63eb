/// <summary>
/// Shows this sprite when either a drop onto the head slot or a tap raises ActivateHulkMask.
/// </summary>
public class HulkMask : ItemListener
{
    private void OnEnable()
    {
        DropPesonResiver.ActivateHulkMask += On_Activate;
        TapablePers.ActivateHulkMask += On_Activate;
    }

    private void OnDisable()
    {
        DropPesonResiver.ActivateHulkMask -= On_Activate;
        TapablePers.ActivateHulkMask -= On_Activate;
    }
}
