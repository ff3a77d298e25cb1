/*
 * Publishes scene objects assigned in the inspector as static fields, so other code can reach them
 * without holding a reference. Awake copies every serialized field into its matching static
 * through set_all, and Update and OnApplicationFocus repeat that copy whenever Levels is missing.
 */
using UnityEngine;

public class GameServices : MonoBehaviour
{
	/// <summary>
	/// These statics are shared by all instances and stay null until set_all runs.
	/// </summary>
	public static levels Levels;
	public static player Player;
	public static NUI_menu MenuUi;
	public static NUI_shop SHOP;
	public static instance_content InstanceContent;
	public static hardness_sets HardnessSettings;
	public static GameObject cam_root;
	public static GameObject CameraObject;
	public static my_camera cam_root_s;

	public static pool POOL;

	public static zone_lable ZoneLabel;

	public static _audio AudioRef;
	
	public static localization Localization;

	public static gas_system GasSystem;

	public static photocam PhotoCamera;

	public static my_UnityAds AdsRef;

	public static Leaderboards LeaderboardRef;

	public static _save_load SaveLoad;

	public static zone_progressor ZoneProgressor;

	public static analytic ANAL;


	/// <summary>
	/// Each inspector-set field below is the source for one static above.
	/// </summary>
	[Header("global")]
	public levels SerializedLevels;
	public player SerializedPlayer;
	public NUI_menu SerializedMenuUi;
	public NUI_shop _SHOP;
	public instance_content SerializedInstanceContent;
	public hardness_sets SerializedHardnessSettings;
	public pool _POOL;
	public zone_lable SerializedZoneLabel;
	public localization SerializedLocalization;
	public gas_system SerializedGasSystem;

	public _save_load SerializedSaveLoad;
	
	public zone_progressor SerializedZoneProgressor;

	[Header("camera")]
	public GameObject _cam_root;
	public GameObject SerializedCameraObject;
	public my_camera _cam_root_s;



	public _audio SerializedAudioRef;

	[Header("social")]
	public Leaderboards SerializedLeaderboard;
	public photocam SerializedPhotoCamera;
	public my_UnityAds SerializedAds;

	public analytic _ANAL;
	

	void Awake()
	{
		
		set_all ();
	}
	
	void Update ()
	{
		// Unity's bool check on Levels is false when it is null and also when its object has been
		// destroyed, so set_all reruns in either case; the other statics are never tested on their
		// own.
		if (!Levels) 
		{set_all ();
		}
	}

	void OnApplicationFocus ()
	{
		// Same Levels check as in Update, run when the application gains or loses focus.
		if (!Levels)
		{
			set_all();
		}
	}
	
	/// <summary>
	/// Copies each serialized field into its static; if several GameServices exist, whichever one
	/// calls this last sets the values.
	/// </summary>
	public void set_all()
	{
		
		


		Levels = SerializedLevels;
		Player = SerializedPlayer;
		MenuUi = SerializedMenuUi;
		SHOP = _SHOP;
		InstanceContent = SerializedInstanceContent;
		HardnessSettings = SerializedHardnessSettings;
		POOL = _POOL;

		cam_root = _cam_root;
		CameraObject = SerializedCameraObject;
		cam_root_s = _cam_root_s;




		ZoneLabel = SerializedZoneLabel;
		AudioRef = SerializedAudioRef;

		Localization = SerializedLocalization;

		GasSystem = SerializedGasSystem;

		PhotoCamera = SerializedPhotoCamera;

		LeaderboardRef = SerializedLeaderboard;

		AdsRef = SerializedAds;

		SaveLoad = SerializedSaveLoad;

		ZoneProgressor = SerializedZoneProgressor;

		ANAL = _ANAL;

	}

}
