/*
 * Maps a value linearly between ranges: 5 in 0–10 maps to 150 in 100–200.
 */
using UnityEngine;

public struct Mathf2
{
    public static float MapValue(float baseValue, float baseMin, float baseMax, float targetMin, float targetMax)
    {
        return ((baseValue - baseMin) / (baseMax - baseMin)) * (targetMax - targetMin) + targetMin;
    }

}
