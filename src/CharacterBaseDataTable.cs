/*
 * ScriptableObject asset holding CharacterBaseData rows. OnEnable makes sure a body exists,
 * Entries exposes its live list, and CreateItem builds a row for a given id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CharacterBaseDataTableBody : GameDataTableBody<CharacterBaseData>
{
}

[System.Serializable]
public class CharacterBaseDataTable : GameDataTable
{
    [SerializeField] public CharacterBaseDataTableBody body;

    public List<CharacterBaseData> Entries
    {
        get { return body.entries; }
    }

    // Use this for initialization
    public void OnEnable()
    {
        if (body == null)
        {
            body = new CharacterBaseDataTableBody();
        }
    }

    /// <summary>
    /// Only constructs the row. It is not added to Entries and the id is not checked against
    /// existing rows, so the caller must add it.
    /// </summary>
    public CharacterBaseData CreateItem(int id)
    {
        CharacterBaseData newItem = new CharacterBaseData(id);
        return newItem;
    }
}
