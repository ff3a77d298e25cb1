using UnityEngine;

public class photocam : MonoBehaviour
{
	// The named moment to photograph, held until the photo is taken.
	public string shot_name;

	public void prepare_shot(string name){
		shot_name = name;
	}
}
