/*
 * A MonoBehaviour with nothing in it, so it runs no code.
 */
using UnityEngine;

public class instance_content : MonoBehaviour
{
}
