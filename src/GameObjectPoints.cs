/*
 * Caches named attach points under this object. UpdateData scans child AttachPoint components into
 * a name-to-transform map, and lookups rebuild the map first whenever it is dirty. Call SetDirty
 * after attach points change; otherwise lookups keep using the old map.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameObjectPoints :MonoBehaviour
{
	Dictionary<string,Transform> dict = new Dictionary<string, Transform>();
	
	/// <summary>
	/// Starts dirty so the first lookup builds the map.
	/// </summary>
	bool dirty = true;
	
	public void SetDirty()
	{
		dirty = true;	
	}
	
	public Transform GetPoint(string pointName)
	{
		if (dirty)
			UpdateData ();
		if (dict.ContainsKey (pointName))
			return dict [pointName];
		return null;
	}
	
	/// <summary>
	/// Takes names separated by ';' and silently skips unknown ones. "Hand;Foo" with no Foo point
	/// returns a single transform.
	/// </summary>
	public Transform[] GetPoints(string pointNames)
	{
		if (pointNames == null || pointNames.Length == 0)
			return null;
		if (dirty)
			UpdateData ();
		
		List<Transform> tfList = new List<Transform> ();
		
		string[] names = pointNames.Split (';');
		foreach (string pointName in names) {
					
			if (dict.ContainsKey (pointName))
				tfList.Add (dict [pointName]);
			
		}
		
		return tfList.ToArray ();
	}

	public void UpdateData()
	{
		dict.Clear ();
		AttachPoint[] points = gameObject.GetComponentsInChildren<AttachPoint> ();
		foreach (AttachPoint point in points) {
			// Empty names are skipped, and for duplicate names the first found in child search
			// order wins.
			if (point.pointName.Length > 0 && !dict.ContainsKey (point.pointName))
				dict.Add (point.pointName, point.transform);
			
		}
		dirty = false;
	}
	
	public override string ToString ()
	{
		string s = string.Empty;
		foreach (KeyValuePair<string,Transform> kv in dict) {
			s += string.Format ("Key = {0}, Value = {1}", kv.Key, kv.Value);
		}
		return s;
	}
}
