/*
 * Data table asset of set-item entries. It creates an empty body on enable when none was
 * serialized.
 */
using UnityEngine;

	[System.Serializable]
public class SetItemsDataTable : GameDataTable
{	
	[SerializeField]
	public SetItemsDataTableBody body;
	
	public System.Collections.Generic.List<SetItemData> Entries
	{
		get { return body.entries; }
	}
		
	public void OnEnable ()
	{
		if (body == null)
			body = new SetItemsDataTableBody ();
	}
}
