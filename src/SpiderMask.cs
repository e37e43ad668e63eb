/// <summary>
/// Shows this sprite when either a drop onto the head slot or a tap raises ActivateSpiderMask.
/// </summary>
public class SpiderMask : ItemListener
{
    private void OnEnable()
    {
        DropPesonResiver.ActivateSpiderMask += On_Activate;
        TapablePers.ActivateSpiderMask += On_Activate;
    }

    private void OnDisable()
    {
        DropPesonResiver.ActivateSpiderMask -= On_Activate;
        TapablePers.ActivateSpiderMask -= On_Activate;
    }
}
