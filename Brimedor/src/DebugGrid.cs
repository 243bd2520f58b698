/*
 * Builds a checkerboard mesh once at start: one unit quad on every other cell of a Rows by Columns
 * grid, shifted by one cell on odd rows, all facing negative z with 0–1 UVs. Changing Rows or
 * Columns later has no effect until Start runs again.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
public class DebugGrid : MonoBehaviour {
    public int Rows = 6;
    public int Columns = 10;

    private void Start() {
        var mesh = GetComponent<MeshFilter>().mesh;
        // Cleared first so the old triangle indices never point past the new, possibly shorter
        // vertex array.
        mesh.Clear();

        var grids = Rows*Columns;
        // Half the cells rounded up; with the default 6×10 grid that is 30 quads, 5 per row.
        var count = grids/2 + grids%2;
        var vertices = new Vector3[4*count];
        var normals = new Vector3[4*count];
        var uvs = new Vector2[4*count];
        var triangles = new int[6*count];

        var bounds = new Rect(Vector2.zero, new Vector2(Columns, Rows));
        var vertexIndex = 0;
        for (var row = 0; row < Rows; ++row) {
            // Odd rows start at column 1, so row 0 gets centres x=0,2,…,8 and row 1 gets
            // x=1,3,…,9.
            for (var col = 0; col + row%2 < Columns; col += 2) {
                var center = (Vector3)new Vector2(col + row%2, row);

                vertices[4*vertexIndex] = center + new Vector3(-0.5f, -0.5f);
                vertices[4*vertexIndex + 1] = center + new Vector3(0.5f, -0.5f);
                vertices[4*vertexIndex + 2] = center + new Vector3(0.5f, 0.5f);
                vertices[4*vertexIndex + 3] = center + new Vector3(-0.5f, 0.5f);

                normals[4*vertexIndex] = new Vector3(0, 0, -1);
                normals[4*vertexIndex + 1] = new Vector3(0, 0, -1);
                normals[4*vertexIndex + 2] = new Vector3(0, 0, -1);
                normals[4*vertexIndex + 3] = new Vector3(0, 0, -1);

                uvs[4*vertexIndex] = new Vector2(0, 0);
                uvs[4*vertexIndex + 1] = new Vector2(1, 0);
                uvs[4*vertexIndex + 2] = new Vector2(1, 1);
                uvs[4*vertexIndex + 3] = new Vector2(0, 1);

                // Two triangles per quad, corners 0-2-1 and 0-3-2, wound clockwise as seen from
                // negative z, which Unity treats as the front face.
                triangles[6*vertexIndex] = 4*vertexIndex;
                triangles[6*vertexIndex + 1] = 4*vertexIndex + 2;
                triangles[6*vertexIndex + 2] = 4*vertexIndex + 1;
                triangles[6*vertexIndex + 3] = 4*vertexIndex;
                triangles[6*vertexIndex + 4] = 4*vertexIndex + 3;
                triangles[6*vertexIndex + 5] = 4*vertexIndex + 2;

                vertexIndex++;
            }
        }

        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.uv = uvs;
        mesh.triangles = triangles;
    }
}
