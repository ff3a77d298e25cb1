using UnityEngine;

public class mt10_flight : MonoBehaviour
{
	// Above 0 once the boss plane is down.
	public float boss_crash;
}
