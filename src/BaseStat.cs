/*
 * Holds a levelled integer stat that can carry a temporary buff and a rate multiplier. LevelUp
 * raises the base by one and grows the experience needed for the next level. AdjustedValue turns
 * base, buff and rate into the effective integer value.
 */
using UnityEngine;

public class BaseStat
{
	private int _baseValue;
	public int BaseValue { 
		get { return _baseValue; } 
		set { _baseValue = value; } 
	}
	
	private int _buffValue;
	public int BuffValue { 
		get { return _buffValue; } 
		set { _buffValue = value; } 
	}
	
	private float _incRate;
	public float IncRate { 
		get { return _incRate; } 
		set { _incRate = value; } 
	}
	
	private int _expToLevel;
	public int ExpToLevel { 
		get { return _expToLevel; } 
		set { _expToLevel = value; } 
	}
	
	private float _levelModifier;
	public float LevelModifier { 
		get { return _levelModifier; } 
		set { _levelModifier = value; } 
	}
	public static float CriticalWeight = 1.5f; 
	
	public BaseStat()
	{
		_baseValue = 0;
		_buffValue = 0; 
		_incRate = 1.0f;
			
		_levelModifier = 1.1f;
		_expToLevel = 100;
	}
	
	private int CalculateExpToLevel()
	{
		// The cast truncates toward zero: with the defaults, 100 * 1.1 gives 110, and the next
		// level gives 121.
		return (int)(_expToLevel * _levelModifier);
	}
	
	public void LevelUp()
	{	
		_expToLevel = CalculateExpToLevel();
		_baseValue++;
	}	
	
	public int AdjustedValue()
	{
		// Base and buff are summed before the rate applies, and the result is truncated: base 3,
		// buff 2 and rate 1.5 give 7.5, so 7.
		return (int)((_baseValue + _buffValue) * _incRate);
	}
	
	public int AdjustedValue(int value, float rate)
	{
		// The extra value is added to the sum and both rates multiply it: base 3, buff 2, value 5,
		// incRate 1.5 and rate 2 give 30.
		return (int)((_baseValue + _buffValue + value) * _incRate * rate);
	}
}
