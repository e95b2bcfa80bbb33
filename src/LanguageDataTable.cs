/*
 * Holds text per id in two string fields, en and kr, inside a ScriptableObject table. OnEnable
 * guarantees a body, and CreateItem builds a row without adding it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LanguageBaseData : BaseData
{
    /// <summary>
    /// Both strings are null on a newly created row, so readers must handle text that is missing in
    /// either field.
    /// </summary>
    public string en;
    public string kr;

    public LanguageBaseData(int id) : base(id)
    {
    }
}

[System.Serializable]
public class LanguageDataTableBody : GameDataTableBody<LanguageBaseData>
{
}

[System.Serializable]
public class LanguageDataTable : GameDataTable
{
    [SerializeField] public LanguageDataTableBody body;

    public List<LanguageBaseData> Entries
    {
        get { return body.entries; }
    }

    // Use this for initialization
    public void OnEnable()
    {
        if (body == null)
        {
            body = new LanguageDataTableBody();
        }
    }

    public LanguageBaseData CreateItem(int id)
    {
        LanguageBaseData newItem = new LanguageBaseData(id);
        return newItem;
    }
}
