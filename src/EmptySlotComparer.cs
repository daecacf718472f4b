/*
 * Sorts EmptySlot objects, either by grid indices (row first, then column) or by anchored screen
 * position. The two positional comparers count slots within 100 units of each other as equal, so
 * they group nearby slots instead of ranking them exactly.
 */
using System.Collections.Generic;

/// <summary>
/// Comparer compariing the slots depending on the x/y positions
/// </summary>
public class EmptySlotComparer : IComparer<EmptySlot>
{
    public int Compare(EmptySlot x, EmptySlot y)
    {
        // Row-major order: a slot at (x=3, y=1) sorts before one at (x=0, y=2), because Y is
        // compared first.
        int compareYResult = x.IndexY.CompareTo(y.IndexY);
        if (compareYResult == 0)
            return x.IndexX.CompareTo(y.IndexX);
        else
            return compareYResult;
    }
}

/// <summary>
/// Comparer comparing the x positions
/// </summary>
public class EmptySlotComparerX : IComparer<EmptySlot>
{
    public int Compare(EmptySlot x, EmptySlot y)
    {
        float interval = 100;
        // A larger x sorts first. For example, with x at 50 and y at 300, diff is 250, which is
        // over 100, so the result is 1 and y is placed before x.
        float diff = y.RectTransform.anchoredPosition.x - x.RectTransform.anchoredPosition.x;
        if (diff > interval)
        {
            return 1;
        }
        if (diff < -interval)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
}

/// <summary>
/// Comparer comparing the y positions
/// </summary>
public class EmptySlotComparerY : IComparer<EmptySlot>
{
    public int Compare(EmptySlot x, EmptySlot y)
    {
        float interval = 100;
        // Works the same way on y: higher slots sort first, and gaps of 100 or less count as
        // equal.
        float diff = y.RectTransform.anchoredPosition.y - x.RectTransform.anchoredPosition.y;
        if (diff > interval)
        {
            return 1;
        }
        if (diff < -interval)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
}
