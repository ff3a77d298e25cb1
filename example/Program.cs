/*
 * Builds one scene on Android with the plane level from the first argument, or 3 when there is
 * none, drives it with Host frames and prints a numbered line for each behaviour it checks. The
 * numerals come out of order because every step works on the state the earlier ones left: the
 * engine read for the turret line is the same one whose life and exhaust are printed after the
 * hits.
 */
using System;
using UnityEngine;

// Runs the scene on Android against a plane of the level given as the first argument, and says
// what each job did.
public static class Program
{
	public static void Main(string[] args){
		// int.Parse throws on an argument that is not a whole number.
		scene s = new scene(args.Length > 0 ? int.Parse(args[0]) : 3, RuntimePlatform.Android);
		Host.frame(scene.step);
		GameServices.Levels = null;
		Host.frame(scene.step);
		Console.WriteLine("1. services set, lost Levels set again: " + (GameServices.Player == s.player & GameServices.Levels == s.levels));

		var b = scene.burst(s.cannon_shots(6));
		plane_enemy p = s.plane;
		plane_enemy._engine e = p.engines[s.engines_shown()[0]];
		Console.WriteLine("3. plane: engines " + string.Join(",", s.engines_shown()) + " shown, bursts of " + b.shots + " shots " + b.pause.ToString("0.00") + " s apart");
		Console.WriteLine("4. turret: engines " + e.vint.tag + ", last sound " + s.audio.AS.clip.name);
		Console.WriteLine("7. hum: volume " + p.ASplaneLoop.volume.ToString("0.00") + " 5 units from the camera");

		s.lava.hold_affect = -2;
		s.run(0.4f);
		Console.Write("2. lava: pushed to x " + s.lava.transform.localPosition.x.ToString("0.00"));
		s.run(3);
		Console.WriteLine(", back at " + s.lava.transform.localPosition.x.ToString("0.00") + ", texture offset " + s.lava.GetComponent<MeshRenderer>().material.GetTextureOffset("_MainTex").y.ToString("0.00"));

		s.shoot();
		Host.frame(scene.step);
		Console.WriteLine("5. hit: engine life " + e.life + ", " + s.audio.AS.clip.name + " at pitch " + s.audio.AS.pitch.ToString("0.00"));
		s.down();
		// max_score holds the encoded best, so it is decoded before printing.
		Console.WriteLine("5. engines exploded: best score " + Score.decod(s.player.max_score) + ", exhaust " + e.ExhaustParticles.emissionRate);
		s.run(3.1f);
		Console.WriteLine("6. plane down: photo " + s.photocam.shot_name + ", boss_crash " + s.flight.boss_crash + ", exhaust 3 s later " + e.ExhaustParticles.emissionRate);

		s.leaderboards.ReportMaxScore();
		s.leaderboards.open_leaderboards();
		s.leaderboards.login_out();
		s.leaderboards.ReportMaxScore();
	}
}
