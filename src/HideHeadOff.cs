/*
 * Hides this sprite when the Hulk or Spider mask activates and restores it on DeactivateMask; Iron
 * and Bat mask events don't affect it.
 */
using UnityEngine;

public class HideHeadOff : AItem {
	
	void OnEnable(){
		
		C_LevelControllerOff.ActivateHulkMask += On_Deactivate;
		
		C_LevelControllerOff.ActivateSpiderMask += On_Deactivate;

		C_LevelControllerOff.DeactivateMask += On_Activate;
	}
	
	void OnDisable(){
		
		C_LevelControllerOff.ActivateHulkMask -= On_Deactivate;
		
		C_LevelControllerOff.ActivateSpiderMask -= On_Deactivate;

		C_LevelControllerOff.DeactivateMask -= On_Activate;
		
	}
}
