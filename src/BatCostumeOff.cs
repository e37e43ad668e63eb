/*
 * Shows this sprite when ActivateBat fires and hides it on DeactivateCostume, subscribing only
 * while enabled.
 */
using UnityEngine;

public class BatCostumeOff : AItem {
	

	void OnEnable(){
		
		C_LevelControllerOff.ActivateBat += On_Activate;
		C_LevelControllerOff.DeactivateCostume += On_Deactivate;
	}
	
	void OnDisable(){
		
		C_LevelControllerOff.ActivateBat -= On_Activate;
		C_LevelControllerOff.DeactivateCostume -= On_Deactivate;
		
	}
}
