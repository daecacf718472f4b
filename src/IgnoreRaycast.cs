/*
 * Canvas raycast filter: when IsBlocking is false, pointer raycasts pass through this element.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class IgnoreRaycast : MonoBehaviour, ICanvasRaycastFilter 
{
    public bool IsBlocking=true;

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        return IsBlocking;
    }
}
