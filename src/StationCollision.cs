/*
 * Runs the delivery loop of a level. A trigger on this object scores the stations and the
 * finishing line. At each stop it freezes the truck_front_body rigidbody while a timed stop plays,
 * then frees the truck and points the guide arrow at the next goal. Start resets the shared
 * Constants counters, which OnTriggerEnter sets and ReturningObject reads. Level8 to Level10 add a
 * second stop, station1, before the line, and reaching the line ends the level through
 * DestinationAnim.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StationCollision : MonoBehaviour
{
	public GameObject finishingline;
	public GameObject station;
	public GameObject station1;
    /// <summary>
    /// Animals whose hoMove turns on at the first station; station1Animals2 turn on as station1 is
    /// entered and station1Animals eight seconds later.
    /// </summary>
    public GameObject[] stationAnimals;
    public GameObject[] station1Animals;
    public GameObject[] station1Animals2;
	public GameObject Animals1;
	public GameObject Animals2;
	public GameObject Animals3;
	public GameObject Animals4;
	private Text scoreText;
	private Text highScoreText;
	// Use this for initialization
	void Start () {
		Animals2.SetActive (false);
		// PlayerPrefs.GetInt yields 0 when no high score has been saved yet.
		Constants.HighScore = PlayerPrefs.GetInt ("HighScore");
		highScoreText = GameObject.Find ("HighScoreText").GetComponent<Text> ();
		highScoreText.text = Constants.HighScore.ToString ();
		// These counters are statics reached through the Constants type, so they outlive a scene
		// load and are zeroed here before any trigger can fire.
		Constants.NowScore = 0;
		Constants.station = 0;
		Constants.station1 = 0;
		Constants.changePath = 0;
		finishingline.SetActive (false);

		// Only these scenes have a second stop, so its station and the animals shown after it
		// start hidden until ReturningObject reveals them.
		if(Application.loadedLevelName == "Level8" || Application.loadedLevelName == "Level9" || Application.loadedLevelName == "Level10"){
			station1.SetActive (false);
			Animals4.SetActive(false);
		}


		scoreText = GameObject.Find ("ScoreText").GetComponent<Text> ();
		scoreText.text = Constants.NowScore.ToString ();
	}
	void OnTriggerEnter (Collider collider)
	{
	

		// The finish counts only after the first station, since only the Station trigger sets
		// Constants.station to 1.
		if (collider.collider.tag == "FinishingLine" && Constants.station ==1) {

			// Progress advances only when the level played is the newest unlocked one:
			// CurrentLevel 3 with levelsUnlocked 3 stores 4, and level 10 stores 11.
			if(PlayerPrefs.GetInt("CurrentLevel") == PlayerPrefs.GetInt("levelsUnlocked")){
				int levels = PlayerPrefs.GetInt("CurrentLevel");
				if(levels > 0 && levels <= 10){
					PlayerPrefs.SetInt("levelsUnlocked", ++levels);
				}
			}

			Constants.NowScore += 10;
			if (Constants.HighScore < Constants.NowScore) {
				Constants.HighScore = Constants.NowScore;
				PlayerPrefs.SetInt ("HighScore", Constants.HighScore);
			}
			scoreText.text = Constants.NowScore.ToString ();
			StartCoroutine (DestinationAnim ());
		}
		if (collider.collider.tag == "Station") {
			Constants.station = 1;
			Constants.changePath = 1;
			// Each trigger adds 10, so a two-stop level ends at 30 and a one-stop level at 20.
			Constants.NowScore += 10;
			scoreText.text = Constants.NowScore.ToString ();
            for (int i =0; i < stationAnimals.Length; i++)
            {
                stationAnimals[i].GetComponent<hoMove>().enabled = true;
            }
                
				StartCoroutine (StationAnim ());

		}
		if(collider.collider.tag =="Station1"){
			Constants.station1 = 1;
			Constants.NowScore += 10;
			scoreText.text = Constants.NowScore.ToString ();
            for (int i = 0; i < station1Animals2.Length; i++)
            {
                station1Animals2[i].GetComponent<hoMove>().enabled = true;
            }
            // The truck keeps moving for these eight seconds, because StationAnim freezes it only
            // after StartSecondAnim's wait, so ReturningObject runs about 16 seconds after entry.
            StartCoroutine (StartSecondAnim ());
		}
	
	
	
		
	}
    
    IEnumerator StartSecondAnim()
    {
        yield return new WaitForSeconds(8f);
        for (int i = 0; i < station1Animals.Length; i++)
        {
            station1Animals[i].GetComponent<hoMove>().enabled = true;
        }
        StartCoroutine(StationAnim());

    }
    /// <summary>
    /// Freezes the truck and tilts this object. It then waits 7 to 10 seconds, chosen by scene
    /// name, and calls ReturningObject to release it. Level1 to Level7 also swap Animals1 for
    /// Animals2 and show the finishing line. For a scene name outside Level1 to Level10, the truck
    /// is left kinematic.
    /// </summary>
    IEnumerator StationAnim()
    {
        GameObject.Find("truck_front_body").transform.rigidbody.velocity = new Vector3(0f, 0f, 0f);

        GameObject.Find("truck_front_body").transform.rigidbody.isKinematic = true;
        if (Application.loadedLevelName == "Level1")
        {

            transform.localRotation = Quaternion.Euler(-58.85803f, -180f, -180f);
            yield return new WaitForSeconds(8f);
            Animals1.SetActive(false);
            Animals2.SetActive(true);
            finishingline.SetActive(true);
            ReturningObject();
        }
        if (Application.loadedLevelName == "Level2")
        {

            transform.localRotation = Quaternion.Euler(-58.85803f, -180f, -180f);
            yield return new WaitForSeconds(8f);
            Animals1.SetActive(false);
            Animals2.SetActive(true);


            finishingline.SetActive(true);


            ReturningObject();
        }
        if (Application.loadedLevelName == "Level3")
        {

            transform.localRotation = Quaternion.Euler(-45.96814f, 0f, 0f);
            yield return new WaitForSeconds(7f);
            Animals1.SetActive(false);
            Animals2.SetActive(true);
            finishingline.SetActive(true);
            ReturningObject();
        }
        if (Application.loadedLevelName == "Level4")
        {

            transform.localRotation = Quaternion.Euler(-58.85803f, -180f, -180f);
            yield return new WaitForSeconds(10f);
            Animals1.SetActive(false);
            Animals2.SetActive(true);
            finishingline.SetActive(true);
            ReturningObject();
        }
        if (Application.loadedLevelName == "Level5")
        {

            transform.localRotation = Quaternion.Euler(-58.85803f, -180f, -180f);
            yield return new WaitForSeconds(9f);
            Animals1.SetActive(false);
            Animals2.SetActive(true);
            finishingline.SetActive(true);
            ReturningObject();
        }
        if (Application.loadedLevelName == "Level6")
        {

            transform.localRotation = Quaternion.Euler(-58.85803f, -180f, -180f);
            yield return new WaitForSeconds(9f);
            Animals1.SetActive(false);
            Animals2.SetActive(true);
            finishingline.SetActive(true);
            ReturningObject();
        }
        if (Application.loadedLevelName == "Level7")
        {

            transform.localRotation = Quaternion.Euler(-58.85803f, -180f, -180f);
            yield return new WaitForSeconds(9f);
            Animals1.SetActive(false);
            Animals2.SetActive(true);
            finishingline.SetActive(true);
            ReturningObject();
        }

        if (Application.loadedLevelName == "Level8")
        {

            transform.localRotation = Quaternion.Euler(-58.85803f, -180f, -180f);
            yield return new WaitForSeconds(8f);
            ReturningObject();

        }

        if (Application.loadedLevelName == "Level9")
        {

            transform.localRotation = Quaternion.Euler(-58.85803f, -180f, -180f);
            yield return new WaitForSeconds(8f);
            ReturningObject();
        }
        if (Application.loadedLevelName == "Level10")
        {

            transform.localRotation = Quaternion.Euler(-58.85803f, -180f, -180f);
            yield return new WaitForSeconds(8f);
            ReturningObject();
        }

	}

	/// <summary>
	/// Uses the same freeze and tilt as StationAnim. After one second it sends LevelComplete to the
	/// Broadcaster object instead of releasing the truck.
	/// </summary>
	IEnumerator DestinationAnim(){
		GameObject.Find ("truck_front_body").transform.rigidbody.velocity = new Vector3 (0f, 0f,  0f);
		
		GameObject.Find("truck_front_body").transform.rigidbody.isKinematic = true;
		transform.localRotation = Quaternion.Euler (-58.85803f, -180f, -180f);
		yield return new WaitForSeconds (1f);
		
		GameObject.Find ("Broadcaster").SendMessage ("LevelComplete");
	}

	/// <summary>
	/// Ends a stop by hiding the first station, stopping its animals and choosing the next goal. It
	/// then aims the arrow on child 1 of truck_front_body at that goal, releases the truck and
	/// clears the tilt.
	/// </summary>
	void ReturningObject ()
	{
		station.SetActive (false);
        for (int i = 0; i < stationAnimals.Length; i++)
        {
            stationAnimals[i].GetComponent<hoMove>().enabled = false;
        }
                
        

		// Level9 after Station has station 1 and station1 0, so station1 becomes the next goal.
		if((Application.loadedLevelName == "Level8" || Application.loadedLevelName == "Level9" || Application.loadedLevelName == "Level10") && Constants.station == 1 && Constants.station1 != 1) {
			Animals1.SetActive (false);
			Animals2.SetActive (true);
			station1.SetActive (true);
			GameObject.Find("truck_front_body").transform.GetChild(1).GetComponent<arrowlookat2>().target1 = station1.transform;

		}
		else if((Application.loadedLevelName == "Level8" || Application.loadedLevelName == "Level9" || Application.loadedLevelName == "Level10") && Constants.station1 == 1){
			// Both stops are done, so station1 hides and the finishing line becomes the goal.
			Animals2.SetActive (false);
			Animals3.SetActive (false);
			Animals4.SetActive (true);
			station1.SetActive (false);
			finishingline.SetActive (true);
			GameObject.Find("truck_front_body").transform.GetChild(1).GetComponent<arrowlookat2>().target1 = finishingline.transform;
		}
		else {
			// On one-stop levels StationAnim has already shown the line; this repeats that and
			// aims the arrow.
			finishingline.SetActive (true);
			GameObject.Find("truck_front_body").transform.GetChild(1).GetComponent<arrowlookat2>().target1 = finishingline.transform;
		}
		GameObject.Find ("truck_front_body").transform.rigidbody.isKinematic = false;
		
			
		transform.localRotation = Quaternion.Euler (0, 0, 0);
	
	}

}
