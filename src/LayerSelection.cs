/*
 * On start, puts this object's Renderer into the sorting layer named LayerName.
 */
using UnityEngine;

[RequireComponent (typeof (Renderer))]

public class LayerSelection : MonoBehaviour {

    public string LayerName="Default";

	// Use this for initialization
	void Start () 
    {
        this.GetComponent<Renderer>().sortingLayerName = LayerName;
	
	}
}
