/*
 * Holds ad settings read through protobuf-net: a weight for each network's offer wall, and ordered
 * network lists for video and interstitial ads. ToString renders all three as a multi-line block,
 * printing an empty or null collection as [].
 */
using System.Collections.Generic;
using System.Text;
using ProtoBuf;

namespace TrollsModel.Ads
{
	/// <summary>
	/// SkipConstructor makes protobuf-net build instances without running a constructor, so members
	/// missing from the data stay null.
	/// </summary>
	[ProtoContract(SkipConstructor = true)]
	public class ConfigurationData
	{
		[ProtoMember(1)] public Dictionary<AdNetwork, int> OfferWallWeights;
		[ProtoMember(2)] public List<AdNetwork> VideoAdPriorities;
		[ProtoMember(3)] public List<AdNetwork> InterstitialAdPriorities;

		public override string ToString()
		{
			var sb = new StringBuilder();

			sb.AppendLine("Configuration={");
			{
				sb.Append("  OfferWallWeights=[");
				if (OfferWallWeights != null && OfferWallWeights.Count > 0)
				{
					foreach (var pair in OfferWallWeights)
					{
						sb.Append(pair.Key).Append("=").Append(pair.Value).Append(",");
					}
					// Removes the trailing comma after the last entry. This runs only when
					// something was written, so weights {Chartboost=3, AdMob=1} print as
					// [Chartboost=3,AdMob=1].
					sb.Length -= 1;
				}
				sb.Append("]").AppendLine();

				sb.Append("  VideoAdPriorities=[");
				if (VideoAdPriorities != null && VideoAdPriorities.Count > 0)
				{
					foreach (var adNetwork in VideoAdPriorities)
					{
						sb.Append(adNetwork).Append(",");
					}
					sb.Length -= 1;
				}
				sb.AppendLine("]");

				sb.Append("  InterstitialAdPriorities=[");
				if (InterstitialAdPriorities != null && InterstitialAdPriorities.Count > 0)
				{
					foreach (var adNetwork in InterstitialAdPriorities)
					{
						sb.Append(adNetwork).Append(",");
					}
					sb.Length -= 1;
				}
				sb.AppendLine("]");
			}
			sb.AppendLine("}");

			return sb.ToString();
		}
	}
}
