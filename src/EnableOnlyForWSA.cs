using UnityEngine;

public class EnableOnlyForWSA : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Always deactivates; there is no platform check here.
        gameObject.SetActive(false);
    }
}
