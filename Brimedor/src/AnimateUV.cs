/*
 * Scrolls a UI graphic's texture at XSpeed and YSpeed units per second. For an Image it changes
 * the main texture offset on a per-object copy of the material. For a RawImage it moves the uvRect
 * position and keeps its width and height.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimateUV : MonoBehaviour 
	{
			public RendererType rendererType;
			public enum RendererType
			{
					Image,
					RawImage
			}
			public float XSpeed;
			public float YSpeed;
			
			Material material;
			RawImage rawImage;
			
			float xValue;
			float yValue;
			
			public float test;
			
			
			void Start()
			{
					if(rendererType == RendererType.Image)
					{
							// The material is copied so that changing its offset does not move
							// other Images that share the original material.
							material = new Material(GetComponent<Image>().material);
							GetComponent<Image>().material = material;
					}
					else if (rendererType == RendererType.RawImage)
					{
							rawImage = GetComponent<RawImage>();
					}
			}
			
			void Update()
			{
					xValue += XSpeed * Time.deltaTime;
					yValue += YSpeed * Time.deltaTime;
					
					// A value is reduced into [0, 1) only once it reaches 2, so 2.3 becomes about
					// 0.3. Negative values are left as they are.
					if(xValue >= 2f)
					{
							xValue = xValue % 1f;
					}
					if(yValue >= 2f)
					{
							yValue = yValue % 1f;
					}
		
					if(rendererType == RendererType.Image)
					{
							material.SetTextureOffset("_MainTex", new Vector2(xValue, yValue));
					}
					else if(rendererType == RendererType.RawImage)
					{
							
							rawImage.uvRect = new Rect(xValue,
							                           yValue,
							                           rawImage.uvRect.width,
							                           rawImage.uvRect.height);
					}
			}
	
	}
