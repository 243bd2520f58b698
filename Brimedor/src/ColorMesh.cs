/*
 * On start, takes this object's mesh (a baked snapshot if it is skinned, otherwise the shared
 * mesh), paints a vertex color gradient from white toward black, and shows the result on a new
 * GameObject.
 */
using UnityEngine;

public class ColorMesh : MonoBehaviour {

    // Use this for initialization
    public void Start()
    {

        Mesh mesh = null;
        
        SkinnedMeshRenderer smr = GetComponent<SkinnedMeshRenderer>();
        if (smr != null)
        {
            mesh = new Mesh();

            smr.BakeMesh(mesh);
        }
        else
        {
            mesh = GetComponent<MeshFilter>().sharedMesh;
        }

        //color generation
        Color[] colors = new Color[mesh.vertexCount];
        for (int i = 0; i < mesh.vertexCount; i++)
        {
            // Vertex i of n gets t = i/n. With 4 vertices that gives 0, 0.25, 0.5 and 0.75, so the
            // last vertex never reaches full black.
            colors[i] = Color.Lerp(Color.white, Color.black, (float)i / mesh.vertexCount);
        }
        mesh.colors = colors;
        GameObject newGO = new GameObject();
        MeshFilter newMF = newGO.AddComponent<MeshFilter>();
        newMF.mesh = mesh;
        MeshRenderer newMR = newGO.AddComponent<MeshRenderer>();
    }
}
