/*
 * Wraps AutoRankStatsData rows in a ScriptableObject asset. OnEnable creates an empty body when
 * none was serialized, so Entries can be read on a fresh asset.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AutoRankStatsTableBody : GameDataTableBody<AutoRankStatsData>
{
}

[System.Serializable]
public class AutoRankStatsTable : GameDataTable
{
    [SerializeField] public AutoRankStatsTableBody body;

    public List<AutoRankStatsData> Entries
    {
        // Returns the body's own list, so edits made through Entries change the table itself.
        get { return body.entries; }
    }

    // Use this for initialization
    public void OnEnable()
    {
        if (body == null)
        {
            body = new AutoRankStatsTableBody();
        }
    }
}
