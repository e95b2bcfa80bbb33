using UnityEngine;

public class FXMover : MonoBehaviour {
	

	public float speed;
	
	
	// Update is called once per frame
	void Update () {
		// Translate works in local space by default, so local forward moves the object along its facing.
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}
}
