using UnityEngine;

namespace Brimedor
{
	[System.Serializable]
	public class GameConstants : ScriptableObject
	{
		public float LobbingHeight;
		public float LobbingMinTime;
		public GameObject SquashPrefab;
		public GameObject BurnOutEffectPrefab;
		public GameObject BurnOutItemEffectPrefab;
		public GameObject PileOfAshesPrefab;
		public GameObject LightningDeathPrefab;
		public GameObject IceBlockPrefab;
		public GameObject ZappedSkeletonPrefab;
		public GameObject IcingEndEffect;
		public float FocusDuration;
		public float FocusDelay;
		public float RavePartyDuration;
		public GameObject BoulderImpactPrefab;
		public Shader MegaImageShader;

		/// <summary>
		/// Means "How far from center of unit other units walk".
		/// 
		/// Set default value to 0.3f to ensure compatibility with the latest previous game state
		/// if the value is missed in the file on the server.
		/// </summary>
		public float UnitThickness = 0.3f;
		/// <summary>
		/// Uses the constants held by the service when it exists; otherwise loads the
		/// "GameConstants" resource on every access, which gives null if the asset is missing or is
		/// another type.
		/// </summary>
		public static GameConstants Instance
		{
			get
			{
				if(Singleton<ConstantsService>.HasInstance())
				{
					return Singleton<ConstantsService>.Instance.Constants;
				}
				return Resources.Load("GameConstants") as GameConstants;
			}
		}
	}
}
