/*
 * An empty component type with no fields, methods or messages.
 */
using UnityEngine;

public class hardness_sets : MonoBehaviour
{
}
