/*
 * A component holding only the current mission object, set from outside.
 */
using UnityEngine;

public class levels : MonoBehaviour
{
	public GameObject current_mission;
}
