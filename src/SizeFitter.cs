/*
 * UpdateSize treats each active child as a box centred on its localPosition with its sizeDelta,
 * merges the boxes, and sets this object's sizeDelta to the merged width and height without moving
 * it. With no active child the size is left unchanged.
 */
using UnityEngine;

/// <summary>
/// Resizes its RectTransform to the box around its active children.
/// </summary>
public class SizeFitter : MonoBehaviour
{
    public void UpdateSize()
    {
        bool hasActiveChild = false;
        Vector2 min = Vector2.zero;
        Vector2 max = Vector2.zero;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            RectTransform childRect = child.GetComponent<RectTransform>();
            Vector2 center = child.localPosition;
            Vector2 half = childRect.sizeDelta / 2f;
            Vector2 childMin = center - half;
            Vector2 childMax = center + half;
            // Example: children at (0,0) and (20,0), each of size (10,10), give min (-5,-5), max
            // (25,5) and size (30,10).
            if (!hasActiveChild)
            {
                min = childMin;
                max = childMax;
                hasActiveChild = true;
            }
            else
            {
                min = new Vector2(Mathf.Min(min.x, childMin.x), Mathf.Min(min.y, childMin.y));
                max = new Vector2(Mathf.Max(max.x, childMax.x), Mathf.Max(max.y, childMax.y));
            }
        }
        if (hasActiveChild)
        {
            GetComponent<RectTransform>().sizeDelta = max - min;
        }
    }
}
