using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

#if UNITY_EDITOR 	
using UnityEditor;
#endif

public class TestDatabase : UnitySingletonPersistent<TestDatabase>
{
	public ItemDataTable items;
	public CharacterBaseDataTable npcs;

	public ItemDataTable itemsLoad;
	public CharacterBaseDataTable npcsLoad;	

	public GUIText debugText;

	Dictionary<int, BaseData> entries = new Dictionary<int, BaseData> ();

	public override void Awake ()
	{
		base.Awake ();
		itemsLoad = Resources.Load<ItemDataTable> ("ItemDataTable");
		npcsLoad = Resources.Load<CharacterBaseDataTable> ("CharacterDataTable");	

		debugText.text = string.Empty;
		
		if (itemsLoad != null) {
			debugText.text += itemsLoad;
			debugText.text += "\n";
		} else {
			debugText.text += "itemsLoad is null";
			debugText.text += "\n"; 
		}
		
	}
	
	IEnumerator Start ()
	{
		while (true) {
			if (npcs == null) {
				yield return null;
			} else {
				debugText.text += "npcs loaded";
				debugText.text += "\n";
				break;
			}
		}

		while (true) {
			if (items == null) {
				yield return null;
			} else {
				debugText.text += "items loaded";
				debugText.text += "\n";
				break;
			}
		}

		try {
			debugText.text += "------\n";
			if (npcs == null) {
				debugText.text += "npcs is null";
			}
			
			debugText.text += npcs;
			debugText.text += "------\n";
			
			foreach (var item in npcs.Entries) {
				entries.Add (item.Id, item);
			}
			
			debugText.text += items;
			debugText.text += "\n";
			debugText.text += this;
			debugText.text += "\n";		
						
			foreach (var item in items.Entries) {
				entries.Add (item.Id, item);
			}
			
			Debug.Log ("GameData Dictionary Created: " + entries.Count.ToString () + " Items");
			debugText.text += entries.Count.ToString ();
			debugText.text += "\n";
			
		} catch (Exception e) {
			Debug.LogError ("Can't make game database!");
			debugText.text += "\n  Error: ";
			debugText.text += e.Message;
		}
		
		debugText.text += GetInfo (128).Name;
		debugText.text += "\n";
	}
	
	public override string ToString ()
	{
		return string.Format ("[TestDatabase]: {0}", entries.Count.ToString ());
	}
	
	public BaseData GetInfo (int id)
	{
		return entries [id];
	}
}
