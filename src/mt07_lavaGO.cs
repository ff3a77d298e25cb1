/*
 * Sways the object along local x on a sine wave with a random phase and speed, and scrolls its
 * texture by world position.
 */
using UnityEngine;

public class mt07_lavaGO : MonoBehaviour
{
	float phase;

	internal float hold_affect = 0;
	float offset = 0;
	
	MeshRenderer MR;
	float speed = 1;

	void Start () {
		MR = GetComponent<MeshRenderer>();
		phase = Random.Range(0F, 1F);
		speed = Random.Range(0.2f, 0.5f);

	}
	
	void Update () {
		
		// Negative hold_affect drives offset down; while offset is below 0, hold_affect climbs
		// toward 1, pulling offset back to 0.
		if(offset<0){
		hold_affect = Mathf.Clamp(hold_affect + Time.deltaTime*2.5f,-2,1);
		}
		
		offset  = Mathf.Clamp(offset +  hold_affect * Time.deltaTime*2.5f,-10,0);
		phase = Mathf.Repeat(phase + speed * Time.deltaTime, 1f);
		transform.localPosition = new Vector3(Mathf.Sin(phase * 360 * Mathf.Deg2Rad) * 0.35f + Mathf.Abs(transform.localPosition.z*0.1f)+  offset,0,transform.localPosition.z );
				
		// Each coordinate wraps every 5 units, then times 0.2 gives a 0 to 1 offset.
		Vector2 uvOffset = new Vector2(Mathf.Repeat(-transform.position.z, 5),  Mathf.Repeat(transform.position.x, 5)) * 0.2f;
		MR.material.SetTextureOffset("_MainTex", uvOffset);
	}
}
