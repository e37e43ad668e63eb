/*
 * Shows this sprite when ActivateBatMask fires and hides it on DeactivateMask, subscribing only
 * while enabled.
 */
using UnityEngine;

public class BatMaskOff : AItem {
	
	
	void OnEnable(){
		
		C_LevelControllerOff.ActivateBatMask += On_Activate;
		C_LevelControllerOff.DeactivateMask += On_Deactivate;
	}
	
	void OnDisable(){
		
		C_LevelControllerOff.ActivateBatMask -= On_Activate;
		C_LevelControllerOff.DeactivateMask -= On_Deactivate;
		
	}

}
