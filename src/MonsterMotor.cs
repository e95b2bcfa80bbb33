using UnityEngine;

public class MonsterMotor : CMotor
{
    void Update ()
    {
        if ( stop == false && target != null)
        {
            transform.LookAt(target);
            
            float distance =  (target.position - transform.position).sqrMagnitude;
            // distance is the squared distance but is compared to 2*range, not range squared. With
            // range 1, movement stops within about 1.41 units.
            if ( distance > range + range )
            {
                transform.position += transform.forward * speed * Time.deltaTime;
            } 
        }
    }
    
    /// <summary>
    /// Handles an OnDie message; movement stays stopped until stop is cleared.
    /// </summary>
    public void OnDie( Notification notification )
    {
        this.stop = true;
    }
}
