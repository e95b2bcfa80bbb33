using UnityEngine;

/// <summary>
/// Holds a GameObject reference that Test sets and logs.
/// </summary>
public class TestObject : MonoBehaviour {

	public GameObject target;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
