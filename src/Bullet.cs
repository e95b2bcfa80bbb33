/*
 * Pooled projectile that carries a skill from a shooter to a target. The Spawn methods take an
 * instance from the pool and reset it through Init. The Shoot overloads place it at a gun point,
 * copy the shooter's team and start its BulletMotor toward a fixed point or a homing transform.
 * The first qualifying trigger contact, or the end of the flight, calls Hit, which applies the
 * skill and returns the bullet to the pool.
 */
using UnityEngine;
using ZalroRio;

public class Bullet : WorldObject, IBullet
{
    [HideInInspector]
    public Skill skill;
    [HideInInspector]
    public GameCharacter shooter;
    [HideInInspector]
    public bool netArrow;
    [HideInInspector]
    public BulletMotor motor;

    bool hitted = false;    
    
    CharacterPartsType cachedHitType;
    
    /// <summary>
    /// Maps a collider name to a body part. Any name not listed falls back to Body.
    /// </summary>
    public static CharacterPartsType GetPartTypeWithColliderName(string colliderName)
    {
        if (colliderName == "Head_Collider")
        {
            return CharacterPartsType.Head;
        }
        
        if (colliderName == "Body_Collider")
        {
            return CharacterPartsType.Body;
        }

        if (colliderName == "HorseHead_Collider")
        {
            return CharacterPartsType.HorseHead;
        }
        
        if (colliderName == "HorseBody_Collider")
        {
            return CharacterPartsType.HorseBody;
        }
        
        return CharacterPartsType.Body;
    }
    
    public static Bullet Shoot(GameCharacter shooter, Transform gunPoint, string assetName, string assetUrl, bool fly, Vector3 targetPos)
    {
        // Without a gun point, the bullet starts at the shooter's transform, so the shooter must
        // then be non-null.
        if (gunPoint == null)
        {
            gunPoint = shooter.transform;
        }
        Bullet bullet = Bullet.Spawn( assetName, assetUrl, gunPoint.position, gunPoint.rotation, null );
        return Shoot( shooter, bullet, fly, targetPos);
    }
    
    public static Bullet Shoot(GameCharacter shooter, Transform gunPoint, string assetName, string assetUrl, bool fly, Transform homingTarget)
    {
        if (gunPoint == null)
        {
            gunPoint = shooter.transform;
        }
        Bullet bullet = Bullet.Spawn( assetName, assetUrl, gunPoint.position, gunPoint.rotation, null );
        return Shoot( shooter, bullet, fly, homingTarget);
    }

    public static Bullet Shoot(GameCharacter shooter, Bullet bullet, bool fly, Vector3 targetPos)
    {
        _Shoot(shooter, bullet, fly);
        bullet.motor.TargetPos = targetPos;
        return bullet;
    }
    
    public static Bullet Shoot(GameCharacter shooter, Bullet bullet, bool fly, Transform homingTarget)
    {
        _Shoot(shooter, bullet, fly);
        bullet.motor.HomingTarget = homingTarget;
        return bullet;
    }
    
    private static void _Shoot(GameCharacter shooter, Bullet bullet, bool fly)
    {
        // With no shooter, the motor stays disabled and no team is copied, though the calling
        // Shoot overload still assigns the target.
        if (shooter == null)
        {
            return;
        }
    
        bullet.shooter = shooter;
        bullet.SetTeamFlag(shooter.GetTeamFlag());
        BulletMotor motour = bullet.motor;
        motour.enabled = true;
        // The fly curves add offsets on each axis to the straight path, so passing false for fly
        // sends the bullet in a straight line.
        motour.applyFlyCurveX = fly;
        motour.applyFlyCurveY = fly;
        motour.applyFlyCurveZ = fly;
    }
    
    public static Bullet SpawnWithItem(GameItem item)
    {
        Transform trm = UnitySingletonPersistent<Pools>.Instance.Spawn(item.BaseData.assetName, item.BaseData.assetUrl);
        Bullet bullet = trm.GetComponent<Bullet>();
        if (bullet == null)
        {
            throw new System.ArgumentNullException("Bullet: Can't to spawn");
        }
        bullet.Init();
        bullet.skill = item.MainSkill;
        return bullet;
    }
    
    public static Bullet SpawnWithSkill(Skill skill)
    {        
        Transform trm = UnitySingletonPersistent<Pools>.Instance.Spawn(skill.BaseData.bulletAssetName, skill.BaseData.bulletAssetUrl);
        Bullet bullet = trm.GetComponent<Bullet>();
        if (bullet == null)
        {
            throw new System.ArgumentNullException("component");
        }
        bullet.Init();
        bullet.skill = skill;
        return bullet;
    }

    public static Bullet Spawn(string assetName, string assetUrl, Vector3 pos, Quaternion rot, Transform parent)
    {        
        Transform trm = UnitySingletonPersistent<Pools>.Instance.Spawn(assetName, assetUrl, pos, rot, parent);
        Bullet bullet = trm.GetComponent<Bullet>();
        if (bullet == null)
        {
            throw new System.ArgumentNullException("component");
        }
        bullet.Init();
        return bullet;
    }
    
    public static void Despawn(Transform instance)
    { 
        UnitySingletonPersistent<Pools>.Instance.Despawn(instance);
    }

    /// <summary>
    /// Clears per-shot state because pooled instances are reused. Skill, shooter, hit flag and net
    /// flag are reset, the motor is looked up once and cached, and leftover particles are cleared.
    /// </summary>
    protected override void Init()
    {
        base.Init();

        this.skill = null;
        this.shooter = null;
        if (null == this.motor)
        {
            this.motor = this.GetComponent<BulletMotor>();
        }

        this.hitted = false;
        this.netArrow = false;

        if (this.particleSystem)
        {
            this.particleSystem.Clear();
        }
    }
        
    public bool IsFlying()
    {
        return this.motor ? this.motor.enabled : false;
    }
    
    void OnTriggerEnter(Collider other)
    {        
        // The hitted flag limits each shot to one Hit even if more trigger contacts arrive.
        if (this.hitted == true)
        {
            return;
        }    
    
        // Colliders without a rigidbody are ignored, because characters are found through the
        // attached rigidbody.
        if (other.attachedRigidbody == null)
        {
            return;
        }
        
        // validTargets is a flag set. A skill that can target enemies hits only a living character
        // of another team, and ignores every other contact, ground included. Bullets with no
        // skill, or no enemy flag, stop only on colliders tagged Ground.
        if (this.skill != null && (this.skill.BaseData.validTargets & TargetType.Enemy) > 0)
        {
            GameCharacter character = other.attachedRigidbody.GetComponent<GameCharacter>();
            if (null == character || 
                true == character.IsDead() || 
                character.GetTeamFlag() == this.GetTeamFlag())
            {
                return;
            }
    
            if (skill != null)
            {
                // The struck character becomes the skill's target before Hit applies the skill.
                skill.targetInfo.target = character;
            }
            
            this.Hit();
        }
        else if (other.tag == Tags.Ground)
        {
            this.Hit();
        }
    }
    
    /// <summary>
    /// BulletMotor sends this message when the flight ends, so a bullet that touches nothing still
    /// applies its skill at the end point.
    /// </summary>
    void OnBulletMovingFinished()
    {
        this.Hit();
    }
    
    void Hit()
    {    
        this.hitted = true;
        if (skill != null)
        {
            skill.Apply();
        }
        
        Bullet.Despawn(this.transform);
    }
    
    void __Hit(GameCharacter target, CharacterPartsType hitPart, Vector3 targetPos)
    {
        hitted = true;
        
        if (target == null)
        {            
            Bullet.Despawn(this.transform);
            return;
        }
        if (hitPart == CharacterPartsType.Invalid)
        {
            Bullet.Despawn(this.transform);
            return;
        }
        
        if (skill != null)
        {
            skill.targetInfo.target = target;
            skill.targetInfo.targetPos = targetPos;
            skill.Apply();
        }
        
        Bullet.Despawn(this.transform);
    }
    
    public override string ToString()
    {
        // Shows the skill uid, or an empty value when there is no skill.
        return string.Format("[Bullet haveSkill={0}]", this.skill != null ? this.skill.uid.ToString() : string.Empty);
    }
}
