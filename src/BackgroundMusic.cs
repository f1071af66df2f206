/*
 * Each frame, shows the musicOff object unless the "Music On" preference reads "True".
 */
using UnityEngine;

public class BackgroundMusic : MonoBehaviour {
	public GameObject musicOff;

	void Update () {
		string musicState = PlayerPrefs.GetString ("Music On");
		if (musicState == "True")
			musicOff.SetActive (false);
		else
			musicOff.SetActive (true);
	}
}
