/// <summary>
/// Shows this sprite when either a drop onto the head slot or a tap raises ActivateIronMask.
/// </summary>
public class IronMask : ItemListener
{
    private void OnEnable()
    {
        DropPesonResiver.ActivateIronMask += On_Activate;
        TapablePers.ActivateIronMask += On_Activate;
    }

    private void OnDisable()
    {
        DropPesonResiver.ActivateIronMask -= On_Activate;
        TapablePers.ActivateIronMask -= On_Activate;
    }
}
