using UnityEngine;

public class CameraController : MonoBehaviour {
	
	Animator anim;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		NotificationCenter.DefaultCenter().AddObserver( gameObject, GameMonoMessage.OnTakeDamage.ToString() );
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only critical hits play the camera Hit animation.
	/// </summary>
	void OnTakeDamage(Notification notification)
	{
		BattleShootInfo info = notification.data as BattleShootInfo;
		if( info.isCritical )
		{
			anim.Play("Hit");
		}
		
	}

}
