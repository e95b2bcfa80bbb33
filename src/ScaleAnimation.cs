using UnityEngine;

public class ScaleAnimation : MonoBehaviour {


    public Vector3 startScale;

    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The scale pulses from startScale up to startScale plus 0.3 on every axis, changing at
        // one unit per second.
        transform.localScale = startScale + (Vector3.one * Mathf.PingPong( Time.time, 0.3f));
	}
}
