using UnityEngine;

public class MissleMotor : MonoBehaviour
{
    public float speed;
    
    // Update is called once per frame
    void Update()
    {
        // Translate works in local space by default, so passing transform.forward gives a
        // direction rotated twice unless the object is upright.
        transform.Translate(transform.forward * speed * Time.deltaTime);
    }
}
