using UnityEngine;

public class FXMover : MonoBehaviour {
	

	public float speed;
	
	
	// Update is called once per frame
	void Update () {
		// Translate works in local space by default, so passing the world forward vector can move
		// the object off its facing.
		transform.Translate(transform.forward * speed * Time.deltaTime);
	}
}
