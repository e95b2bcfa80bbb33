/*
 * Base movement data for characters: a target, a stop range and a stop flag. speed is computed as
 * baseSpeed times the character's speedFactorFloat, with CharacterStats looked up on first use and
 * cached.
 */
using UnityEngine;

public class CMotor : MonoBehaviour, IMovable
{
    [HideInInspector]
    public Transform target;
    
    CharacterStats _charStats;
    
    [HideInInspector]
    public float range = 1;
    
    float _baseSpeed = 1;
    bool _stop = true;
        
    public CharacterStats charStats 
    {   
        get { 
            if (_charStats == null)
            {
                _charStats = GetComponent<CharacterStats>();
            }
            return _charStats;
        }
    }
    
    public float baseSpeed
    {
        get {
            return _baseSpeed;
        }
        set {
            _baseSpeed = value;
        }
    }
    
    public bool stop 
    {
        get
        {
            return _stop;
        }
        set 
        {
            _stop = value;
        }
    }
    
    public virtual float speed
    {
        get
        {
            return baseSpeed * charStats.speedFactorFloat;
        }
        // The setter discards assignments, so speed changes go through baseSpeed or the stats.
        set
        {
        }
    }
}
