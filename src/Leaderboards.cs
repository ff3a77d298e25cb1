/*
 * Connects the game to the Google Play Games leaderboard. Awake activates the platform unless
 * running in the Windows editor or player or the macOS editor. Start then signs in, and a
 * successful sign-in reports the stored best score. The flag set in Awake gates activation, the
 * sign-in from Start, score reporting and the leaderboard UI.
 */
using UnityEngine;
using GooglePlayGames;


public class Leaderboards : MonoBehaviour {

	// Native Leaderboard Plugin code below. 
	bool log_in = false;
	public string leaderboardID_ios;
	public string leaderboardID_android; 

	private bool GC_on = true;

	void Awake(){
		if (Application.platform == RuntimePlatform.WindowsEditor
		    || Application.platform == RuntimePlatform.WindowsPlayer
		    || Application.platform == RuntimePlatform.OSXEditor)
		{
			GC_on = false;
		}



		if (GC_on) {
			PlayGamesPlatform.Activate ();
		}
		
	}

	void Start(){
		if (GC_on) {
			login ();		
		}
	}

	void ProcessAuthentication (bool success) {
		if (success) {
			log_in = true;
			Debug.Log ("Authenticated");
			// Reporting right after sign-in submits the best score as soon as the session can
			// accept it.
			ReportMaxScore ();
		}else{
			Debug.Log ("Failed to authenticate");
		}
	}

	// Report the player's max score to the leaderboard.
	public void ReportMaxScore()
	{
		if (GC_on) {
			string leaderboardID = leaderboardID_android;
			
			int score = Score.decod (GameServices.Player.max_score);
			Debug.Log ("Reporting score " + score + " on leaderboard " + leaderboardID);
        
			// The callback only logs the outcome; nothing is retried.
			Social.ReportScore(score, leaderboardID, (bool success) => {
				Debug.Log(success ? "Reported score successfully" : "Failed to report score");
			});
		}
	}


	// login function
	public void login(){

		if (!log_in) {
			Social.localUser.Authenticate (ProcessAuthentication);
		}		
		
	}

	// logout function
	public void login_out(){
	
		
		((PlayGamesPlatform)Social.Active).SignOut ();
		
	}

	// opens Leaderboard UI
	public void open_leaderboards(){
    
		if (GC_on) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI (leaderboardID_android);
		}	
    
	}
}
