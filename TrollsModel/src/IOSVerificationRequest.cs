/*
 * A protobuf request with a version, player id, product id and the raw receipt string. ToString
 * writes all four comma-separated inside braces, for example {Version=1, PlayerId=p, ProductId=x,
 * RawReceipt=r}.
 */
using System.Text;
// ReSharper disable InconsistentNaming
using ProtoBuf;


namespace TrollsModel {
  [ProtoContract(SkipConstructor=true)]
  public class IOSVerificationRequest {
    [ProtoMember(1)]
    public int Version;    
    [ProtoMember(2)]
    public string PlayerId;
    [ProtoMember(3)]
    public string ProductId;
    [ProtoMember(4)]
    public string RawReceipt;

    public override string ToString() {
      StringBuilder sb = new StringBuilder();
      sb.Append("{Version=").Append(Version).Append(", PlayerId=").Append(PlayerId)
          .Append(", ProductId=").Append(ProductId).Append(", RawReceipt=")
          .Append(RawReceipt).Append("}");
      return sb.ToString();
    }
  }
}
