using System;
using UnityEngine;

[Serializable]
public class Line
{
    public Vector2 PointA;
    public Vector2 PointB;

    /// <summary>
    /// Slope read from the points; 0 when both points share x.
    /// </summary>
    public float A
    {
        get
        {
            float dx = PointB.x - PointA.x;
            if (dx == 0)
            {
                return 0;
            }
            return (PointB.y - PointA.y) / dx;
        }
    }

    public Line(Vector2 a, Vector2 b)
    {
        PointA = a;
        PointB = b;
    }

    /// <summary>
    /// The line through point that runs parallel to the given line.
    /// </summary>
    public Line(Vector2 point, Line parallel)
    {
        PointA = point;
        PointB = point + (parallel.PointB - parallel.PointA);
    }

    /// <summary>
    /// Works on the two points of each line, so vertical lines are handled. Parallel lines have no
    /// intersection and give non-finite coordinates.
    /// </summary>
    public Vector2 Intersection(Line other)
    {
        float x1 = PointA.x, y1 = PointA.y, x2 = PointB.x, y2 = PointB.y;
        float x3 = other.PointA.x, y3 = other.PointA.y, x4 = other.PointB.x, y4 = other.PointB.y;

        float denominator = (x1 - x2) * (y3 - y4) - (y1 - y2) * (x3 - x4);
        float cross12 = x1 * y2 - y1 * x2;
        float cross34 = x3 * y4 - y3 * x4;

        float x = (cross12 * (x3 - x4) - (x1 - x2) * cross34) / denominator;
        float y = (cross12 * (y3 - y4) - (y1 - y2) * cross34) / denominator;
        return new Vector2(x, y);
    }
}
