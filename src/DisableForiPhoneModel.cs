/*
 * Empty component with no members, so it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisableForiPhoneModel : MonoBehaviour
{
}
