/*
 * Describes the stat rolls for one main and sub item category at a given plv and rank. Each
 * RankStatData gives a stat type, a modifier, a selection rate and a min to max value range.
 */
using System.Collections.Generic;

[System.Serializable]
public class RankStatData
{
    public int selectionRate;
    public RPGStat.Type type;
    public RPGStat.Modifier modifier;
    public int minValue;
    public int maxValue;
}

[System.Serializable]
public class AutoRankStatsData : BaseData
{
    /// <summary>
    /// Upper bound for the stats entries; the list itself accepts any count, so callers must keep
    /// to it.
    /// </summary>
    public static readonly int MAX_STAT_DATA_COUNT = 10;

    public ItemMainCategory mainCategory;
    public ItemSubCategory subCategory;
    public int plv;
    public int rank;
    public List<RankStatData> stats;

    public AutoRankStatsData(int id) : base(id)
    {
        stats = new List<RankStatData>();
    }

    public override string ToString()
    {
        return string.Format("");
    }
}
