/*
 * Keeps a UI element over a world object each frame. The target's position is mapped through its
 * camera's viewport into the UI camera's world space.
 */
using UnityEngine;

public class UIFollowTarget : MonoBehaviour {
	
	GameObject target;

	// Use this for initialization
	void Start () {
	
	}
	
	public void SetTarget(GameObject inTarget)
	{
		target = inTarget;
	}
	
	// Update is called once per frame
	public void Update () 
	{
		if(target == null)
			return;

		Camera targetCam = NGUITools.FindCameraForLayer(target.layer);
		Camera uiCam = NGUITools.FindCameraForLayer(gameObject.layer);

		if(targetCam == null || uiCam == null)	return;

        Vector3  pos = uiCam.ViewportToWorldPoint(targetCam.WorldToViewportPoint(target.transform.position));
		// Setting z to zero keeps the element on the UI plane whatever the target's depth.
		pos.z = 0;

		transform.position = pos;
	}
}
