using UnityEngine;

/// <summary>
/// Flips the camera horizontally by negating the x scale of its projection matrix.
/// </summary>
public class MirrorCamera : MonoBehaviour
{
	public Camera camera;
	private void OnEnable()
	{
		camera.ResetWorldToCameraMatrix();
		camera.ResetProjectionMatrix();
		// Resetting first keeps the flip from stacking; without it, flipping twice would cancel
		// out.
		camera.projectionMatrix = camera.projectionMatrix * Matrix4x4.Scale(new Vector3(-1, 1, 1));
	}

	void OnDisable()
	{
		camera.ResetWorldToCameraMatrix();
		camera.ResetProjectionMatrix();
		camera.projectionMatrix = camera.projectionMatrix * Matrix4x4.Scale(new Vector3(1, 1, 1));
	}

	void OnPreCull()
	{
		// The flip is reapplied every frame so that any other reset of the projection matrix
		// cannot undo it.
		camera.ResetWorldToCameraMatrix();
		camera.ResetProjectionMatrix();
		camera.projectionMatrix = camera.projectionMatrix * Matrix4x4.Scale(new Vector3(-1, 1, 1));
	}

	// Before rendering, enable face culling for clockwise polygons
	void OnPreRender()
	{
		// Mirroring reverses the winding order of triangles, so culling must be inverted or front
		// faces would disappear.
		GL.invertCulling = true;
	}

	// After rendering, switch face culling back to the default
	void OnPostRender()
	{
		GL.invertCulling = false;
	}
}
