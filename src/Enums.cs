/*
 * Declares byte-backed character part slots, weapon kinds, easing curve kinds and difficulty
 * levels, all numbered implicitly from zero.
 */
using UnityEngine;

// Actor
public enum CharacterPartsType : byte
{
    None,
    Head, Body, Heart, Shield,
    HorseHead, HorseBody,
    Invalid,
};
public enum WeaponType
{
    None,
    Normal,
    Directly,
    Missile,
    Cannon,
    Arrow,
};

// Action
public enum EasingType
{
    Step,
    Linear,
    Sine, Quadratic, Cubic, Quartic, Quintic,
};

// Game Mode
public enum DifficultyMode
{
    Normal,
    Hard,
    VeryHard,
};
