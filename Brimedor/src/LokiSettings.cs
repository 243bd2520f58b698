using System;
using Brimedor;
using UnityEngine;

/// <summary>
/// Prank tuning for each progress step: which unit category the switch draws from, the cooldown
/// range, and the weights of each prank.
/// </summary>
public class LokiSettings : ScriptableObject {
	[Serializable]
	public class LokiSubSetting {
		public string lokiCategory = "Loki";
		/// <summary>
		/// x is the shortest and y the longest delay between pranks, in seconds.
		/// </summary>
		public Vector2 cooldown = new Vector2(5, 10);
		public int SelfieWeight = 1;
		public int SpeedupWeight = 1;
		public int TeaseWeight = 1;
		public int SwitchWeight = 1;
		public int SpellSwapWeight = 1;
	}

	/// <summary>
	/// Array of LokiSubSettings. Each index correspond to a level that's been won.
	/// It will use the highest index available. So if you want the chance of pranks
	/// to increase, just create more and higher indexes. The number of indexes should
	/// correspond to the number of maps.
	/// </summary>
	public LokiSubSetting[] settings;
}
