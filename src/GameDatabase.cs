/*
 * Fills two lookups on Awake, one keyed by id from five data tables and one keyed by name from the
 * language table, then returns typed records by id and localized strings by name. GetData and
 * GetText both read what Init fills, so they only work after Init has run.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class GameDatabase : UnitySingletonPersistent<GameDatabase>
{
	public ItemDataTable items;
	public CharacterBaseDataTable characters;
	public MagicDataTable magics;
	public SkillDataTable skills;
	public StageDataTable stages;
	public LanguageDataTable languages;

	/// <summary>
	/// Five tables share this one key space, so an id that appears in two tables makes
	/// Dictionary.Add throw during Init.
	/// </summary>
	private Dictionary<int, BaseData> entries = new Dictionary<int, BaseData>();
	private Dictionary<string, LanguageBaseData> langDict;

    public override void Awake()
    {
        base.Awake();
        Init();
    }

	private void Init()
	{
		Debug.Log("[GameDatabase] Initializing...");

		langDict = new Dictionary<string, LanguageBaseData>();

		foreach(CharacterBaseData c in characters.Entries)
		{
			entries.Add(c.Id, c);
		}
		foreach(ItemData i in items.Entries)
		{
			entries.Add(i.Id, i);
		}
		foreach(MagicData m in magics.Entries)
		{
			entries.Add(m.Id, m);
		}
		foreach (GameSkillData s in skills.Entries)
		{
			entries.Add(s.Id, s);
		}
		foreach(StageBaseData s in stages.Entries)
		{
			entries.Add(s.Id, s);
		}
		foreach(LanguageBaseData lang in languages.Entries)
		{
			langDict.Add(lang.Name, lang);
		}
	}

	public T GetData<T>(int id) where T : BaseData
	{
        if (entries.ContainsKey(id))
        {
            // The "as" cast returns null when the stored record is not a T.
            return entries[id] as T;
        }
        else
        {
            CDebug.LogError("GameDatabase: Can not find a item data(Id:{0}).", id);
            return null;
        }
	}

	public string GetText(string name, SystemLanguage language)
	{
		if (langDict.ContainsKey(name))
		{
			// Only Korean selects kr; any other language falls back to en.
			switch (language)
			{
				case SystemLanguage.Korean:
					return langDict[name].kr;
				default:
					return langDict[name].en;
			}
		}
		else
		{
			// An unknown name gives an empty string and, unlike GetData, logs nothing.
			return string.Empty;
		}
	}

	public string GetText(string name)
	{
		return GetText(name, Application.systemLanguage);
	}
}
