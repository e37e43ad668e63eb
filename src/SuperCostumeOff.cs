/*
 * Shows this sprite on ActivateSuper and hides it on DeactivateCostume, listening only while
 * enabled.
 */
using UnityEngine;

public class SuperCostumeOff : AItem {
	
	void OnEnable(){
		
		C_LevelControllerOff.ActivateSuper += On_Activate;
		C_LevelControllerOff.DeactivateCostume += On_Deactivate;
	}
	
	void OnDisable(){
		
		C_LevelControllerOff.ActivateSuper -= On_Activate;
		C_LevelControllerOff.DeactivateCostume -= On_Deactivate;
		
	}
}
