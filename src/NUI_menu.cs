/*
 * An empty component: no fields or methods, so it adds no behaviour.
 */
using UnityEngine;

public class NUI_menu : MonoBehaviour
{
}
