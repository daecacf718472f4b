/*
 * Persistent overlay that shows smoothed frame time, frames per second and screen resolution in
 * the top-left corner.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;

    void Start()
    {
        // Kept across scene loads.
        DontDestroyOnLoad(this);
    }

    void Update()
    {
        // Moving average that moves 10% toward each new frame time; from 0.020 s, a 0.010 s frame
        // gives 0.019 s.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        // The label height is 2% of the screen height, using integer division; 1080 pixels gives
        // 21.
        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = Color.white;
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps {2}x{3})", msec, fps, Screen.currentResolution.width, Screen.currentResolution.height);
        GUI.Label(rect, text, style);
    }
}
