/*
 * Calls the Move it inherits from AObsticle once every frame.
 */
using UnityEngine;

public class EagleController : AObsticle {
    
    public void Update () {
        Move();
    }
}
