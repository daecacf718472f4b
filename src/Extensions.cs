/*
 * Drops the z component of a Vector3 and keeps x and y.
 */
using UnityEngine;

public static class Extensions
{
    public static Vector2 ToVector2(this Vector3 v)
    {
        return new Vector2(v.x, v.y);

    }

}
