/*
 * Arrow obstacle that adds nothing to the AObsticle base.
 */
using UnityEngine;
using DG.Tweening;

public class ArrowController : AObsticle
{
}
