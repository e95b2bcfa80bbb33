/*
 * Defines set item rows, each with a description and a stat list, plus their serializable body.
 * MAX_STATS_COUNT is a limit that the list itself does not enforce.
 */
using System.Collections.Generic;

[System.Serializable]
public class SetItemData : BaseData
{
    public static readonly int MAX_STATS_COUNT = 5;

    public string desc;
    public List<RPGStat> stats;

    public SetItemData(int id) : base(id)
    {
        stats = new List<RPGStat>();
    }
}

[System.Serializable]
public class SetItemsDataTableBody : GameDataTableBody<SetItemData>
{
}
