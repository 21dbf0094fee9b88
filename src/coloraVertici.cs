/*
 * At Start, gives every UV of this object's mesh one shared random coordinate, so the whole mesh
 * samples a single point of its texture.
 */
using UnityEngine;

public class coloraVertici : MonoBehaviour {
   private Vector2[] uvs;

    // Use this for initialization
    void Start () {
        Color caso = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1f);
        // Reading .mesh gives this filter its own mesh instance, so other objects sharing the
        // asset keep their UVs.
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        uvs = mesh.uv;

        Vector2 puntoPlat = new Vector2(Random.Range(0f, 1f), Random.Range(0f, 1f));

        for (int i = 0; i < uvs.Length; i++)
        {
            uvs[i] = puntoPlat;
           
        }

        mesh.uv = uvs;

    }
	
}
