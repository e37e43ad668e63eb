/*
 * Hides this sprite whenever any of the five costume Activate events fires and shows it again on
 * DeactivateCostume. Several events may fire in a row; repeat calls just set enabled to false
 * again.
 */
using UnityEngine;

public class HideDressOff : AItem {
	
	void OnEnable(){
		
		C_LevelControllerOff.ActivateBat += On_Deactivate;
		C_LevelControllerOff.ActivateIron += On_Deactivate;
		C_LevelControllerOff.ActivateHulk += On_Deactivate;
		
		C_LevelControllerOff.ActivateSpider += On_Deactivate;
		C_LevelControllerOff.ActivateSuper += On_Deactivate;
		
		C_LevelControllerOff.DeactivateCostume += On_Activate;
	}
	
	void OnDisable(){
		
		C_LevelControllerOff.ActivateBat -= On_Deactivate;
		C_LevelControllerOff.ActivateIron -= On_Deactivate;
		C_LevelControllerOff.ActivateHulk -= On_Deactivate;
		
		C_LevelControllerOff.ActivateSpider -= On_Deactivate;
		C_LevelControllerOff.ActivateSuper -= On_Deactivate;

		C_LevelControllerOff.DeactivateCostume -= On_Activate;
		
	}
}
