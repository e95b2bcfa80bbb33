using UnityEngine;
using System.Collections;

/// <summary>
/// Follows the object tagged "Player" in x and y only, keeping z and staying inside
/// minXAndY..maxXAndY.
/// </summary>
public class CCameraFollow : MonoBehaviour {
	public Vector2 maxXAndY;                // Maximum x and y coordinates the camera can have.
	public Vector2 minXAndY;                // Minimum x and y coordinates the camera can have.
	public float xMargin = 1f;		// Distance in the x axis the player can move before the camera follows.
	public float yMargin = 1f;		// Distance in the y axis the player can move before the camera follows.
	public float xSmooth = 8f;		// How smoothly the camera catches up with it's target movement in the x axis.
	public float ySmooth = 8f;		// How smoothly the camera catches up with it's target movement in the y axis.
	
	private Transform player;		// Reference to the player's transform.
	
	void Awake () {
	}
	
	IEnumerator Start()
	{
		// The player is looked up only after 1.5 seconds. Until then player is null and
		// FixedUpdate skips tracking.
		yield return new WaitForSeconds(1.5f);
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	/// <summary>
	/// Margins form a dead zone: the camera holds still until the player is more than xMargin away
	/// on that axis.
	/// </summary>
	bool CheckXMargin()
	{
		// Returns true if the distance between the camera and the player in the x axis is greater than the x margin.
		return Mathf.Abs (transform.position.x - player.position.x) > xMargin;
	}
	bool CheckYMargin()
	{
		// Returns true if the distance between the camera and the player in the y axis is greater than the y margin.
		return Mathf.Abs (transform.position.y - player.position.y) > yMargin;
	}
	
	void FixedUpdate ()
	{
		if(player) {
			TrackPlayer();
		}
	}
	
	void TrackPlayer ()
	{
		// By default the target x and y coordinates of the camera are it's current x and y coordinates.
		float targetX = transform.position.x;
		float targetY = transform.position.y;
		
		// If the player has moved beyond the x margin...
		if(player && CheckXMargin())
			// ... the target x coordinate should be a Lerp between the camera's current x position and the player's current x position.
			targetX = Mathf.Lerp(transform.position.x, player.position.x, xSmooth * Time.deltaTime);
		
		// If the player has moved beyond the y margin...
		if(player && CheckYMargin())
			// ... the target y coordinate should be a Lerp between the camera's current y position and the player's current y position.
			targetY = Mathf.Lerp(transform.position.y, player.position.y, ySmooth * Time.deltaTime);
		
		// The target x and y coordinates should not be larger than the maximum or smaller than the minimum.
		targetX = Mathf.Clamp(targetX, minXAndY.x, maxXAndY.x);
		// Clamping also runs when neither axis moved, so a camera outside the bounds is pulled
		// back inside.
		targetY = Mathf.Clamp(targetY, minXAndY.y, maxXAndY.y);
		
		// Set the camera's position to the target position with the same z component.
		transform.position = new Vector3(targetX, targetY, transform.position.z);
	}
}
