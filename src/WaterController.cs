/*
 * An obstacle that uses only what AObsticle provides, adding nothing.
 */
using UnityEngine;
 
public class WaterController : AObsticle {
	
}
