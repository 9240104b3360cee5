using UnityEngine;
using UnityEngine.Advertisements;

public class ADMananger : MonoBehaviour {

	public static ADMananger instance;

	/// <summary>
	/// The ad service's placement ids by ad kind; 0 is the shop's AD button.
	/// </summary>
	string[] placementIds = { "video" };

	void Awake () {
		instance = this;
	}

	public void ShowAd(int kind){
		Advertisement.Show (placementIds [kind]);
	}
}
