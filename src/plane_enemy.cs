/*
 * Runs an enemy plane whose engines the player shoots down, and a turret that aims at and fires on
 * the player's bike. OnEnable resets state and sets ammo, cooldown and active engines from the
 * player's plane level. Each frame Update calls control_engines, which raises a turret timer while
 * the plane is in range, aims and fires once that timer passes 3, and counts pooled shots that hit
 * each engine. When no engine is left it runs a death countdown and flags the mission's
 * boss_crash; it also fades the engine loop sound by distance.
 */
using UnityEngine;

public class plane_enemy : MonoBehaviour {
	public AudioSource ASplaneLoop;

	float dead_timer = 1f;

	public float turrel_timer;
	public float turrel_ang;
	public float turrel_ang_go;

	public Transform turrel;
	public Transform canon;

	public bool shot_enable;
	float canon_culldown;
	float canon_max_culldown = 1f;

	int canon_bullets_max = 3;
	int canon_bullets_cur = 3;

	public ParticleSystem canonPS;

	[System.Serializable]
	public class _engine{
		public GameObject EngineObject;
		public Transform vint;

		internal int life;

		public MeshRenderer EngineRenderer;
		public ParticleSystem ExhaustParticles;

		public float hit = 1f; 
	}
	public _engine[] engines;



	void OnEnable(){
		ASplaneLoop.volume = 0f;

		transform.localScale = new Vector3(1, 1, 1);
		transform.eulerAngles = Vector3.zero;	



		// Level picks burst size and pause: level 1 or lower gives 1 bullet and 1.375s, 3 gives 3
		// and 1.35s, 4 gives 4 and 1.375s, 5 and above give 5 and 1.4s.
		canon_max_culldown = 1f;       
		canon_bullets_max = 3;
		if(GameServices.Player){
			int lvl_plane = GameServices.Player.get_lvl_plane();
			if(lvl_plane < 4){
				canon_bullets_max = lvl_plane;
				if(canon_bullets_max < 1){
					canon_bullets_max = 1;
				}
				
				canon_max_culldown = 1.35f;
			}
			
			if(lvl_plane < 2){
				if(canon_bullets_max < 1){
					canon_bullets_max = 1;
				}
				
				canon_max_culldown = 1.375f;
			}
			
			if(lvl_plane >= 4){
				canon_bullets_max = 4;
				canon_max_culldown = 1.375f;
			}

			if(lvl_plane >= 5){
				canon_bullets_max = 5;
				canon_max_culldown = 1.4f;
			}
			
			
			// Indexes engines 0 to 5, so the array needs at least six entries. Level 1 or lower
			// enables only engines 1 and 4, level 2 enables 0, 2, 3 and 5, and level 3 and above
			// enables all six.
			for(int i = 0; i < 6; i++){
				_engine engine = engines[i];
				engine.life = 20;
				engine.hit = 1;
				engine.ExhaustParticles.emissionRate = 0;
				engine.vint.gameObject.SetActive(true);
				
				engine.EngineObject.SetActive(false);
				
				if((i == 0 || i == 5) & lvl_plane > 1){
					engine.EngineObject.SetActive(true);
				}

				if((i == 1 || i == 4) & lvl_plane != 2){
					engine.EngineObject.SetActive(true);
				}
				
				if((i == 3 || i == 2) & lvl_plane > 1){
					engine.EngineObject.SetActive(true);
				}
			}
		}




		// control_engines calls prepare_shot only while dead_timer is exactly 1, so the photo is
		// prepared once.
		dead_timer = 1;

		// At -1 the barrel scale is 0 and stays hidden until the timer passes 3.
		turrel_timer = -1;
		turrel.localEulerAngles = new Vector3(-90, 0, 0);
		turrel_ang = 0;
		turrel_ang_go = -90;

		canon.localScale = new Vector3(1, 0, 1);

		transform.GetChild(0).GetComponent<ParticleSystem>().emissionRate = 0;

		canonPS.Clear();
		canonPS.enableEmission = false;


		canon_culldown = 0;
		canon_bullets_cur = canon_bullets_max;
	}


	
	void Update () {
		ASplaneLoop.pitch = Time.timeScale;

		control_engines();
	}

	void control_engines(){
		string tag_str = "Untagged";

		// Counts as a target only at a low height and within 10 units ahead of the bike on x.
		if(transform.position.y > -0.5f & transform.position.y < 1.05f &
		   transform.position.x - 10 < GameServices.Player.HeroBikeT.position.x & transform.position.x > GameServices.Player.HeroBikeT.position.x){

			tag_str = "ene_target";

			if(shot_enable){
				turrel_timer = Mathf.Clamp(turrel_timer + Time.deltaTime * 5, -1, 4);
			} else {
				// Without shot_enable the timer settles at 2.5 from either side, below the 3
				// needed to extend the barrel.
				if(turrel_timer > 2.5f){
					turrel_timer = Mathf.Clamp(turrel_timer - Time.deltaTime * 5, 2.5f, 4);
				} else {
					turrel_timer = Mathf.Clamp(turrel_timer + Time.deltaTime * 5, -1, 2.5f);
				}
			}
		} else {
			turrel_timer = Mathf.Clamp(turrel_timer - Time.deltaTime * 5, -1, 4);
		}



		// Maps timer 3..4 to 0..1 (e.g. 3.5 gives 0.5). This drives barrel scale, and firing needs
		// exactly 1.
		float turrel_rot_timer_clamp = Mathf.Clamp01(turrel_timer - 3);

		turrel_ang = 0;
		if(turrel_rot_timer_clamp > 0){
			turrel_ang = Mathf.Atan2(turrel.position.x - GameServices.Player.HeroBikeT.position.x, turrel.position.z - GameServices.Player.HeroBikeT.position.z) * Mathf.Rad2Deg - 90;
		}



		int engines_count = 0;

		foreach(_engine engine in engines){
			if(engine.EngineObject.activeSelf & engine.vint.gameObject.activeSelf){
				engine.vint.tag = tag_str;
				engine.vint.localEulerAngles = new Vector3(0, -90, Mathf.Repeat(Time.time * 1000, 360));
				
				if(engine.hit > 1){
					engine.hit -= Time.deltaTime * 35;
					if(engine.hit < 1){
						engine.hit = 1;
					}
				}
				
				if(tag_str == "ene_target"){
					foreach(Transform shot in GameServices.POOL.plane_shot_root){
						if(shot.gameObject.activeSelf){
							if(GameServices.Player.temp_hotkeys & Input.GetKeyDown(KeyCode.Backspace)){
								engine.life = 0;
								engine.hit = 10;
								shot.gameObject.SetActive(false);
								GameServices.POOL.add_hit_obstacle(engine.EngineObject.transform.position);
							}
							
							// Hit test in the x-z plane with a 0.5 x offset; each hit costs 1 of
							// 20 life and raises pitch 0.05 per lost point (life 19 gives 1.05).
							if((new Vector2(engine.EngineObject.transform.position.x - shot.position.x - 0.5f, 
							                engine.EngineObject.transform.position.z - shot.position.z)).magnitude < 0.8f){
								engine.hit = 10;
								shot.gameObject.SetActive(false);
								engine.life --;
								GameServices.AudioRef.play_speed(GameServices.AudioRef.PLANE.ene_hit, 1 + (20 - engine.life) *0.05f);
								GameServices.POOL.add_hit_obstacle(engine.EngineObject.transform.position);
							}
						}
					}
				}

				// Turning vint off excludes this engine on later frames, so score and explosion
				// happen once.
				if(engine.life < 1){
					Score.add_cur_score("bang_plane_motor");
					GameServices.POOL.add_bang(engine.EngineObject.transform.position, true, false);
					engine.ExhaustParticles.emissionRate = 25;
					engine.vint.gameObject.SetActive(false);
					engine.hit = 3;
				} else {
					engines_count ++;
				}
				
				// hit is the red tint: 10 on a hit, falling 35 per second back to 1 as a flash.
				engine.EngineRenderer.material.SetColor("_TintColor", new Color(engine.hit, 1, 1));
			}
		}



		if(engines_count == 0){
			if(dead_timer == 1){GameServices.PhotoCamera.prepare_shot("plane");}
			if(dead_timer > 0){
				// Drains over about 3 seconds, then exhaust stops.
				dead_timer -= (Time.deltaTime / 3);
			} else {
				foreach(_engine engine in engines){
					engine.ExhaustParticles.emissionRate = 0;
				}
			}
		} else {
			// Holding the cooldown at 2 while the barrel is retracted delays the first shot.
			if(turrel_rot_timer_clamp < 0.1f){
				canon_culldown = 2;
			}
			canon_culldown -= Time.deltaTime;

			if(canon_culldown < 0 & turrel_rot_timer_clamp == 1){
				// Dropping the timer to 3.5 halves the barrel as recoil; it climbs back to 4 in
				// 0.1s, so shots in a burst come about 0.2s apart.
				turrel_timer = 3.5f;

				canon_bullets_cur --;
				if(canon_bullets_cur <= 0){
					canon_culldown = canon_max_culldown;
					canon_bullets_cur = canon_bullets_max;
				} else {
					canon_culldown = 0.2f;
				}

				canonPS.Emit(1);

				GameServices.AudioRef.play_volume_speed(GameServices.AudioRef.PLANE.ene_shot, 0.85f, 0.5f + Random.Range(0, 0.2f));
			}

			turrel_ang_go = Mathf.Lerp(turrel_ang_go, turrel_ang, Time.deltaTime * 5);
			turrel.localEulerAngles = new Vector3(-90, turrel_ang_go, 0);
			
			canon.localScale = new Vector3(1, turrel_rot_timer_clamp, 1);
		}


		// Set only while boss_crash is 0 or less, so the crash starts once.
		if(engines_count == 0 &
		   GameServices.Levels != null &&
		   GameServices.Levels.current_mission != null &&
		   GameServices.Levels.current_mission.GetComponent<mt10_flight>() != null &&
		   GameServices.Levels.current_mission.GetComponent<mt10_flight>().boss_crash <= 0){
			GameServices.Levels.current_mission.GetComponent<mt10_flight>().boss_crash = 0.01f;
		}


		if(GameServices.cam_root){
			float volume_max = 0;

			if(engines_count > 0 & transform.position.z > -5 & transform.position.z < 5){
				// Volume falls 0.075 per unit of x distance from the camera, e.g. 4 units gives
				// 0.7 and silence from about 13.3 units.
				volume_max = Mathf.Clamp01(1 - Mathf.Abs(transform.position.x - GameServices.cam_root.transform.position.x) * 0.075f);
			}

			if(!GameServices.Player.enable_sound){
				volume_max = 0;
				ASplaneLoop.volume = 0;
			}
			ASplaneLoop.volume = Mathf.Lerp(ASplaneLoop.volume, volume_max, Time.deltaTime * 2);
		}
	}
}
