/*
 * Draws a quad highlight over one grid row (direction X) or one grid column (direction Y). Awake
 * registers the component in InstanceX or InstanceY according to its direction, so a later one of
 * the same direction replaces the earlier. Start rebuilds the mesh as a unit quad, records the
 * material's overlay colour and hides the highlight. Place and PlaceDangerField then position and
 * scale it from the stage's game field, grid rect and lane rule, and enable the renderer. Both of
 * them use the material set in Start, so they need Start to have run first.
 */
using System.Linq;
using UnityEngine;
using TrollsModel.Rules;

/// <summary>
/// Responsible for drawing the highlights rectangles inside the grid.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class GridHighlight : MonoBehaviour
{
    public bool FullScreen;
    private Renderer cachedRenderer;
    public Direction direction;
    private Color defaultColor;        
    private Material material;

    private const string colorProp = "_OverlayColor";
    [SerializeField]
    private Vector2 offset;
    [SerializeField]
    private string zLayer = "Default";
        
    public enum Direction
    {
        X, Y
    }

    public static GridHighlight InstanceX { get; set; }
    public static GridHighlight InstanceY { get; set; }

    /// <summary>
    /// The lookup is cached on first use, so Hide can run whether or not Start has run.
    /// </summary>
    private Renderer myRenderer
    {
        get
        {
            if (cachedRenderer == null)
            {
                cachedRenderer = GetComponent<Renderer>();
            }
            return cachedRenderer;
        }
    }

    public void Awake()
    {
        switch (direction)
        {
            case GridHighlight.Direction.X:
                InstanceX = this;
                break;
            case GridHighlight.Direction.Y:
                InstanceY = this;
                break;
        }
    }

    // Use this for initialization
    void Start()
    {                
        // The per-renderer material copy. SetColor calls affect only this highlight, and OnDestroy
        // hands this copy back.
        material = myRenderer.material;
        defaultColor = material.GetColor(colorProp);      

        var mesh = GetComponent<MeshFilter>().mesh;
        mesh.Clear();            
        // The vertices span -0.5 to 0.5, so localScale gives the size in world units directly and
        // position is the centre. The two triangles 0,2,1 and 0,3,2 cover the quad, with normals
        // facing -z.
        mesh.vertices = new Vector3[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(0.5f, 0.5f), new Vector3(-0.5f, 0.5f) };
        mesh.normals = new Vector3[] { new Vector3(0, 0, -1), new Vector3(0, 0, -1), new Vector3(0, 0, -1), new Vector3(0, 0, -1) };
        mesh.uv = new Vector2[] { new Vector3(0, 0), new Vector3(1, 0), new Vector3(1, 1), new Vector3(0, 1) };
        mesh.triangles = new int[] { 0, 2, 1, 0, 3, 2 };


        // Scale
        transform.localScale = direction == Direction.X
        ? new Vector3(9f, 1f, 0f)
        : new Vector3(1f, 5f, 0f);

        // Starts hidden. The default 9x1 or 1x5 scale set above is replaced whenever Place runs.
        Hide();
    }

    //lane center should be the x grid value beacause we need to adapt for evry scene
    public void Place(float gridX, float gridY)
    {
        // Places one grid step per world unit, offset by the lane's first row or column. For
        // example, with a grid rect y of 2, MinRow 1 and gridY 3, an X highlight sits at y = 4.
        Rect field = Stage.Instance.GameField; // transform gridX and gridY into pixel values

        LaneRule laneRule = Stage.Instance.GeneratedLevel.Lane;
        Vector2 gridRectPosition = Stage.Instance.GridRect.position;

        // Pos
        if (direction == Direction.X)
        {
            transform.position = new Vector3(
                field.center.x,
                gridRectPosition.y + gridY - laneRule.MinRow,
                0
            );
            // A row highlight spans every lane column and is one row tall. A column highlight
            // below is one column wide and spans every row.
            transform.localScale = new Vector3(laneRule.ColumnCount, 1f, 0f);
        }
        else
        {
            transform.position = new Vector3(
                gridRectPosition.x + gridX - laneRule.MinColumn,
                field.center.y,
                0
            );
            transform.localScale = new Vector3(1f, laneRule.RowCount, 0f);
        }

        // Z        
        myRenderer.sortingLayerID = SortingLayer.NameToID(zLayer);
        // Each placement moves it to the frontmost Z that ZSorter currently gives.
        TransformHelper.SetZ(transform, ZSorter.GetFrontZ());

        // Activation
        myRenderer.enabled = true;
        // Tinted with the level's CrossColor when a Stage exists, otherwise with the colour read
        // in Start.
        if (Stage.HasInstance())
        {
            // Colorize
            material.SetColor(colorProp, Stage.Instance.GeneratedLevel.CrossColor);
        }
        else
        {
            material.SetColor(colorProp, defaultColor);
        }
    }

    //lane cente should be 0 because we want always danger zone from our screen.
    public void PlaceDangerField(float gridX, float gridY, float size, float animSpeed)
    {
        // Positions the same way as Place, but the thickness across the row or column is size
        // instead of 1. The overlay colour is left alone, so the caller sets it.
        Rect field = Stage.Instance.GameField; // transform gridX and gridY into pixel values

        LaneRule laneRule = Stage.Instance.GeneratedLevel.Lane;
        Vector2 gridRectPosition = Stage.Instance.GridRect.position;

        // Pos
        if (direction == Direction.X)
        {
            transform.position = new Vector3(
                field.center.x,
                gridRectPosition.y + gridY - laneRule.MinRow,
                0
            );
            transform.localScale = new Vector3(laneRule.ColumnCount, size, 0f);
        }
        else
        {
            transform.position = new Vector3(
                gridRectPosition.x + gridX - laneRule.MinColumn,
                field.center.y,
                0
            );
            transform.localScale = new Vector3(size, laneRule.RowCount, 0f);
        }

        // Z        
        myRenderer.sortingLayerID = SortingLayer.NameToID(zLayer);
        TransformHelper.SetZ(transform, ZSorter.GetFrontZ());

        // Activation
        myRenderer.enabled = true;

        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            // The speed is applied only when an Animator sits on the same object; otherwise
            // animSpeed has no effect.
            animator.speed = animSpeed;
        }
    }

    /// <summary>
    /// Hide highlight
    /// </summary>
    public void Hide()
    {
        // Uses Unity's object truth test, so a missing or destroyed renderer logs a warning
        // instead of throwing.
        if (myRenderer)
            myRenderer.enabled = false;
        else
            Log.WarnNullRef("GUI", "myRenderer", this);
    }

    private void OnDestroy()
    {
        // Hands the material copy made in Start to PoolService.
        PoolService.Destroy(material);
    }
}
