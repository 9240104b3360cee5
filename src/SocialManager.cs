using UnityEngine;

/// <summary>
/// Signs the player in to the achievements service and reports the game's achievements to it.
/// </summary>
public class SocialManager : MonoBehaviour {

	public static SocialManager instance;

	/// <summary>
	/// The service's achievement ids by the game's number (2: rocket 0 fully upgraded, 3: rocket 1
	/// bought or used, 4: all seven rockets fully upgraded). Placeholders until the service is set up.
	/// </summary>
	string[] achievementIds = { "ACHIEVEMENT_0", "ACHIEVEMENT_1", "ACHIEVEMENT_2", "ACHIEVEMENT_3", "ACHIEVEMENT_4" };

	void Awake () {
		instance = this;
	}

	void Start () {
		Social.localUser.Authenticate (success => Debug.Log (success ? "Signed in." : "Sign-in failed."));
	}

	public void UnlockAchievement(int n){
		Social.ReportProgress (achievementIds [n], 100.0, success => {
			if (!success)
				Debug.Log ("Achievement " + n + " was not reported.");
		});
	}
}
