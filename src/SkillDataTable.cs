/*
 * Serializable table of skill entries, exposed as a list, by index and as a name array. It creates
 * a body on enable when none was serialized and exports itself to JSON through LitJson.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

[Serializable]
public class SkillDataTableBody : GameDataTableBody<GameSkillData>
{
}
	
[Serializable]
public class SkillDataTable : GameDataTable
{
	#region vo
	[SerializeField]
	public SkillDataTableBody body;
	#endregion
	
	#region externals
	public List<GameSkillData> Entries
	{
		get { return body.entries; }
	}
	
	public GameSkillData this[int index] {
		get { return Entries[index]; }
	}
	
	public string[] GetNames ()
	{
		var names = new List<string> ();
		foreach (var e in body.entries)
		{
			// Names come out in entry order, so index i of the array matches this[i].
			names.Add (e.Name);
		}
		
		return names.ToArray ();
	}
	#endregion

	public void OnEnable ()
	{
		if (body == null)
			body = new SkillDataTableBody ();
	}
	
	public GameSkillData CreateEntry (int id)
	{
		var s = new GameSkillData (id);
		return s;
	}
	
	public string ToJson ()
	{				
		// Floats are written through JsonExtend.float2double, and the exporter is registered again
		// on every call.
		JsonMapper.RegisterExporter<float> (JsonExtend.float2double);
			
		return JsonMapper.ToJson (this);
	}
}
