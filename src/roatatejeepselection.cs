using UnityEngine;

public class roatatejeepselection : MonoBehaviour
{
   
    // Use this for initialization
    void Start()
    {
	}
	
	// Update is called once per frame
	void Update()
	{
        // Spins one degree per frame, so speed depends on frame rate.
        gameObject.transform.Rotate(0, 1, 0);
	}
}
