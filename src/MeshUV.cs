/*
 * Replaces the mesh's UV coordinates with the configured array at start.
 */
using UnityEngine;

public class MeshUV : MonoBehaviour {
    
    public Vector2[] uvs;
    
    void Start () {   
        this.GetComponent<MeshFilter>().mesh.uv = this.uvs;
    }
}
