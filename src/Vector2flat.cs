/*
 * Serializable x and z pair for editing horizontal offsets; flatten copies a Vector2's y into z.
 */
using System;
using UnityEngine;

[Serializable]
public class Vector2flat
{
    public float x;
    public float z;

    public Vector2flat(float x, float z)
    {
        this.x = x;
        this.z = z;
    }

    public Vector2flat flatten(Vector2 from)
    {
        return new Vector2flat(from.x, from.y);
    }
}
