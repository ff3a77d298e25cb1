/*
 * An empty component: no state, and no Awake, Start or Update.
 */
using UnityEngine;

public class localization : MonoBehaviour
{
}
