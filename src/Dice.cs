/*
 * Thin wrappers over UnityEngine.Random, plus a success roll.
 */
using UnityEngine;

public static class Dice
{
    public static bool Roll(float faces, float valueSuccess)
    {
        // The int overload excludes its max, so faces 6 rolls 0 to 5; valueSuccess 2 succeeds on
        // 0, 1 or 2, a 3-in-6 chance.
        float result = Range(0, (int)faces);
        if (valueSuccess >= result)
            return true;
        return false;
    }

    public static float Range(float min, float max)
    {
        return UnityEngine.Random.Range(min, max);
    }

    public static int Range(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }

    public static float value
    {
        get
        {
            return UnityEngine.Random.value;
        }
    }
}
