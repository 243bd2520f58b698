/*
 * A protobuf request carrying a version, a player id, a product id, and Google Play receipt data
 * with its signature. ToString prints every field on one line.
 */
using System.Text;
// ReSharper disable InconsistentNaming
using ProtoBuf;


namespace TrollsModel {
  [ProtoContract(SkipConstructor=true)]
  public class GooglePlayVerificationRequest {
    [ProtoMember(1)]
    public int Version;    
    [ProtoMember(2)]
    public string PlayerId;
    [ProtoMember(3)]
    public string ProductId;
    [ProtoMember(4)]
    public string ReceiptData;
    [ProtoMember(5)]
    public string ReceiptSignature;

    public override string ToString() {
      StringBuilder sb = new StringBuilder();
      // Fields print in tag order between braces, separated by commas.
      sb.Append("{Version=").Append(Version).Append(", PlayerId=").Append(PlayerId)
          .Append(", ProductId=").Append(ProductId).Append(", ReceiptData=").Append(ReceiptData)
          .Append(", ReceiptSignature=").Append(ReceiptSignature).Append("}");
      return sb.ToString();
    }
  }
}
