/*
 * Defines one row per lv with a currency type and amount and ten per-rank experience thresholds.
 * It also defines a ScriptableObject table of these rows whose ToString prints one row per line.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EnchantMetaData : BaseData
{
    public int lv;
    public int reqCurrencyType;
    public int reqCurrencyAmount;
    
    /// <summary>
    /// There is one threshold per rank from 1 to 10, kept as separate fields rather than an array.
    /// Code that picks a value by rank must therefore name the matching field.
    /// </summary>
    public int needExpRank1;
    public int needExpRank2;
    public int needExpRank3;
    public int needExpRank4;
    public int needExpRank5;
    public int needExpRank6;
    public int needExpRank7;
    public int needExpRank8;
    public int needExpRank9;
    public int needExpRank10;

    public EnchantMetaData(int id) : base(id) { }

    public override string ToString()
    {
        return string.Format("Id({0} = currencyType({1}), currencyAmount({2}), needExp1({3}), needExp2({4}), needExp3({5}), needExp4({6}), needExp5({7}), needExp6({8}), needExp7({9}), needExp8({10}), needExp9({11}), needExp10({12})",
            lv, reqCurrencyType, reqCurrencyAmount, needExpRank1, needExpRank2, needExpRank3, needExpRank4, needExpRank5, needExpRank6, needExpRank7, needExpRank8, needExpRank9, needExpRank10);
    }
}

[System.Serializable]
public class EnchantMetaDataTableBody : GameDataTableBody<EnchantMetaData>
{
}

[System.Serializable]
public class EnchantMetaDataTable : GameDataTable
{
    [SerializeField] public EnchantMetaDataTableBody body;

    public List<EnchantMetaData> Entries
    {
        get { return body.entries; }
    }

    // Use this for initialization
    public void OnEnable()
    {
        if (body == null)
        {
            body = new EnchantMetaDataTableBody();
        }
    }

    /// <summary>
    /// Appends each row's ToString followed by a newline, so an empty table yields an empty string.
    /// Example: two rows give the first row, a newline, the second row and a final newline.
    /// </summary>
    public override string ToString()
    {
        string result = string.Empty;
        foreach (EnchantMetaData item in Entries)
        {
            result += item.ToString() + "\n";
        }

        return result;
    }
}
