/*
 * Hides this sprite when the Iron, Hulk or Spider costume activates and shows it again on
 * DeactivateCostume; the Bat and Super events leave it untouched.
 */
using UnityEngine;

public class HideBodyOff : AItem {

	void OnEnable(){
		
		C_LevelControllerOff.ActivateIron += On_Deactivate;
		C_LevelControllerOff.ActivateHulk += On_Deactivate;

		C_LevelControllerOff.ActivateSpider += On_Deactivate;

		C_LevelControllerOff.DeactivateCostume += On_Activate;
	}
	
	void OnDisable(){
		
		C_LevelControllerOff.ActivateIron -= On_Deactivate;
		C_LevelControllerOff.ActivateHulk -= On_Deactivate;

		C_LevelControllerOff.ActivateSpider -= On_Deactivate;

		C_LevelControllerOff.DeactivateCostume -= On_Activate;

	}
}
