using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of positions that also remembers the last point added and the last removed.
/// </summary>
class PointMap
{
    // Last added point
    public Vector3 lastAdded;

    // Last removed point
    public Vector3 lastRemoved;

    private List<Vector3> points = new List<Vector3>();

    /// <summary>
    /// Add a point to the map
    /// </summary>
    public void Add(Vector3 pos)
    {
        points.Add(pos);
        lastAdded = pos;
    }

    /// <summary>
    /// Remove a set position from the map
    /// </summary>
    public void Remove(Vector3 pos)
    {
        // Only the first equal point is removed; lastRemoved is set even if none matched.
        points.Remove(pos);
        lastRemoved = pos;
    }

    /// <summary>
    /// Clears the map
    /// Resets the last added point and stores the last point of the map as the last removed one
    /// </summary>
    public void Clear()
    {
        lastAdded = Vector3.zero;
        // On an empty map lastRemoved becomes zero.
        lastRemoved = points.Count > 0 ? points[points.Count - 1] : Vector3.zero;
        points.Clear();
    }

    /// <summary>
    /// Returns a list of the map
    /// </summary>
    public List<Vector3> Get()
    {
        // Returns the live list, so changes made by callers affect the map.
        return points;
    }
}
