/*
 * An empty component; it has no members and answers no messages.
 */
using UnityEngine;

public class my_camera : MonoBehaviour
{
}
