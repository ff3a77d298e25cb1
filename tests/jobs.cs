/*
 * xUnit tests that each build a new scene, drive it with Host frames, Host.focus and Host.press,
 * and check the plane fight, lava, hum, score and leaderboard against fixed numbers. Each scene
 * constructor resets the stub host, the play-games instance and the current score, so cases stay
 * independent only while they run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The engine, GameServices and Score keep their state in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class jobs
{
	[Fact]
	public void services_copy_references_and_restore_lost_levels(){
		scene s = new scene(3, RuntimePlatform.Android);
		// Checked before any frame, so every static field of GameServices is already set by the
		// Awake and OnEnable calls the constructor triggers.
		Assert.All(typeof(GameServices).GetFields().Where(f => f.IsStatic), f => Assert.NotNull(f.GetValue(null)));
		Assert.Same(s.cam_root, GameServices.cam_root);
		GameServices.Levels = null;
		Host.frame(scene.step);
		Assert.Same(s.levels, GameServices.Levels);
		GameServices.Levels = null;
		// Regaining focus restores a lost Levels just as a frame does.
		Host.focus(true);
		Assert.Same(s.levels, GameServices.Levels);
	}

	[Fact]
	public void lava_sways_drifts_back_after_a_push_and_scrolls_its_texture(){
		scene s = new scene(3, RuntimePlatform.Android);
		Transform t = s.lava.transform;
		float min = 9, max = -9;
		for(int i = 0; i < 2000; i++){
			Host.frame(scene.step);
			min = Math.Min(min, t.localPosition.x);
			max = Math.Max(max, t.localPosition.x);
		}
		Assert.InRange(min, 0.05f, 0.1f);
		Assert.InRange(max, 0.7f, 0.75f);
		Vector2 uv = s.lava.GetComponent<MeshRenderer>().material.GetTextureOffset("_MainTex");
		Assert.Equal(0.2f, uv.x, 0.001f);
		// The texture's y offset tracks the lava's world x at a factor of 0.2.
		Assert.Equal(t.position.x * 0.2f, uv.y, 0.001f);

		s.lava.hold_affect = -2;
		s.run(0.2f);
		Assert.True(t.localPosition.x < 0);
		s.run(3);
		Assert.Equal(1, s.lava.hold_affect);
		Assert.InRange(t.localPosition.x, 0.05f, 0.75f);
	}

	[Theory]
	[InlineData(0, 1, 1.375f, "1,4")]
	[InlineData(1, 1, 1.375f, "1,4")]
	[InlineData(2, 2, 1.35f, "0,2,3,5")]
	[InlineData(3, 3, 1.35f, "0,1,2,3,4,5")]
	[InlineData(4, 4, 1.375f, "0,1,2,3,4,5")]
	[InlineData(5, 5, 1.4f, "0,1,2,3,4,5")]
	public void plane_level_sets_bursts_pause_and_engines(int level, int shots, float pause, string engines){
		scene s = new scene(level, RuntimePlatform.Android);
		var b = scene.burst(s.cannon_shots(6));
		Assert.Equal(shots, b.shots);
		// The 0.006 slack covers one 0.005 s frame, since shot times are read only at frame ends.
		Assert.InRange(b.pause, pause, pause + 0.006f);
		Assert.Equal(engines, string.Join(",", s.engines_shown()));
	}

	[Fact]
	public void turret_rises_aims_and_fires_only_with_the_bike_in_range_and_shot_enable(){
		scene s = new scene(3, RuntimePlatform.Android);
		s.player.HeroBikeT.position = new Vector3(0, 0, 3);
		Assert.NotEmpty(s.cannon_shots(3));
		Assert.Equal("ene_target", s.plane.engines[0].vint.tag);
		Assert.Equal(31, s.plane.turrel.localEulerAngles.y, 0.5f);
		Assert.Same(s.audio.PLANE.ene_shot, s.audio.AS.clip);

		s.player.HeroBikeT.position = new Vector3(-20, 0, 0);
		s.run(1);
		Assert.Equal("Untagged", s.plane.engines[0].vint.tag);
		Assert.Equal(0, s.plane.canon.localScale.y);

		s.player.HeroBikeT.position = Vector3.zero;
		s.plane.shot_enable = false;
		// With shot_enable off nothing fires even with the bike in range, and turrel_timer rests
		// at 2.5.
		Assert.Empty(s.cannon_shots(3));
		Assert.Equal(2.5f, s.plane.turrel_timer);
	}

	[Fact]
	public void shots_take_engine_lives_until_it_explodes(){
		// Level 1 shows engines 1 and 4, so each shoot sends two shots.
		scene s = new scene(1, RuntimePlatform.Android);
		plane_enemy._engine e = s.plane.engines[1];
		s.shoot();
		Host.frame(scene.step);
		Assert.Equal(19, e.life);
		Assert.Same(s.audio.PLANE.ene_hit, s.audio.AS.clip);
		Assert.Equal(1.05f, s.audio.AS.pitch, 0.001f);
		// The pool's show takes child 0 and moves it to the end: from h0 h1 h2 h3, two hits leave
		// h2 h3 h0 h1, so the first hit shown, at engine 1, sits at index 2.
		Assert.Equal(e.EngineObject.transform.position.z, s.pool.hit_root.GetChild(2).position.z);
		Assert.False(s.pool.plane_shot_root.GetChild(0).gameObject.activeSelf);

		for(int i = 0; i < 19; i++){
			s.shoot();
			Host.frame(scene.step);
		}
		Assert.Equal(2, s.audio.AS.pitch, 0.001f);
		Assert.False(e.vint.gameObject.activeSelf);
		Assert.Equal(25, e.ExhaustParticles.emissionRate);
		Assert.Equal(3, e.EngineRenderer.material.GetColor("_TintColor").r);
		Assert.True(s.pool.bang_root.GetChild(3).gameObject.activeSelf);
		// Two exploded engines at 100 points each; the constructor zeroed the score, so only this
		// test's points count.
		Assert.Equal(200, Score.cur_score);
	}

	[Fact]
	public void plane_down_prepares_one_photo_sets_boss_crash_and_stops_exhaust(){
		scene s = new scene(1, RuntimePlatform.Android);
		s.down();
		Assert.Equal("plane", s.photocam.shot_name);
		Assert.Equal(0.01f, s.flight.boss_crash);
		s.photocam.shot_name = null;
		// For 2.9 seconds after the crash no second photo is prepared and the exhaust still runs
		// at 25; by 3.1 it is off.
		s.run(2.9f);
		Assert.Null(s.photocam.shot_name);
		Assert.Equal(25, s.plane.engines[1].ExhaustParticles.emissionRate);
		s.run(0.2f);
		Assert.Equal(0, s.plane.engines[1].ExhaustParticles.emissionRate);
		s.flight.boss_crash = 0.5f;
		Host.frame(scene.step);
		Assert.Equal(0.5f, s.flight.boss_crash);
	}

	[Fact]
	public void hum_follows_camera_distance_sound_setting_and_time_scale(){
		scene s = new scene(3, RuntimePlatform.Android);
		s.run(5);
		// At the start position, about 5 units from the camera, the hum plays at 0.625; moved to z
		// 6 it falls silent.
		Assert.Equal(0.625f, s.plane.ASplaneLoop.volume, 0.001f);
		s.plane.transform.position = new Vector3(5, 0.5f, 6);
		s.run(5);
		Assert.Equal(0, s.plane.ASplaneLoop.volume, 0.001f);

		s.plane.transform.position = new Vector3(5, 0.5f, 0);
		s.run(5);
		// timeScale is a static that the next scene's Host.reset sets back to 1.
		Time.timeScale = 0.5f;
		s.player.enable_sound = false;
		Host.frame(scene.step);
		Assert.Equal(0.5f, s.plane.ASplaneLoop.pitch);
		Assert.Equal(0, s.plane.ASplaneLoop.volume);
	}

	[Fact]
	public void leaderboard_reports_best_at_sign_in_and_on_the_buttons(){
		scene s = new scene(1, RuntimePlatform.Android);
		s.player.max_score = Score.encod(150);
		Host.frame(scene.step);
		Assert.Equal(150, PlayGamesPlatform.Instance.scores["best_ride"]);

		s.down();
		s.leaderboards.ReportMaxScore();
		TextWriter console = Console.Out;
		StringWriter shown = new StringWriter();
		// The stub's ShowLeaderboardUI writes to Console, so the output is captured and the writer
		// restored.
		Console.SetOut(shown);
		s.leaderboards.open_leaderboards();
		Console.SetOut(console);
		Assert.Equal("leaderboard best_ride: 200", shown.ToString().Trim());

		s.leaderboards.login_out();
		s.player.max_score = Score.encod(400);
		s.leaderboards.ReportMaxScore();
		// After signing out the report is refused, so the board keeps 200 though the best is now
		// 400.
		Assert.Equal(200, PlayGamesPlatform.Instance.scores["best_ride"]);
	}

	[Fact]
	public void score_never_lowers_the_best(){
		scene s = new scene(1, RuntimePlatform.Android);
		s.player.max_score = Score.encod(1000);
		// Adding 100 to a current score of 0 stays under the best of 1000, so max_score is left as
		// it was.
		Score.add_cur_score("bang_plane_motor");
		Assert.Equal(1000, Score.decod(s.player.max_score));
	}

	[Fact]
	public void hits_need_the_plane_in_range_and_the_shot_within_reach(){
		scene s = new scene(1, RuntimePlatform.Android);
		Transform shot = s.pool.plane_shot_root.GetChild(0);
		Vector3 engine = s.plane.engines[1].EngineObject.transform.position;
		shot.gameObject.SetActive(true);
		shot.position = engine + new Vector3(0.5f, 0, 0);
		Host.frame(scene.step);
		Assert.Equal(20, s.plane.engines[1].life);

		shot.position = engine - new Vector3(1.2f, 0, 0);
		s.player.HeroBikeT.position = new Vector3(-6, 0, 0);
		Host.frame(scene.step);
		Assert.Equal(20, s.plane.engines[1].life);
		s.player.HeroBikeT.position = Vector3.zero;
		Host.frame(scene.step);
		Assert.Equal(19, s.plane.engines[1].life);
	}

	[Fact]
	public void backspace_kills_an_engine_only_with_temp_hotkeys(){
		scene s = new scene(1, RuntimePlatform.Android);
		Transform shot = s.pool.plane_shot_root.GetChild(0);
		shot.gameObject.SetActive(true);
		shot.position = new Vector3(50, 0, 50);
		// Host.press holds the key down for the next frame only, so each check presses it again.
		Host.press(KeyCode.Backspace);
		Host.frame(scene.step);
		Assert.Equal(20, s.plane.engines[1].life);

		s.player.temp_hotkeys = true;
		Host.press(KeyCode.Backspace);
		Host.frame(scene.step);
		// With temp_hotkeys, Backspace takes out engine 1's vint while engine 4 keeps all 20
		// lives; the shot parked at 50, 50 hits nothing, as the first press showed.
		Assert.False(s.plane.engines[1].vint.gameObject.activeSelf);
		Assert.Equal(20, s.plane.engines[4].life);
	}

	[Fact]
	public void leaderboard_refuses_an_empty_id_and_stays_off_on_desktop(){
		scene s = new scene(1, RuntimePlatform.Android);
		s.leaderboards.leaderboardID_android = "";
		Host.frame(scene.step);
		Assert.Empty(PlayGamesPlatform.Instance.scores);

		new scene(1, RuntimePlatform.OSXEditor);
		Host.frame(scene.step);
		// On OSXEditor nothing activates the play-games platform, so both stay null after the
		// reset.
		Assert.Null(Social.Active);
		Assert.Null(PlayGamesPlatform.Instance);
	}
}
