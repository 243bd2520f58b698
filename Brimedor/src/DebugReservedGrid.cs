/*
 * Overlay that draws one coloured square per key of the stage registry's reserved-grid table,
 * rebuilding the mesh every frame while the ReservedTiles debug setting is on. Start waits for
 * DebugSettings before applying the setting; Update then copies any change of the setting into
 * Show, whose setter clears the mesh when hiding and toggles the content object.
 */
using System.Collections;
using System.Diagnostics;
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;

public class DebugReservedGrid : Singleton<DebugReservedGrid> {
    [SerializeField, UsedImplicitly]
    private GameObject content;

    [SerializeField]
    private MeshFilter filter;

    [SerializeField, UsedImplicitly]
    private MeshRenderer meshRenderer;

    [SerializeField]
    private Color32 color;

    /// <summary>
    /// Cached copy of the ReservedTiles setting; unserialized, so it starts false and only changes
    /// through Show.
    /// </summary>
    [System.NonSerialized]
    private bool show;

    private bool Show {
        get { return show; }
        set {
            show = value;
            if (!value)
                filter.mesh.Clear();
            content.SetActive(value);
        }
    }

    [UsedImplicitly]
    public IEnumerator Start() {
        while (!DebugSettings.HasInstance()) {
            yield return null;
        }
        Show = DebugSettings.Instance.ReservedTiles;
    }

    [UsedImplicitly, Conditional("DEBUG")]
    private void Update() {
        // Only reassigned on change, so the clear and SetActive in the setter do not run every
        // frame.
        if (Show != DebugSettings.Instance.ReservedTiles)
            Show = DebugSettings.Instance.ReservedTiles;

        if (!Show)
            return;

        var mesh = filter.mesh;
        mesh.Clear();

        // Each key serves as a cell centre; the arrays are sized from the key count and the loop
        // writes exactly one quad per key.
        var coords = Stage.Instance.Registry.ReservedGrids.Keys;
        var count = coords.Count;
        var vertices = new Vector3[4*count];
        var colors = new Color32[4*count];
        var normals = new Vector3[4*count];
        var uvs = new Vector2[4*count];
        var triangles = new int[6*count];

        var vertexIndex = 0;
        foreach (var coord in coords) {
            var center = coord;
            // Squares are 0.9 wide, leaving a 0.1 gap between neighbours; a key at (3,2) gives
            // corners from (2.55,1.55) to (3.45,2.45).
            vertices[4*vertexIndex] = center + new Vector2(-0.45f, -0.45f);
            vertices[4*vertexIndex + 1] = center + new Vector2(0.45f, -0.45f);
            vertices[4*vertexIndex + 2] = center + new Vector2(0.45f, 0.45f);
            vertices[4*vertexIndex + 3] = center + new Vector2(-0.45f, 0.45f);

            colors[4*vertexIndex] = color;
            colors[4*vertexIndex + 1] = color;
            colors[4*vertexIndex + 2] = color;
            colors[4*vertexIndex + 3] = color;

            normals[4*vertexIndex] = new Vector3(0, 0, -1);
            normals[4*vertexIndex + 1] = new Vector3(0, 0, -1);
            normals[4*vertexIndex + 2] = new Vector3(0, 0, -1);
            normals[4*vertexIndex + 3] = new Vector3(0, 0, -1);

            uvs[4*vertexIndex] = new Vector2(0, 0);
            uvs[4*vertexIndex + 1] = new Vector2(1, 0);
            uvs[4*vertexIndex + 2] = new Vector2(1, 1);
            uvs[4*vertexIndex + 3] = new Vector2(0, 1);

            // Same winding as the other debug quads, 0-2-1 and 0-3-2, front-facing toward negative
            // z.
            triangles[6*vertexIndex] = 4*vertexIndex;
            triangles[6*vertexIndex + 1] = 4*vertexIndex + 2;
            triangles[6*vertexIndex + 2] = 4*vertexIndex + 1;
            triangles[6*vertexIndex + 3] = 4*vertexIndex;
            triangles[6*vertexIndex + 4] = 4*vertexIndex + 3;
            triangles[6*vertexIndex + 5] = 4*vertexIndex + 2;

            vertexIndex++;
        }

        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.uv = uvs;
        mesh.triangles = triangles;
        mesh.colors32 = colors;
    }

    /// <summary>
    /// Record pairing an effect source with a rectangle and a remaining time, all settable after
    /// construction.
    /// </summary>
    private class Entry {
        public Entry(IEffectSource source, Rect bounds, UnitSide side, float timeLeft) {
            Source = source;
            Bounds = bounds;
            TimeLeft = timeLeft;
        }

        public Rect Bounds { get; set; }
        public float TimeLeft { get; set; }
        public IEffectSource Source { get; set; }
    }
}
