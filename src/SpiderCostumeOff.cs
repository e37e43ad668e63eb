/*
 * Shows this sprite on ActivateSpider and hides it on DeactivateCostume; handlers are attached
 * only while enabled.
 */
using UnityEngine;

public class SpiderCostumeOff : AItem {
	
	void OnEnable(){
		
		C_LevelControllerOff.ActivateSpider += On_Activate;
		C_LevelControllerOff.DeactivateCostume += On_Deactivate;
	}
	
	void OnDisable(){
		
		C_LevelControllerOff.ActivateSpider -= On_Activate;
		C_LevelControllerOff.DeactivateCostume -= On_Deactivate;
		
	}
}
