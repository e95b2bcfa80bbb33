/*
 * Wraps an ItemData definition as an item instance with its own sequential uid from
 * GameIdGenerator. Create builds one either from a GameDatabase lookup by data id or directly from
 * data.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalroRio;

public class GameItem
{
	public long uid;
	public int count;
	public List<long> skillIDs ;
	
	private ItemData baseData;

	public GameItem(ItemData data)
	{
		uid = GameIdGenerator.GetInt64New();
		baseData = data;
		
		// skillIDs has no initializer, so a fresh list is always created here.
		if (skillIDs == null)
			skillIDs = new List<long>();
	}

	public ItemData BaseData {
		get {
			return baseData;
		}
	}

	
	public ItemData GetData()
	{
		return baseData;
	}
	
	
	/// <summary>
	/// Each read calls Skill.CreateWithItem and spawns a new pooled Skill, or returns null when the
	/// item has no main skill, so callers should keep the result.
	/// </summary>
	public Skill MainSkill {
		get {
			return Skill.CreateWithItem (this);
		}
	}
	
	public UISprite SpawnIcon()
	{
		return UnitySingletonPersistent<Pools>.Instance.Spawn(baseData.iconAssetName, baseData.iconAssetUrl).GetComponent<UISprite>();
	}
	public static GameItem Create(int itemDataId)
	{
		ItemData def = UnitySingletonPersistent<GameDatabase>.Instance.GetData<ItemData> (itemDataId);
		return Create (def);
	}
	public static GameItem Create(ItemData data)
	{
		GameItem item = new GameItem(data);
		return item;
	}
	
	public DamageType GetDamageType()
	{
		return baseData.damageType;
	}

	public override string ToString ()
	{
		return string.Format ("[GameItem: uid={0}, DataId={1}]", uid.ToString () ,BaseData.Id.ToString ());
	}
}
