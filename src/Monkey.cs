using UnityEngine;

/// <summary>
/// This behaviour is empty and has no effect.
/// </summary>
public class Monkey : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
