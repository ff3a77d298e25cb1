/*
 * An empty MonoBehaviour; it carries no state and does no frame work.
 */
using UnityEngine;

public class gas_system : MonoBehaviour
{
}
