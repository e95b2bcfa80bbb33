/*
 * Defines the stage record, with a step value, an achievement identifier for each difficulty and a
 * list of monster ids, plus the table asset that stores those records.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

[Serializable]
public class StageBaseData : BaseData
	{
		public int step;
		public string easyAchievement;
		public string normalAchievement;
		public string hardAchievement;

		public List<int> monsters;
	public StageBaseData (int id):base(id)
	{
		// The monster list starts empty rather than null, so callers can add to it right away.
		monsters = new List<int> ();
	}

	}
	
	[Serializable]
public class StageDataTableBody : GameDataTableBody<StageBaseData>
{
	

	}
	
[Serializable]
public class StageDataTable : GameDataTable
{
	#region vo
	[SerializeField]
	public StageDataTableBody body;
	#endregion
	#region externals
	public List<StageBaseData> Entries {
		get { return body.entries; }
	}
	#endregion
	
	public void OnEnable ()
	{
		if (body == null)
			body = new StageDataTableBody ();
	}

	/// <summary>
	/// Builds a record with the given id but does not add it to Entries.
	/// </summary>
	public StageBaseData CreateItem (int id)
	{
		var item = new StageBaseData (id);
		return item;
	}
}
