/*
 * A component with an empty body, so adding it changes nothing.
 */
using UnityEngine;

public class _save_load : MonoBehaviour
{
}
