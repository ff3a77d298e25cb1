/*
 * No fields or methods: an empty MonoBehaviour type with no behaviour.
 */
using UnityEngine;

public class analytic : MonoBehaviour
{
}
