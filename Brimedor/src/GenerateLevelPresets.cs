/*
 * Asset holding a serialized list of named presets, each pairing an enemy level and difficulty
 * with five template name strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class GenerateLevelPresets : ScriptableObject {
	public List<Preset> Presets;

	[Serializable]
	public class Preset {
		public string Name;
		public int EnemyLevel;
		public int Difficulty;
		public string ZoneTemplate;
		public string ModeTemplate;
		public string LootTemplate;
		public string Tweak1Template;
		public string Tweak2Template;
	}
}
