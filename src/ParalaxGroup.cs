/*
 * Holds an inspector-assigned array of parallax plans as one group.
 */
using UnityEngine;

public class ParalaxGroup : MonoBehaviour
{
    public ParalaxPlan[] Paralaxers;
}
