/*
 * Scene singleton that gives other code a single RenderingData instance through Instance.
 */
using UnityEngine;

public class RenderingReference : MonoBehaviour
{
    public static RenderingReference Instance;

    public RenderingData RenderingData = new RenderingData();

    private void OnEnable()
    {
        Instance = this;
    }
}
