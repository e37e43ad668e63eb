/*
 * Declares an obstacle type that adds nothing beyond the AObsticle base.
 */
using UnityEngine;

public class BucklerController : AObsticle
{

}
