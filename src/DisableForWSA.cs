/*
 * Its Start does nothing, so attaching this component has no runtime effect.
 */
using UnityEngine;

public class DisableForWSA : MonoBehaviour
{
    void Start()
    {
    }
}
