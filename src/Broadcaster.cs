using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Receives the messages the level's scripts send to the object named Broadcaster.
/// </summary>
public class Broadcaster : MonoBehaviour
{
	public GameObject levelCompletePanel;
	public GameObject gameOverPanel;
	public Image healthBar;
	// The share of the health bar each track-edge hit takes.
	public float damage = 0.25f;

	void LevelComplete ()
	{
		levelCompletePanel.SetActive (true);
	}

	// TimeCounter sends this every frame once time is up; showing the panel again is harmless.
	void TimeOverGameover ()
	{
		gameOverPanel.SetActive (true);
	}

	void WaterGameOver ()
	{
		gameOverPanel.SetActive (true);
	}

	void DecreaseBar ()
	{
		healthBar.fillAmount -= damage;
		if (healthBar.fillAmount <= 0) {
			gameOverPanel.SetActive (true);
		}
	}
}
