/*
 * Adds named points to the current score and keeps the best in the player's max_score, stored as
 * lowercase hex of the score XORed with key; decod undoes encod.
 */
using System.Collections.Generic;
using System.Globalization;

public static class Score
{
	const int key = 0x5A17;

	public static int cur_score;

	static readonly Dictionary<string, int> points = new Dictionary<string, int>{
		{"bang_plane_motor", 100}
	};

	// The run's best score is kept in the player's max_score, encoded.
	public static void add_cur_score(string name){
		cur_score += points[name];
		if(cur_score > decod(GameServices.Player.max_score)){
			GameServices.Player.max_score = encod(cur_score);
		}
	}

	public static string encod(int score){
		return (score ^ key).ToString("x");
	}

	public static int decod(string code){
		// Null or empty reads as 0, so any positive score beats it.
		if(string.IsNullOrEmpty(code)){
			return 0;
		}
		return int.Parse(code, NumberStyles.HexNumber) ^ key;
	}
}
