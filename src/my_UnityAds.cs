/*
 * Declares an empty component with no members or behaviour of its own.
 */
using UnityEngine;

public class my_UnityAds : MonoBehaviour
{
}
