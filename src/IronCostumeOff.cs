/*
 * Shows this sprite on ActivateIron and hides it on DeactivateCostume, listening only while
 * enabled.
 */
using UnityEngine;

public class IronCostumeOff : AItem {
	
	void OnEnable(){
		
		C_LevelControllerOff.ActivateIron += On_Activate;
		C_LevelControllerOff.DeactivateCostume += On_Deactivate;
	}
	
	void OnDisable(){
		
		C_LevelControllerOff.ActivateIron -= On_Activate;
		C_LevelControllerOff.DeactivateCostume -= On_Deactivate;
		
	}
}
