/*
 * Base stats and asset location for one character row, keyed by the inherited id. attack starts at
 * 100 and skills starts as an empty int list.
 */
using System.Collections.Generic;

[System.Serializable]
public class CharacterBaseData : BaseData
{
    public float moveSpeed;
    public int criticalHitRate;
    public int maxHealth;
    public int attack = 100;
    public int killReward;
    public List<int> skills;
    public string assetUrl;
    public string assetName;

    public CharacterBaseData(int id) : base(id)
    {
        skills = new List<int>();
    }
}
