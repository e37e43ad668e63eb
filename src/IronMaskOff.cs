/*
 * Shows this sprite on ActivateIronMask and hides it on DeactivateMask, listening only while
 * enabled.
 */
using UnityEngine;

public class IronMaskOff : AItem {
	
	void OnEnable(){
		
		C_LevelControllerOff.ActivateIronMask += On_Activate;
		C_LevelControllerOff.DeactivateMask += On_Deactivate;
	}
	
	void OnDisable(){
		
		C_LevelControllerOff.ActivateIronMask -= On_Activate;
		C_LevelControllerOff.DeactivateMask -= On_Deactivate;
		
	}
}
