using UnityEngine;

public class levelselectioncontrol : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Level 1 is open on a first play.
		if (PlayerPrefs.GetInt ("levelsUnlocked") == 0) {
			PlayerPrefs.SetInt ("levelsUnlocked", 1);
		}
	}

	/// <summary>
	/// Only an unlocked level is chosen; StationCollision reads CurrentLevel at the finish.
	/// </summary>
	public void levelButton (int level)
	{
		if (level <= PlayerPrefs.GetInt ("levelsUnlocked")) {
			PlayerPrefs.SetInt ("CurrentLevel", level);
			Application.LoadLevel ("Level" + level);
		}
	}
}
