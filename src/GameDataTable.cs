/*
 * Shared base types for game data. BaseData carries the id and name every row has.
 * GameDataTableBody<T> holds a serializable row list with lookup by id and JSON export.
 * GameDataTable is the empty ScriptableObject base that the table assets derive from.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

[System.Serializable]
public class BaseData
{
    [SerializeField] protected int id;
    [SerializeField] protected string name;

    public BaseData(int id)
    {
        this.id = id;
    }

    public int Id { get { return id; } set { id = value; } }
    public string Name { get { return name; } set { name = value; } }

    /// <summary>
    /// These return empty strings by default; rows that own assets override them.
    /// </summary>
    public virtual string GetMainAssetName() { return string.Empty; }
    public virtual string GetMainAssetUrl() { return string.Empty; }
}

[System.Serializable]
public class GameDataTableBody<T> where T : BaseData
{
    [SerializeField] public List<T> entries;

    public GameDataTableBody()
    {
        if (entries == null)
        {
            entries = new List<T>();
        }
    }

    /// <summary>
    /// Linear scan that returns the first row whose id matches and null when none does. With
    /// duplicate ids, the later rows are never found.
    /// </summary>
    public BaseData Find(int id)
    {
        foreach (T entry in entries)
        {
            if (entry.Id == id)
            {
                return entry;
            }
        }

        return null;
    }

    public string ToJson()
    {
        // Registers the float exporter on every call before serializing, so float fields are
        // written through JsonExtend.float2double.
        JsonMapper.RegisterExporter<float>(JsonExtend.float2double);
        string jsonString = JsonMapper.ToJson(this);
        return jsonString;
    }
}

public class GameDataTable : ScriptableObject
{

}
