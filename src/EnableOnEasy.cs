/*
 * On start, enables the assigned component only when the game is set to easy, and disables it
 * otherwise.
 */
using UnityEngine;

public class EnableOnEasy : MonoBehaviour
{

    public Behaviour compo;

    // Use this for initialization
    void Start()
    {
        var result = false;
        // With no GameplayManager present the component ends up disabled.
        if (GameplayManager.Instance != null)
        {
            if (GameplayManager.Instance.Parameters.EasyGame)
                result = true;
        }

        if(compo)
            compo.enabled = result;
    }


}
