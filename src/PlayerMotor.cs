/*
 * Turns toward the target each frame and moves forward at CMotor speed until within range. An
 * OnDie message stops it.
 */
using UnityEngine;

public class PlayerMotor : CMotor
{
    GameCharacter character;
    
    void OnSpawned()
    {
        // The GameCharacter is fetched when OnSpawned arrives, not at Start.
        this.character = GetComponent<GameCharacter>();
    }
    
    void Update ()
    {
        if ( stop == false && target != null)
        {
            transform.LookAt(target);
            
            float distance =  (target.position - transform.position).sqrMagnitude;
            // Same squared-distance rule as the monster: movement stops within range.
            if ( distance > range * range )
            {
                transform.position += transform.forward * speed * Time.deltaTime;
            } 
        }
    }
    
    void OnDie()
    {
        this.stop = true;
    }
}
