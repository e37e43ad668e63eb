using UnityEngine;

/// <summary>The hero's laser weapon (PersonageHero.Laser); ParticleWeapon does the shooting, only the type is used.</summary>
public class LaserGun : MonoBehaviour
{
}
