/*
 * Fits the background camera to the game field plus GUI padding. It first scales so the field
 * height fits the canvas reference height. If the padded field is then wider than the screen
 * aspect allows, it scales by width instead. The chosen branch writes the world size and padding
 * into fields, which UpdateGridLayout uses to set the orthographic size and camera position. The
 * layout is recomputed on ScreenSize changes, once Start has subscribed, and whenever a background
 * is loaded. Mouse positions are mapped to world and grid coordinates through the main camera.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>Positions and scales the grid and background to fit the screen</summary>
[ExecuteInEditMode]
public class Layout : Singleton<Layout>
{
	/// <summary>This is the offset between the game field and the background images.  If negative, they will go in the opposite direction</summary>
	[SerializeField]
	private Vector2 offset;
	[SerializeField]
	private SceneRoot sceneRoot;
	[SerializeField]
	private Camera backgroundCamera;

	public Camera BackgroundCamera
	{
		get { return backgroundCamera; }
	}
    
    [SerializeField]
	private Transform background;

	[SerializeField]
	private SpriteRenderer sprite;

	private float worldWidth;
	private float worldHeight;

	private float worldBottomPadding;
	private float worldRightPadding;

	[SerializeField]
	private CanvasScaler canvasScaler;

	[SerializeField]
	private bool debugDirty;

	public Vector3 CameraOrigin { get; private set; }
	
	private void OnSizeChanged(Vector2 vector2)
	{
		UpdateLayout();
	}

	/// <summary>
	/// Coroutine that polls every frame until the ScreenSize singleton exists, then subscribes to
	/// its size changes.
	/// </summary>
	[UsedImplicitly]
	public IEnumerator Start()
	{
		while (!ScreenSize.HasInstance())
		{
			yield return null;
		}
		ScreenSize.Instance.SizeChanged += OnSizeChanged;
	}
	public void UpdateBackground()
	{
		sprite.sprite = Levels.LoadBackground(Stage.Instance.GeneratedLevel,"Level");
		UpdateLayout();
	}

	/// <summary>
	/// Clears the renderer's reference first, then unloads the sprite asset from Resources.
	/// </summary>
	public void DestroyBackground()
	{
		var sprite = this.sprite.sprite;
		this.sprite.sprite = null;

		Resources.UnloadAsset(sprite);
	}

	[SerializeField]
	private float guiPaddingLeft;
	[SerializeField]
	private float guiPaddingRight;

	[SerializeField]
	private float guiPaddingTop;
	[SerializeField]
	private float guiPaddingBottom;
    [SerializeField]
    private GameObject weatherFXHolder;
    

	private void UpdateLayout()
	{
		UpdateGridLayout();
	}

	/// <summary>
	/// Calculates world size based on if the field size is height-aligned
	/// </summary>
	/// <returns>true if height-aligned, otherwise false</returns>
	private bool HeightAligned(Vector2 fieldSize)
	{
		Vector2 referenceResolution = this.canvasScaler.referenceResolution;
		float aspect = Screen.width/(float) Screen.height;

		float unscaledVisibleHeight = referenceResolution.y - (guiPaddingTop+guiPaddingBottom);
		float pixelsPerUnit = unscaledVisibleHeight/fieldSize.y;

		float hudTopPadding = guiPaddingTop/pixelsPerUnit;
		worldBottomPadding = guiPaddingBottom / pixelsPerUnit;

		worldHeight = hudTopPadding + worldBottomPadding + fieldSize.y;

		worldRightPadding = guiPaddingRight/pixelsPerUnit;
		float hudLeftPadding = guiPaddingLeft/pixelsPerUnit;

		float unityWidth = hudLeftPadding + worldRightPadding + fieldSize.x;

		worldWidth = worldHeight * aspect;

		return unityWidth <= worldWidth;
	}

	/// <summary>
	/// Calculates world size based on if the field size is width-aligned
	/// </summary>
	private void WidthAligned(Vector2 fieldSize)
	{
		Vector2 referenceResolution = this.canvasScaler.referenceResolution;
		float aspect = Screen.width / (float)Screen.height;

		// Reference height times the screen aspect gives the canvas width in reference pixels, for
		// example 1080 × 16/9 = 1920.
		float unscaledVisibleWidth = referenceResolution.y * aspect - (guiPaddingLeft + guiPaddingRight);
		float pixelsPerUnit = unscaledVisibleWidth / fieldSize.x;

		worldRightPadding = guiPaddingRight/pixelsPerUnit;
		float hudLeftPadding = guiPaddingLeft/pixelsPerUnit;

		worldWidth = hudLeftPadding + worldRightPadding + fieldSize.x;

		worldBottomPadding = guiPaddingBottom / pixelsPerUnit;

		// Height is derived from width so the camera view matches the screen aspect.
		worldHeight = worldWidth/aspect;
	}
    
	private void UpdateGridLayout()
	{
        // Without a background camera nothing is recomputed, and CameraOrigin keeps its previous
        // value.
        if(!backgroundCamera)
        {
            return;
        }
        
		Vector2 fieldSize = FieldSize;
        
		if(!HeightAligned(fieldSize))
		{
			WidthAligned(fieldSize);
		}

		backgroundCamera.orthographicSize = 0.5f*worldHeight;

		Vector3 cameraPosition = backgroundCamera.transform.position;
		
		// The right view edge sits at the field's right edge plus the right padding. The bottom
		// edge sits at the field's y = 0 minus the bottom padding. Both are shifted by offset.
		cameraPosition.x = fieldSize.x - worldWidth*0.5f + worldRightPadding + offset.x;
		cameraPosition.y = worldHeight*0.5f - worldBottomPadding + offset.y;
		cameraPosition.z = -1000;
		backgroundCamera.transform.position = cameraPosition;

		CameraOrigin = cameraPosition;

		background.localScale = Vector3.one;
		background.position = offset;
	}

	[SerializeField]
	private Vector2 debugSize = new Vector2(9, 5);
	
	/// <summary>
	/// Tests the mouse, converted to grid coordinates, against the stage's whole field.
	/// </summary>
	public bool ContainsMouse()
	{
		return Stage.Instance.TotalField.Contains(MouseToGrid());
	}
    
	/// <summary>
	/// Uses the stage size once a level is generated. Otherwise it returns zero while playing and
	/// debugSize in edit mode, so the layout can be previewed in the editor.
	/// </summary>
	public Vector2 FieldSize
	{
		get
		{
		    if (Stage.HasInstance() && Stage.Instance.GeneratedLevel != null)
		    {
		        return Stage.Instance.TotalSize;
		    }
		    else
		    {
		        return Application.isPlaying ? Vector2.zero : debugSize;
		    }
		}
	}

	public Vector2 MouseToGrid()
	{
		return MouseToWorld().ToGrid();
	}

	public delegate void EventHandler();

	public Vector2 MouseToWorld()
	{
		// Uses the main camera, not the background camera. Returns zero when no main camera is
		// tagged.
		Camera cameraMain = Camera.main;
		if (cameraMain != null)
		{
			return cameraMain.ScreenToWorldPoint(Input.mousePosition);
		}
		return Vector2.zero;
	}
}
