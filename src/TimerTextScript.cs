using UnityEngine;

public class TimerTextScript : MonoBehaviour
{
	public TextMesh TimerMinutesText;
	public float Timing;
	private int TimeValue;
	private float TimerForMinutes;
	private float TimerForSeconds;
	public bool RestartTimer;
	
	// Use this for initialization
	void Start ()
	{
		Timing = Constants.TimeForWave;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Timing -= Time.deltaTime;
		Constants.TimeForWave -= Time.deltaTime;
		// The label shows the shared Constants.TimeForWave, not Timing, and the int cast
		// truncates, so 4.9 shows 4.
		TimeValue = ((int)Constants.TimeForWave);
		TimerMinutesText.text = TimeValue.ToString ();
	}
}
