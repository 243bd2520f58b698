/*
 * Draws a rows by columns grid of gizmo spheres at integer world points; the defaults give 45
 * spheres, from (0,0) to (8,4).
 */
using UnityEngine;

public class GamePoschecker : MonoBehaviour {
	public Color color;
	public float radius = 0.1f;
	public int rows = 5;
	public int columns = 9;

	private void OnDrawGizmos () {
		Gizmos.color = color;
		for (int ii = 0; ii < rows; ++ii) {
			for (int jj = 0; jj < columns; ++jj) {
				Gizmos.DrawSphere (new Vector3 (jj, ii, 0), radius);
			}
		}
	}
}
