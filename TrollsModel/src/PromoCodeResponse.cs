/*
 * A protobuf response listing what a promo code grants: gold, card, stage and shop item names, and
 * a premium flag. ToString renders it as multi-line text.
 */
using System.Collections.Generic;
using System.Text;
using ProtoBuf;

namespace TrollsModel {
  [ProtoContract]
  public class PromoCodeResponse {
    [ProtoMember(1)]
    public int Gold;
    [ProtoMember(2)]
    public List<string> Cards = new List<string>();
    [ProtoMember(3)]
    public List<string> Stages = new List<string>();
    [ProtoMember(4)]
    public List<string> ShopItems = new List<string>();
    [ProtoMember(5)]
    public bool Premium;

    public override string ToString() {
      StringBuilder sb = new StringBuilder();
      sb.Append("{Gold=").Append(Gold);
      sb.Append("IsPremium=").Append(Premium);

      sb.Append("  Cards=[");
      // Each name is followed by a space, and the last space is trimmed only when the list has
      // items. So ["a","b"] prints [a b] and an empty list prints [].
      foreach (string card in Cards) {
        sb.Append(card).Append(" ");
      }
      if (Cards.Count > 0) sb.Length = sb.Length - 1;
      // AppendLine ends each list's line, which puts the three lists on separate lines.
      sb.AppendLine("]");

      sb.Append("  Stages=[");
      foreach (string stage in Stages) {
        sb.Append(stage).Append(" ");
      }
      if (Stages.Count > 0) sb.Length = sb.Length - 1;
      sb.AppendLine("]");

      sb.Append("  ShopItems=[");
      foreach (string shopItem in ShopItems) {
        sb.Append(shopItem).Append(" ");
      }
      if (ShopItems.Count > 0) sb.Length = sb.Length - 1;
      sb.AppendLine("]");

      sb.Append("}");
      return sb.ToString();
    }
  }
}
