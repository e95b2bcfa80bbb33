/*
 * Keeps a background endless by moving a block one full map length ahead each time the camera
 * crosses the next threshold on x.
 */
using UnityEngine;

public class BackgroundScroll : MonoBehaviour
{
    public enum Direction
    {
        Horz = 0,
        Vert = 1,
    }
    
    public Transform mainCamera;
    
    public Transform[] block;
    
    public Vector3 blockSize = new Vector3( 27, 0, 0);
    
    public float speed = 1;
    
    Direction direction = Direction.Horz;
    
    int prevIndex = -1;

    Vector3 nextPosition;

    Vector3 mapSize;
    
    void Awake()
    {
        if (this.block.Length > 0)
        {
            this.direction = blockSize.x > 0 ? Direction.Horz : Direction.Vert;
            this.mapSize = blockSize*this.block.Length;
            // The first threshold sits half a block before the end. With two 27-wide blocks,
            // mapSize is 54, so the camera triggers at 40.5 and then at 67.5.
            this.nextPosition = blockSize * (this.block.Length - 0.5f);
        }
        else
        {
            this.enabled = false;
        }
    }
    
    void FixedUpdate()
    {
        int index = (int)mainCamera.position.x/(int)blockSize.x;
        if (mainCamera.position.x > this.nextPosition.x)
        {
            block[(index+1)%2].position += this.mapSize;
            this.nextPosition += blockSize;
        }
    }
}
