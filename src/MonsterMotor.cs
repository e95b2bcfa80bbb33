using UnityEngine;

public class MonsterMotor : CMotor
{
    void Update ()
    {
        if ( stop == false && target != null)
        {
            transform.LookAt(target);
            
            float distance =  (target.position - transform.position).sqrMagnitude;
            // distance is the squared distance, so it is compared to range squared.
            if ( distance > range * range )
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
