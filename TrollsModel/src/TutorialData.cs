/*
 * A protobuf record of two maps from tutorial names and tutorial-group names to their last
 * completion times in UTC, both initialized empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel {
  [ProtoContract]
  public class TutorialData {
    [ProtoMember(1)]
    public Dictionary<string, DateTime> LastCompletedUtcTimes = new Dictionary<string, DateTime>();
    [ProtoMember(2)]
    public Dictionary<string, DateTime> LastGroupCompletedUtcTimes =
        new Dictionary<string, DateTime>();
  }
}
