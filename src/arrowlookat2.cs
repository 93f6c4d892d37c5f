using UnityEngine;

/// <summary>
/// The arrow on the truck (child 1 of truck_front_body); StationCollision points target1 at the next goal.
/// </summary>
public class arrowlookat2 : MonoBehaviour
{
	public Transform target1;

	// Update is called once per frame
	void Update ()
	{
		transform.LookAt (target1);
	}
}
