/*
 * Shows this sprite on ActivateHulkMask and hides it on DeactivateMask, listening only while
 * enabled.
 */
using UnityEngine;

public class HulkMaskOff : AItem {
	
	
	void OnEnable(){
		
		C_LevelControllerOff.ActivateHulkMask += On_Activate;
		C_LevelControllerOff.DeactivateMask += On_Deactivate;
	}
	
	void OnDisable(){
		
		C_LevelControllerOff.ActivateHulkMask -= On_Activate;
		C_LevelControllerOff.DeactivateMask -= On_Deactivate;
		
	}

}
