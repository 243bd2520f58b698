/*
 * Component holding a map Transform, a pinch scale factor that defaults to 0.04, and a private
 * Pinching flag whose setter writes only when the value changes.
 */
using UnityEngine;

public class PinchZoomMap : MonoBehaviour 
	{
			
			public Transform map;
			
			bool pinching = false;
			public float pinchScaleFactor = 0.04f;
			
			bool Pinching
			{
					get
					{
							return pinching;
					}
					set
					{
							if(pinching != value)
							{
									pinching = value;
							}
					}
			}
	}
