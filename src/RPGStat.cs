using System;
using UnityEngine;

[System.Serializable]
public class RPGStat
{
    /// <summary>
    /// Stat kinds; values are stored by position, so new kinds go at the end.
    /// </summary>
    public enum Type
    {
        None,
        // Attack.
        AttackMin,
        AttackMax,

        // Defence.
        ReduceDamage,
        Health,

        // Critical.
        CriticalRate,
        CriticalDamage,

        // Gun-zoom
        MaxZoom,    // 최대 줌 가능한 카메라 FOV 값.
        ZoomSpeed,  // 총을 겨누기 위해서 카메라의 FOV 값을 조정할 때 적용할 비율.
        ZoomSensitive,  // 줌 할 때의 시점 움직임 민감도 조절.

        // Game play.
        WeaponCooltime, // 무기 재사용 시간.
        AimCancelRate,  // 조준 취소될 확률.

        // Ranking.
        Shield, // 쉴드.
        Defense, // 풀링 타임 영향 인자.
    };

    /// <summary>
    /// How value applies: replace, add, or scale by percent.
    /// </summary>
    public enum Modifier
    {
        Set,
        Added,
        Percent
    };

    public Type type;
    public Modifier modifier;
    public int value;

    public static string GetName(Type i) { return i.ToString(); }
}
