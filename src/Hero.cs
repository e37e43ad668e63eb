/*
 * One entry of a hero table: the object that stands for a power.
 */
using System;
using UnityEngine;

namespace GD
{
    [Serializable]
    public class Hero
    {
        public Powers type;
        public GameObject Object;
    }
}
