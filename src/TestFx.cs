using UnityEngine;

/// <summary>
/// Empty behaviour used only for testing.
/// </summary>
public class TestFx : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
