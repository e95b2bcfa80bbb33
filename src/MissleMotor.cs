using UnityEngine;

public class MissleMotor : MonoBehaviour
{
    public float speed;
    
    // Update is called once per frame
    void Update()
    {
        // Translate works in local space by default, so local forward moves along the missile's facing.
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }
}
