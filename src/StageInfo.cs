/*
 * Stage data: an array of spawn entries, each with time, count and id.
 */
using UnityEngine;

public struct SpawnInfo
{
    public float time;
    public int count;
    public int id;
}

public struct StageInfo
{
    public SpawnInfo[] spawnList;
}
