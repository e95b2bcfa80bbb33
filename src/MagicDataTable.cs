/*
 * Defines magic rows with a type, guidable and useCaster flags, a main asset and two effect asset
 * sets with point-name strings. It also defines a ScriptableObject table that reads rows by list
 * position or builds new ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MagicData : BaseData
{
    public MagicType type;
    public bool guidable;
    public bool useCaster;
    public string assetUrl;
    public string assetName;
    public string fxAssetUrl;
    public string fxAssetName;
    public string fxPointNames;
    public string selfFxAssetUrl;
    public string selfFxAssetName;
    public string selfFxPointNames;
    public string description = string.Empty;

    public MagicData(int id) : base(id)
    {
    }

    /// <summary>
    /// The main asset is assetUrl with assetName. The fx and selfFx assets are not reported through
    /// these overrides.
    /// </summary>
    public override string GetMainAssetName()
    {
        return assetName;
    }

    public override string GetMainAssetUrl()
    {
        return assetUrl;
    }
}

[System.Serializable]
public class MagicDataTableBody : GameDataTableBody<MagicData>
{
}

[System.Serializable]
public class MagicDataTable : GameDataTable
{
    [SerializeField] public MagicDataTableBody body;
    
    public List<MagicData> Entries
    {
        get { return body.entries; }
    }

    public MagicData this[int index]
    {
        // Indexes by position in Entries, not by id, and an index outside 0 to Count minus 1
        // throws ArgumentOutOfRangeException. Use body.Find to look up a row by id.
        get
        {
            return Entries[index];
        }
    }

    public void OnEnable()
    {
        if (body == null)
        {
            body = new MagicDataTableBody();
        }
    }

    public MagicData CreateEntry(int id)
    {
        // Returns a new row without adding it to the table.
        MagicData newData = new MagicData(id);
        return newData;
    }
}
