/*
 * Shows this sprite on ActivateHulk and hides it on DeactivateCostume, listening only while
 * enabled.
 */
using UnityEngine;

public class HulkCostumeOff : AItem {
	
	
	void OnEnable(){
		
		C_LevelControllerOff.ActivateHulk += On_Activate;
		C_LevelControllerOff.DeactivateCostume += On_Deactivate;
	}
	
	void OnDisable(){
		
		C_LevelControllerOff.ActivateHulk -= On_Activate;
		C_LevelControllerOff.DeactivateCostume -= On_Deactivate;
		
	}
}
