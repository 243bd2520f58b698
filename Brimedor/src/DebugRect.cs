/*
 * Generic base for debug overlays that draw one coloured quad covering a rectangle supplied by a
 * subclass, with visibility read from and written to a debug setting the subclass chooses. Start
 * waits for DebugSettings to exist, then each Update rereads the setting, toggles the content
 * object and, when shown, rebuilds the quad from the current rectangle.
 */
using System.Collections;
using System.Diagnostics;
using JetBrains.Annotations;
using UnityEngine;

public abstract class DebugRect<T> : Singleton<T>
        where T : class {
    [SerializeField, UsedImplicitly]
    private GameObject content;

    [SerializeField]
    private MeshFilter filter;

    [SerializeField, UsedImplicitly]
    private MeshRenderer meshRenderer;

    [SerializeField]
    private Color32 color;

    protected abstract bool GetShow();
    protected abstract void SetShow(bool value);
    protected abstract Rect GetRect();

    /// <summary>
    /// Reads go straight to the subclass; setting stores the value and updates the content object
    /// at once.
    /// </summary>
    private bool Show {
        get { return GetShow(); }
        set {
            SetShow(value);
            UpdateContent(value);
        }
    }

    private void UpdateContent(bool value) {
        // The mesh is emptied on hide so a stale quad is not shown when the content is
        // reactivated.
        if (!value)
            filter.mesh.Clear();
        content.SetActive(value);
    }

    [UsedImplicitly]
    public IEnumerator Start() {
        // GetShow reads DebugSettings.Instance, so it cannot be called before that singleton
        // exists; this loop yields one frame at a time until it does.
        while (!DebugSettings.HasInstance()) {
            yield return null;
        }
        UpdateContent(Show);
    }

    [UsedImplicitly, Conditional("DEBUG")]
    public void Update() {
        var show = Show;
        UpdateContent(show);
        if (!show)
            return;
        DrawRect(GetRect());
    }

    /// <summary>
    /// Builds a single quad in the filter's local space from the rectangle's corners; a rect at
    /// (0,0) of size 10×6 gives corners (0,0), (10,0), (10,6), (0,6). Every vertex gets the
    /// serialized color.
    /// </summary>
    private void DrawRect(Rect rect) {
        var mesh = filter.mesh;
        mesh.Clear();

        var count = 1;
        var vertices = new Vector3[4*count];
        var colors = new Color32[4*count];
        var normals = new Vector3[4*count];
        var uvs = new Vector2[4*count];
        var triangles = new int[6*count];

        var vertexIndex = 0;
        var center = Vector2.zero;
        vertices[4*vertexIndex] = center + new Vector2(rect.xMin, rect.yMin);
        vertices[4*vertexIndex + 1] = center + new Vector2(rect.xMax, rect.yMin);
        vertices[4*vertexIndex + 2] = center + new Vector2(rect.xMax, rect.yMax);
        vertices[4*vertexIndex + 3] = center + new Vector2(rect.xMin, rect.yMax);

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

        triangles[6*vertexIndex] = 4*vertexIndex;
        triangles[6*vertexIndex + 1] = 4*vertexIndex + 2;
        triangles[6*vertexIndex + 2] = 4*vertexIndex + 1;
        triangles[6*vertexIndex + 3] = 4*vertexIndex;
        triangles[6*vertexIndex + 4] = 4*vertexIndex + 3;
        triangles[6*vertexIndex + 5] = 4*vertexIndex + 2;

        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.uv = uvs;
        mesh.triangles = triangles;
        mesh.colors32 = colors;
    }
}
