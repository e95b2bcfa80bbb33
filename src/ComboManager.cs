/*
 * Counts hits in a combo that lapses three seconds after the last hit. OnCombo increments the
 * shared ComboInfo, pushes the expiry forward and posts OnComboChanged with it. Update resets the
 * count once Time.time passes the expiry.
 */
using UnityEngine;

public class ComboManager : MonoBehaviour {
  
	private float comboExpireTime;
	private float comboDuration = 3.0f;
	
	[HideInInspector]
	public ComboInfo comboInfo = new ComboInfo();

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(comboInfo.count > 0 && Time.time > comboExpireTime)
		{
			comboInfo.count=0;
		}
	}
	
	public void OnCombo () {
		comboInfo.count++;
		comboExpireTime = Time.time + comboDuration;
		NotificationCenter.DefaultCenter().PostNotification(this.gameObject, GameMonoMessage.OnComboChanged.ToString(), comboInfo);
		
	}
}
