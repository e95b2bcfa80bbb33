using UnityEngine;

/// <summary>
/// Empty component with no behaviour in these files.
/// </summary>
public class MagicStatusPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	// Update is called once per frame
	void Update () {
	
	}

}
