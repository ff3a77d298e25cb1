using UnityEngine;

public class player : MonoBehaviour
{
	public Transform HeroBikeT;
	public int lvl_plane = 1;
	public bool temp_hotkeys;
	public bool enable_sound = true;

	// The best score, as Score encodes it.
	public string max_score;

	public int get_lvl_plane(){
		return lvl_plane;
	}
}
