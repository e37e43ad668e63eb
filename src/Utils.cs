/*
 * Small helpers: a random value of an enum, a copy of an array.
 */
using System;

namespace OBTAVEL_Prototype
{
    public static class Utils
    {
        public static T GetRandomEnum<T>() where T : struct
        {
            Array values = Enum.GetValues(typeof(T));
            return (T)values.GetValue(UnityEngine.Random.Range(0, values.Length));
        }

        public static T[] CopyArray<T>(T[] source)
        {
            return (T[])source.Clone();
        }
    }
}
