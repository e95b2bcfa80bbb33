/*
 * Table asset of stat upgrade entries. It exposes its body's list and creates an empty body on
 * enable if serialization left it null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class StatsUpgradeDataTableBody : GameDataTableBody<StatUpgradeData>
{
}

[Serializable]
public class StatsUpgradeDataTable : GameDataTable
{
	#region vo
	[SerializeField]
	public StatsUpgradeDataTableBody body;
	#endregion
	
	#region externals
	public List<StatUpgradeData> Entries {
		get { return body.entries; }
	}
	#endregion

	public void OnEnable ()
	{
		if (body == null)
			body = new StatsUpgradeDataTableBody ();
	}
}
