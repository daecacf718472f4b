/*
 * Forwards a tooltip's read-next action to the intro scene canvas.
 */
using UnityEngine;

public class IntroTooltip : MonoBehaviour {

	public void ReadNextMessage()
	{
        IntroSceneCanvas.Instance.ReadNextMessage();
	}
}
