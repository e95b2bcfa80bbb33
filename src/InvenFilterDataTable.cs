/*
 * Defines filter rows that list main and sub item categories. It also defines a ScriptableObject
 * table of these rows that can export itself to JSON.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

[System.Serializable]
public class InvenFilterData : BaseData
{
    public List<ItemMainCategory> mainCategories;
    public List<ItemSubCategory> subCategories;

    /// <summary>
    /// The constructor leaves both category lists null until they are assigned or deserialized.
    /// </summary>
    public InvenFilterData(int id) : base(id)
    {
    }
}

[System.Serializable]
public class InvenFilterDataTableBody : GameDataTableBody<InvenFilterData>
{
}

[System.Serializable]
public class InvenFilterDataTable : GameDataTable
{
    [SerializeField] public InvenFilterDataTableBody body;

    public List<InvenFilterData> Entries
    {
        get { return body.entries; }
    }

    // Use this for initialization
    public void OnEnable()
    {
        if (body == null)
        {
            body = new InvenFilterDataTableBody();
        }
    }

    /// <summary>
    /// Serializes the whole table object rather than only body. Float values go through the
    /// registered float exporter.
    /// </summary>
    public string ToJson()
    {
        JsonMapper.RegisterExporter<float>(JsonExtend.float2double);
        string jsonString = JsonMapper.ToJson(this);
        return jsonString;
    }
}
