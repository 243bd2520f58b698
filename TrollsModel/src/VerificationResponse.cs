/*
 * A protobuf reply with a validity flag and a message. ToString prints it as {IsValid=True,
 * Message=...}, with the flag written as True or False.
 */
using System.Text;
// ReSharper disable InconsistentNaming
using ProtoBuf;


namespace TrollsModel {
  [ProtoContract(SkipConstructor=true)]
  public class VerificationResponse {
    [ProtoMember(1)]
    public bool IsValid;
    [ProtoMember(2)]
    public string Message;

    public override string ToString() {
      StringBuilder sb = new StringBuilder();
      sb.Append("{IsValid=").Append(IsValid).Append(", Message=").Append(Message)
          .Append("}");
      return sb.ToString();
    }
  }
}
