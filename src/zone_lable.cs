/*
 * A MonoBehaviour with an empty body and no state.
 */
using UnityEngine;

public class zone_lable : MonoBehaviour
{
}
