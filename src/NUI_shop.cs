/*
 * Holds nothing and does nothing; only a component type with an empty body.
 */
using UnityEngine;

public class NUI_shop : MonoBehaviour
{
}
