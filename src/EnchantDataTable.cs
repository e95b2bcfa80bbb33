/*
 * ScriptableObject asset holding EnchantData rows. OnEnable creates an empty body on a fresh
 * asset, so reading Entries does not fail there.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EnchantDataTableBody : GameDataTableBody<EnchantData>
{
}

[System.Serializable]
public class EnchantDataTable : GameDataTable
{
    [SerializeField] public EnchantDataTableBody body;

    public List<EnchantData> Entries
    {
        get { return body.entries; }
    }

    // Use this for initialization
    public void OnEnable()
    {
        if (body == null)
        {
            body = new EnchantDataTableBody();
        }
    }
}
