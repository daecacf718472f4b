/*
 * Scene singleton that gives other code an inspector-set bundleIdentifier string through Instance.
 */
using UnityEngine;

public class BundleIdentificator : MonoBehaviour
{
    public static BundleIdentificator Instance;

    public string bundleIdentifier;

    private void OnEnable()
    {
        Instance = this;
    }
}
