/*
 * Fading overlay of targeting rectangles. Callers report a source and its rectangle through the
 * static Add, which refreshes the existing entry for that source or appends a new one with
 * Duration seconds to live. While the Targeting setting is on, each Update rebuilds one quad per
 * entry, coloured by the source's side and faded by its remaining time, then counts the time down
 * and drops expired entries.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class DebugTargeting : Singleton<DebugTargeting> {
    /// <summary>
    /// Seconds an entry lives after its last Add; also the remaining time that maps to full alpha
    /// in FindVertexColor.
    /// </summary>
    private const float Duration = 0.5f;

    [SerializeField, UsedImplicitly]
    private GameObject content;

    [SerializeField]
    private MeshFilter filter;

    [SerializeField, UsedImplicitly]
    private MeshRenderer meshRenderer;

    [SerializeField]
    private Color32 vikingColor;

    [SerializeField]
    private Color32 trollColor;

    [System.NonSerialized]
    private bool show;

    /// <summary>
    /// Shared between Add, which fills it, and Update, which draws, ages and prunes it.
    /// </summary>
    private readonly List<Entry> entries = new List<Entry>();

    public bool Show {
        get { return show; }
        set {
            show = value;
            Toggle(value);
        }
    }

    private void Toggle(bool value) {
        if (!value) {
        }
        content.SetActive(value);
    }

    [UsedImplicitly]
    public IEnumerator Start() {
        // Waits until DebugSettings exists, since the initial visibility is read from it.
        while (!DebugSettings.HasInstance()) {
            yield return null;
        }
        Show = DebugSettings.Instance.Targeting;
    }

    [Conditional("DEBUG")]
    private void Clear() {
        var mesh = filter.mesh;
        mesh.Clear();

        entries.Clear();
    }

    [UsedImplicitly, Conditional("DEBUG")]
    private void Update() {
        if (!DebugSettings.Instance.Targeting) {
            entries.Clear();
            return;
        }

        var mesh = filter.mesh;
        mesh.Clear();

        var count = entries.Count;
        var vertices = new Vector3[4*count];
        var colors = new Color32[4*count];
        var normals = new Vector3[4*count];
        var uvs = new Vector2[4*count];
        var triangles = new int[6*count];

        var vertexIndex = 0;
        // Walks backwards so RemoveAt(i) further down does not shift entries still to be visited.
        // An entry that expires is still drawn this frame, so all count quads in the arrays get
        // filled.
        for (var i = entries.Count - 1; i >= 0; i--) {
            var entry = entries[i];

            // Corners are centre ± half size, i.e. the rectangle's own corners; a rect at (2,1) of
            // size 4×2 gives (2,1), (6,1), (6,3), (2,3).
            var center = (Vector2)entry.Bounds.center;
            vertices[4*vertexIndex] = center +
                new Vector2((-entry.Bounds.width)/2f, (-entry.Bounds.height)/2f);
            vertices[4*vertexIndex + 1] = center +
                new Vector2(entry.Bounds.width/2f, (-entry.Bounds.height)/2f);
            vertices[4*vertexIndex + 2] = center +
                new Vector2(entry.Bounds.width/2f, entry.Bounds.height/2f);
            vertices[4*vertexIndex + 3] = center +
                new Vector2((-entry.Bounds.width)/2f, entry.Bounds.height/2f);

            var color = FindVertexColor(entry);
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

            vertexIndex++;

            // Time decays only while the Targeting setting is on. With it off, the list is emptied
            // each frame.
            entry.TimeLeft -= Time.deltaTime;
            if (entry.TimeLeft <= 0)
                entries.RemoveAt(i);
        }

        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.uv = uvs;
        mesh.triangles = triangles;
        mesh.colors32 = colors;
    }

    private Color32 FindVertexColor(Entry entry) {
        // Alpha scales with time left, up to 127: 0.5 s left gives 127, 0.25 s gives 127*0.25/0.5
        // = 63.5, truncated to 63.
        var alpha = (byte)(127*entry.TimeLeft/Duration);
        switch (entry.Source.Side) {
            case UnitSide.None:
                return new Color32(255, 255, 255, alpha);
            case UnitSide.Enemy:
                return new Color32(trollColor.r, trollColor.g, trollColor.b, alpha);
            case UnitSide.Player:
                return new Color32(vikingColor.r, vikingColor.g, vikingColor.b, alpha);
            default:
                // Any side not listed gets fully transparent black.
                return new Color32(0, 0, 0, 0);
        }
    }

    [Conditional("DEBUG")]
    public static void Add(IEffectSource source, Rect bounds) {
        // Nothing is recorded without a live, enabled instance.
        if (!DebugTargeting.HasInstance() || !DebugTargeting.Instance.enabled)
            return;

        // The object casts make these reference comparisons. The two shared default sources are
        // never merged, so each call with one of them appends a new entry; any other source
        // already in the list just gets its bounds and time reset.
        if ((object)source != NoEffectSource.Default && (object)source != SpellEffectSource.Default) {
            foreach (var entry in DebugTargeting.Instance.entries) {
                if ((object)entry.Source != source)
                    continue;

                entry.Bounds = bounds;
                entry.TimeLeft = Duration;
                return;
            }
        }

        DebugTargeting.Instance.entries.Add(new Entry(source, bounds, source.Side, Duration));
    }

    /// <summary>
    /// Per-source record; TimeLeft is counted down by Update and reset to Duration by Add.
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
