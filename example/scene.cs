// Unity's part for the example and the tests: builds the scene as the inspector would fill it in,
// and runs its frames.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class scene
{
	/// <summary>
	/// Seconds per simulated frame; run, down and cannon_shots all advance time in these steps, so
	/// one second is about 200 frames.
	/// </summary>
	public const float step = 0.005f;

	public player player;
	public pool pool;
	public _audio audio;
	public photocam photocam;
	public levels levels;
	public mt10_flight flight;
	public GameObject cam_root;
	public Leaderboards leaderboards;
	public plane_enemy plane;
	public mt07_lavaGO lava;

	/// <summary>
	/// With the stub's SetParent the new node keeps local position zero, so it sits at its parent's
	/// position.
	/// </summary>
	static Transform node(string name, Transform parent){
		Transform t = new GameObject(name).transform;
		t.SetParent(parent);
		return t;
	}

	// The object stays inactive, so nothing wakes before its fields are filled in.
	static T make<T>(string name) where T : Component, new(){
		// Switched off before AddComponent, so Awake and OnEnable wait for the SetActive(true) at
		// the end of the constructor.
		GameObject go = node(name, null).gameObject;
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Children are inactive and named name0, name1 and so on; shoot and the pool pick them by
	/// index.
	/// </summary>
	static Transform group(string name, int count){
		Transform root = node(name, null);
		for(int i = 0; i < count; i++){
			node(name + i, root).gameObject.SetActive(false);
		}
		return root;
	}

	/// <summary>
	/// Host.reset, the play-games instance and the score are cleared first, since they are statics
	/// every scene shares.
	/// </summary>
	public scene(int lvl_plane, RuntimePlatform platform){
		Host.reset();
		GooglePlayGames.PlayGamesPlatform.Instance = null;
		Score.cur_score = 0;
		Application.platform = platform;

		player = make<player>("player");
		player.lvl_plane = lvl_plane;
		player.HeroBikeT = node("bike", null);

		pool = make<pool>("pool");
		pool.plane_shot_root = group("shot", 6);
		pool.hit_root = group("hit", 4);
		pool.bang_root = group("bang", 4);

		audio = make<_audio>("audio");
		audio.PLANE = new _audio._plane{ ene_hit = new AudioClip{ name = "ene_hit" }, ene_shot = new AudioClip{ name = "ene_shot" } };
		audio.AS = audio.gameObject.AddComponent<AudioSource>();

		photocam = make<photocam>("photocam");
		levels = make<levels>("levels");
		levels.current_mission = new GameObject("mission");
		flight = levels.current_mission.AddComponent<mt10_flight>();
		// mission and cam_root are active from the start, so scripts added to them wake at
		// AddComponent.
		cam_root = new GameObject("cam_root");

		leaderboards = make<Leaderboards>("leaderboards");
		leaderboards.leaderboardID_android = "best_ride";

		GameServices services = make<GameServices>("services");
		services.SerializedLevels = levels;
		services.SerializedPlayer = player;
		services.SerializedMenuUi = make<NUI_menu>("menu");
		services._SHOP = make<NUI_shop>("shop");
		services.SerializedInstanceContent = make<instance_content>("content");
		services.SerializedHardnessSettings = make<hardness_sets>("hardness");
		services._POOL = pool;
		services.SerializedZoneLabel = make<zone_lable>("zone_label");
		services.SerializedLocalization = make<localization>("localization");
		services.SerializedGasSystem = make<gas_system>("gas");
		services.SerializedSaveLoad = make<_save_load>("save_load");
		services.SerializedZoneProgressor = make<zone_progressor>("zones");
		services._cam_root = cam_root;
		services.SerializedCameraObject = node("camera", cam_root.transform).gameObject;
		services._cam_root_s = cam_root.AddComponent<my_camera>();
		services.SerializedAudioRef = audio;
		services.SerializedLeaderboard = leaderboards;
		services.SerializedPhotoCamera = photocam;
		services.SerializedAds = make<my_UnityAds>("ads");
		services._ANAL = make<analytic>("analytic");

		plane = make<plane_enemy>("plane");
		plane.transform.position = new Vector3(5, 0.5f, 0);
		plane.ASplaneLoop = plane.gameObject.AddComponent<AudioSource>();
		node("trail", plane.transform).gameObject.AddComponent<ParticleSystem>();
		plane.turrel = node("turrel", plane.transform);
		plane.canon = node("canon", plane.turrel);
		plane.canonPS = plane.canon.gameObject.AddComponent<ParticleSystem>();
		plane.shot_enable = true;
		plane.engines = new plane_enemy._engine[6];
		for(int i = 0; i < 6; i++){
			Transform e = node("engine" + i, plane.transform);
			// Engines sit 1.5 apart along z, centred on the plane: z runs from -3.75 for engine 0
			// to 3.75 for engine 5.
			e.localPosition = new Vector3(0, 0, (i - 2.5f) * 1.5f);
			plane.engines[i] = new plane_enemy._engine{ EngineObject = e.gameObject, vint = node("vint", e),
				EngineRenderer = e.gameObject.AddComponent<MeshRenderer>(), ExhaustParticles = e.gameObject.AddComponent<ParticleSystem>() };
		}

		lava = make<mt07_lavaGO>("lava");
		lava.gameObject.AddComponent<MeshRenderer>();
		lava.transform.localPosition = new Vector3(0, 0, 4);

		// Each one's Awake and OnEnable run here in this order, services first; Start and Update
		// wait for the first Host.frame.
		foreach(MonoBehaviour mb in new MonoBehaviour[]{ services, player, pool, audio, photocam, levels, leaderboards, plane, lava }){
			mb.gameObject.SetActive(true);
		}
	}

	public void run(float seconds){
		// The loop runs while the float sum is under seconds: run(0.4f) gives about 80 frames, and
		// rounding can add one.
		for(float t = 0; t < seconds; t += step){
			Host.frame(step);
		}
	}

	// The bike's shots come from code these scripts do not hold: one is placed at each live engine.
	public void shoot(){
		int i = 0;
		foreach(plane_enemy._engine e in plane.engines){
			// Each engine with both its object and vint active gets one shot, pool children taken
			// from index 0 up.
			if(e.EngineObject.activeSelf & e.vint.gameObject.activeSelf){
				Transform shot = pool.plane_shot_root.GetChild(i++);
				shot.position = e.EngineObject.transform.position;
				shot.gameObject.SetActive(true);
			}
		}
	}

	// Shoots until the plane is down.
	public void down(){
		// Stops once boss_crash is positive after a frame, or after 2000 frames, 10 seconds at
		// step.
		for(int i = 0; i < 2000 & flight.boss_crash <= 0; i++){
			shoot();
			Host.frame(step);
		}
	}

	public int[] engines_shown(){
		return Enumerable.Range(0, 6).Where(i => plane.engines[i].EngineObject.activeSelf).ToArray();
	}

	// Runs the fight and gives the times the cannon fired.
	public List<float> cannon_shots(float seconds){
		List<float> times = new List<float>();
		for(float t = 0; t < seconds; t += step){
			// A frame counts as a shot when the particle count grew across it; several emits in
			// one frame give one time, Time.time after the frame.
			int fired = plane.canonPS.particleCount;
			Host.frame(step);
			if(plane.canonPS.particleCount > fired){
				times.Add(Time.time);
			}
		}
		return times;
	}

	// Shots in the first burst, and the pause before the next one.
	public static (int shots, float pause) burst(List<float> times){
		// n counts shots within one second of the first; pause is the gap after the burst's last
		// shot. Times 0.5, 0.6, 0.7, 2.05 give n 3 and pause 1.35. An empty list, or no shot after
		// that first second, throws.
		int n = times.Count(t => t < times[0] + 1);
		return (n, times[n] - times[n - 1]);
	}
}
