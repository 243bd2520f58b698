/*
 * Singleton that polls the screen every frame and raises SizeChanged only when the width or height
 * differs from the last seen value.
 */
using System;
using JetBrains.Annotations;

using Brimedor;

using UnityEngine;

using Screen = UnityEngine.Screen;

public class ScreenSize : Singleton<ScreenSize>
{
	#region Fields

	private Vector2 size;

	#endregion Fields

	#region Events

	public event Action<Vector2> SizeChanged;

	#endregion Events

	#region Methods

#pragma warning disable 114
	[UsedImplicitly]
	protected void Update()
#pragma warning restore 114
	{
		// The stored size starts at zero, so the first frame with a real screen raises the event
		// once.
		if ((int)this.size.x != Screen.width || (int)this.size.y != Screen.height)
		{
			this.size = new Vector2(Screen.width, Screen.height);
			if (this.SizeChanged != null)
				this.SizeChanged(this.size);
		}
	}

	#endregion Methods
}
