/*
 * Shows the current combo when OnComboChanged notifications arrive. A positive count sets the
 * combo label, shows the critical label only when there is a bonus critical rate, and plays the
 * tween. A count of zero or less hides the panel by setting its alpha to 0.
 */
using UnityEngine;

public class ComboDisplay : MonoBehaviour {
	
	private UIWidget panel;
	private UILabel comboLabel;
	private UILabel criticalLabel;
	
	private UITweenAnimator tweenAnimator;
	
	// Use this for initialization
	void Start () {
		panel = GetComponent<UIWidget>();
		tweenAnimator = GetComponent<UITweenAnimator>();
		comboLabel = transform.FindChild( "ComboLabel" ).GetComponent<UILabel>();
		criticalLabel = transform.FindChild( "CriticalLabel" ).GetComponent<UILabel>();
		NotificationCenter.DefaultCenter().AddObserver (this.gameObject, GameMonoMessage.OnComboChanged.ToString());
	}
	
	public void OnComboChanged( Notification notification )
	{
		ComboInfo info = notification.data as ComboInfo; 
		
		if( info.count > 0 )
		{
			comboLabel.text = "Combo " + info.count.ToString();
			
			if( info.bonusCriticalRate > 0 )
			{
				criticalLabel.gameObject.SetActive (true);
				// The word comes from GameDatabase text, so a bonus of 5 ends the label with +5%.
				criticalLabel.text = string.Format("({0} +{1}%)", UnitySingletonPersistent<GameDatabase>.Instance.GetText("Critical"), info.bonusCriticalRate.ToString());
			}
			else 
			{
				criticalLabel.gameObject.SetActive (false);
			}
			
			tweenAnimator.Play();
		}
		else 
		{
			panel.alpha = 0.0f;	
		}
	}
}
