/*
 * Declares an obstacle type that adds nothing to the AObsticle base.
 */
using UnityEngine;

public class BattaryController : AObsticle
{

}
