// Stand-in for the engine's rendering types, plain: nothing is drawn. Renderers (Renderer,
// MeshRenderer, SkinnedMeshRenderer, SpriteRenderer, MeshFilter), Camera, Canvas, CanvasGroup, GL,
// Gizmos, SortingLayer, Screen, SleepTimeout and Terrain keep what is set on them. A renderer's
// material is a blank one until set; Camera.main is a blank main camera when the scene has none
// (unless EngineLoop.Placeholders is off); an orthographic camera maps screen and world points.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material shared;
        private Material instance;

        public bool enabled { get; set; } = true;
        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }

        public Material sharedMaterial
        {
            get { return shared; }
            set { shared = value; instance = null; }
        }

        /// <summary>
        /// This renderer's own copy of the shared material (a blank one if none is set).
        /// </summary>
        public Material material
        {
            get
            {
                if (instance == null)
                {
                    instance = shared != null ? new Material(shared) : new Material { name = "Default-Material" };
                    shared = instance;
                }
                return instance;
            }
            set { shared = value; instance = value; }
        }

        /// <summary>
        /// Always one element, this renderer's own material, and the setter keeps only the first;
        /// Unity keeps one material per submesh.
        /// </summary>
        public Material[] materials
        {
            get { return new[] { material }; }
            set { material = value != null && value.Length > 0 ? value[0] : null; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        /// <summary>
        /// Empty in this stub, so the mesh is left as it is; Unity fills it with the current
        /// skinned pose.
        /// </summary>
        public void BakeMesh(Mesh mesh)
        {
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class MeshFilter : Component
    {
        private Mesh sharedMeshValue;

        public Mesh sharedMesh
        {
            get { return sharedMeshValue; }
            set { sharedMeshValue = value; }
        }

        public Mesh mesh
        {
            get { return sharedMeshValue ?? (sharedMeshValue = new Mesh()); }
            set { sharedMeshValue = value; }
        }
    }

    public sealed class Camera : Behaviour
    {
        public Color backgroundColor { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public Matrix4x4 projectionMatrix { get; set; } = Matrix4x4.identity;
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        /// <summary>
        /// The first enabled camera tagged MainCamera; a blank one is made if there is none.
        /// </summary>
        public static Camera main
        {
            // Any camera tagged MainCamera counts here, enabled or not; Unity looks only at
            // enabled ones and gives null rather than a new camera when none is found.
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                if (!EngineLoop.Placeholders)
                {
                    return null;
                }
                var go = new GameObject("Main Camera");
                go.tag = "MainCamera";
                return go.AddComponent<Camera>();
            }
        }

        /// <summary>
        /// Only set while a camera renders, which never happens here.
        /// </summary>
        public static Camera current { get { return null; } }

        public void ResetProjectionMatrix() { projectionMatrix = Matrix4x4.identity; }

        public void ResetWorldToCameraMatrix()
        {
        }

        // World units per pixel of an orthographic view.
        private float UnitsPerPixel { get { return 2f * orthographicSize / pixelHeight; } }

        /// <summary>
        /// Always maps as an orthographic camera, ignores the camera's rotation and adds position.z
        /// straight to the eye's z; Unity also handles perspective and rotated cameras.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float k = UnitsPerPixel;
            return new Vector3(eye.x + (position.x - pixelWidth / 2f) * k, eye.y + (position.y - pixelHeight / 2f) * k, eye.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float k = UnitsPerPixel;
            return new Vector3((position.x - eye.x) / k + pixelWidth / 2f, (position.y - eye.y) / k + pixelHeight / 2f, position.z - eye.z);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        /// <summary>
        /// Empty here, so no canvas is rebuilt; Unity brings the layout of every canvas up to date.
        /// </summary>
        public static void ForceUpdateCanvases()
        {
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    [System.Serializable]
    public struct Matrix4x4
    {
        public float m00, m10, m20, m30;
        public float m01, m11, m21, m31;
        public float m02, m12, m22, m32;
        public float m03, m13, m23, m33;

        public static Matrix4x4 identity
        {
            get { return new Matrix4x4 { m00 = 1f, m11 = 1f, m22 = 1f, m33 = 1f }; }
        }

        public float this[int row, int column]
        {
            get
            {
                // An index outside 0 to 15 falls to m33 here, where Unity throws
                // IndexOutOfRangeException.
                switch (row + column * 4)
                {
                    case 0: return m00; case 1: return m10; case 2: return m20; case 3: return m30;
                    case 4: return m01; case 5: return m11; case 6: return m21; case 7: return m31;
                    case 8: return m02; case 9: return m12; case 10: return m22; case 11: return m32;
                    case 12: return m03; case 13: return m13; case 14: return m23; default: return m33;
                }
            }
            set
            {
                switch (row + column * 4)
                {
                    case 0: m00 = value; break; case 1: m10 = value; break; case 2: m20 = value; break; case 3: m30 = value; break;
                    case 4: m01 = value; break; case 5: m11 = value; break; case 6: m21 = value; break; case 7: m31 = value; break;
                    case 8: m02 = value; break; case 9: m12 = value; break; case 10: m22 = value; break; case 11: m32 = value; break;
                    case 12: m03 = value; break; case 13: m13 = value; break; case 14: m23 = value; break; default: m33 = value; break;
                }
            }
        }

        public static Matrix4x4 Scale(Vector3 vector)
        {
            return new Matrix4x4 { m00 = vector.x, m11 = vector.y, m22 = vector.z, m33 = 1f };
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            var result = new Matrix4x4();
            for (int row = 0; row < 4; row++)
            {
                for (int column = 0; column < 4; column++)
                {
                    float sum = 0f;
                    for (int k = 0; k < 4; k++)
                    {
                        sum += a[row, k] * b[k, column];
                    }
                    result[row, column] = sum;
                }
            }
            return result;
        }
    }

    public static class GL
    {
        public static bool invertCulling { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }

    /// <summary>
    /// Each sorting layer name gets its own id, in the order first asked for.
    /// </summary>
    public static class SortingLayer
    {
        private static readonly List<string> names = new List<string> { "Default" };

        public static int NameToID(string name)
        {
            int index = names.IndexOf(name);
            if (index < 0)
            {
                names.Add(name);
                index = names.Count - 1;
            }
            return index;
        }
    }

    /// <summary>
    /// A 1920 by 1080 screen.
    /// </summary>
    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public sealed class Terrain : Behaviour
    {
        public TerrainData terrainData { get; set; }

        /// <summary>
        /// Always 0 here; Unity gives the terrain's height at that point.
        /// </summary>
        public float SampleHeight(Vector3 worldPosition) { return 0f; }
    }

    public sealed class TerrainData : Object
    {
        public int alphamapWidth { get; set; }
        public int alphamapHeight { get; set; }
        public Vector3 size { get; set; }

        /// <summary>
        /// A zero-filled array with one layer here; Unity returns the painted weights, one entry
        /// per terrain layer.
        /// </summary>
        public float[,,] GetAlphamaps(int x, int y, int width, int height) { return new float[height, width, 1]; }
    }
}
