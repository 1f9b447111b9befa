using UnityEngine;

/// <summary>
/// The flags combine bitwise. A point on or beyond an edge gets its flag, so a point at (xMin, yMin)
/// gives LEFT|TOP = 5 and any point inside gives 0.
/// </summary>
static class BoundsCheck
{

    public static readonly int TOP = 1;
    public static readonly int BOTTOM = 2;
    public static readonly int LEFT = 4;
    public static readonly int RIGHT = 8;

    public static int Check(Vector2 point, Rect bounds)
    {
        int mask = 0;
        if (point.x <= bounds.xMin) mask |= LEFT;
        if (point.x >= bounds.xMax) mask |= RIGHT;
        if (point.y <= bounds.yMin) mask |= TOP;
        if (point.y >= bounds.yMax) mask |= BOTTOM;
        return mask;
    }
}
