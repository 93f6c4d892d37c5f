/*
 * Counts time down by the frame delta and shows it as MM:SS, so 125.7 seconds shows as 02:05. From
 * 0.4 seconds down, every frame sends TimeOverGameover to the Broadcaster object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeCounter : MonoBehaviour {
	private float TimerForMinutes;
	private float TimerForSeconds;
    public GameObject gameover;
    public float time;

    public Text TimerMinutesText;
	
	private bool isAdDisplayed;
    
    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
       
        if (time > 0.4f)
        {
            time -= Time.deltaTime;
            TimerForMinutes = Mathf.Floor(time / 60);
            TimerForSeconds = Mathf.Floor(time % 60);
            TimerMinutesText.text = TimerForMinutes.ToString("00") + ":" + TimerForSeconds.ToString("00");
        }
		else {
			GameObject.Find("Broadcaster").SendMessage("TimeOverGameover");
		}
        
    }
}
