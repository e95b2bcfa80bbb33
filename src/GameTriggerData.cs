using System.Collections.Generic;

/// <summary>
/// Table entry of something that is triggered: its cooldown and the conditions that must hold.
/// </summary>
[System.Serializable]
public class GameTriggerData : BaseData
{
	public float coolTime;
	public List<GameCondition> conditions;

	public GameTriggerData(int id) : base(id)
	{
		conditions = new List<GameCondition>();
	}
}
