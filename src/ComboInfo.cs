/*
 * Holds a running combo count; bonusCriticalRate is count minus one, clamped to 0..100, so a count
 * of 5 gives 4.
 */
using UnityEngine;

public class ComboInfo {
	
	public int count = 0;
	
	public ComboInfo()
	{		
	}

	public int bonusCriticalRate
	{
		get{
			return Mathf.Clamp(count-1, 0, 100);
		}
	}
}
