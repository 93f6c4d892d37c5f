using UnityEngine;
public class livemenuscript : MonoBehaviour {
public float translateX;
public float rotateX;
public GameObject target;
public float y;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Aims at the target raised by y, then moves sideways, so the camera circles it.
		transform.LookAt(new  Vector3(target.transform.position.x,target.transform.position.y+y,target.transform.position.z));
		transform.Translate(translateX,0f,0f);
	
	}
}
