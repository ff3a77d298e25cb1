/*
 * An empty component type, with no fields and no methods.
 */
using UnityEngine;

public class zone_progressor : MonoBehaviour
{
}
