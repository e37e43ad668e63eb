/// <summary>
/// Shows this sprite when either a drop or a tap raises the bat-mask activation event.
/// </summary>
public class BatMask : ItemListener
{
    private void OnEnable()
    {
        DropPesonResiver.ActivateBatMask += On_Activate;
        TapablePers.ActivateBatMask += On_Activate;
    }

    private void OnDisable()
    {
        DropPesonResiver.ActivateBatMask -= On_Activate;
        TapablePers.ActivateBatMask -= On_Activate;
    }
}
