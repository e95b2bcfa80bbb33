/*
 * Forwards presses to UIButton only while the button is enabled.
 */
using UnityEngine;

public class FletchingButton : UIButton {
	
	public int value;
	
	protected override void OnPress (bool isPressed)
	{
		if( isEnabled ) 
		{
			base.OnPress (isPressed);
		}
	}
}
