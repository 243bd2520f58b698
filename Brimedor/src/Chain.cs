/*
 * Stretches this object between StartPoint and EndPoint each frame. It sits at their midpoint, is
 * rotated along the line between them, and has its x scale set to their distance. The texture
 * offset and scale follow that length, so the texture tiles along the chain rather than
 * stretching.
 */
using UnityEngine;

public class Chain : MonoBehaviour
{
	public Transform StartPoint;
	public Transform EndPoint;
	public DefaultProjectile Projectile;

	public float ScaleMultiplier = 1.0f;

	private Transform myTransform;
	private Material material;

	private void Awake()
	{
		myTransform = transform;
		// Renderer.material gives this object its own material instance, which OnDestroy passes to
		// PoolService.Destroy.
		material = GetComponent<Renderer>().material;
	}

	public void UpdateStartPoint()
	{
		// Without an attacker, StartPoint keeps its previous value.
		if (Projectile.Attacker != null)
		{
			StartPoint = Projectile.Attacker.ProjectilePoint;
		}
	}

	public void Update() {
		if (StartPoint && EndPoint)
		{
			TransformHelper.SetXY(myTransform, 0.5f * ((Vector2)StartPoint.position + (Vector2)EndPoint.position));
			
			Vector2 length = (Vector2)(EndPoint.position - StartPoint.position);
			myTransform.rotation = Quaternion.Euler(0, 0, 90 - Vector2Helper.GetRotation(length));
			
			Vector3 scale = myTransform.localScale;
			scale.x = length.magnitude;
			myTransform.localScale = scale;
			
			// For a start at (0,0), an end at (3,4) and ScaleMultiplier 1, the length is 5, the
			// texture scale is (5,1) and the offset is (-5,0).
			material.mainTextureOffset = new Vector2(-scale.x * ScaleMultiplier, 0);
			material.mainTextureScale = new Vector2(scale.x * ScaleMultiplier, 1);
		}
	}

	public void OnDestroy() {
		PoolService.Destroy(material);
	}
}
