using UnityEngine;

public class pool : MonoBehaviour
{
	public Transform plane_shot_root;
	public Transform hit_root;
	public Transform bang_root;

	public void add_hit_obstacle(Vector3 pos){
		show(hit_root, pos);
	}

	public void add_bang(Vector3 pos, bool sound, bool big){
		show(bang_root, pos);
	}

	// The first child has waited longest, so it is taken and moved to the end.
	void show(Transform root, Vector3 pos){
		Transform fx = root.GetChild(0);
		fx.SetAsLastSibling();
		fx.position = pos;
		fx.gameObject.SetActive(true);
	}
}
