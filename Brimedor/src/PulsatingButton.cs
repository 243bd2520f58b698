using Brimedor.UI;
using UnityEngine;

public class PulsatingButton : MonoBehaviour
{
	public MegaImage Image;
	public ParticleSystem ParticleSys;

	// Use this for initialization
	void Start ()
	{
		// The parent must have a MegaImage; otherwise this throws.
		Image.sprite = transform.parent.GetComponent<MegaImage>().sprite;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
