/*
 * Activates the target when inactive in the hierarchy, otherwise deactivates it.
 */
using UnityEngine;

public class ToggleGameObject : MonoBehaviour {
	public GameObject target;

	public void toggleGameobject(){
		target.gameObject.SetActive (!target.gameObject.activeInHierarchy);
	}
}
