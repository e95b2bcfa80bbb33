/*
 * Declares small contracts for casting, id generation, movement, skill casting, per-object
 * actions, use, team flags, and weapons that load a bullet, fire and report whether one is loaded.
 */
using UnityEngine;

public interface ICastable
{
    void Cast();
}

public interface IIdGenerator
{
    int GetNewId();
}

public interface IMovable
{
    float speed { get; set; }
    bool stop { get; set; }
}

public interface ISkillCaster
{
    Skills skills { get; }
    void CastSkill(Skill skill);
}

public interface ITriggerAction
{
    void Excute(GameObject go);
}

public interface IUseable
{
    void Use();
}

public interface ITeamable
{
    int GetTeamFlag();
    void SetTeamFlag(int teamFlag);
}

public interface IWeapon
{
    void ReloadBullet(ZalroRio.IBullet bullet);
    void Fire();
    bool bulletLoaded();
}
