/*
 * Writes a UnitLevelRule to the protobuf wire format through ProtoWriter, one field at a time in
 * ascending field-number order. Null references and scalars equal to zero are skipped, so a
 * default value produces no bytes and a reader sees it as absent. Nested objects and list elements
 * are written as length-delimited sub-items: StartSubItem, then a recursive call to the Write
 * overload for that element's type, then EndSubItem with the returned token, always in that order.
 * Repeated fields emit one header per element rather than a packed block.
 */
#pragma warning disable 612, 618


    using ProtoBuf.Meta;



public sealed partial class TrollsSerializer : TypeModel
{
	private static void Write(global::TrollsModel.Rules.UnitLevelRule instance, global::ProtoBuf.ProtoWriter dest)
	{
		// The exact-type check means a subclass instance throws through ThrowUnexpectedSubtype
		// instead of being written with only the base fields this method knows.
		if(instance.GetType() != typeof(global::TrollsModel.Rules.UnitLevelRule)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.UnitLevelRule), instance.GetType());
		// Only null is tested, so an empty Name is still written as a header followed by a zero
		// length.
		if(instance.Name != null) {
			// field 1
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(instance.Name, dest);
		}
		// An Index of 5 becomes the header byte 0x10, which is (2 << 3) | 0 for Variant, followed
		// by 0x05. A negative int32 is encoded as a 10-byte varint.
		if(instance.Index != (int)0) {
			// field 2
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(instance.Index, dest);
		}
		if(instance.Enemy != null) {
			// field 3
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
			// StartSubItem reserves room for the length prefix, and EndSubItem must receive this
			// token to fill that prefix in after the nested Write has run. Skipping or reordering
			// these calls would leave a broken length prefix.
			global::ProtoBuf.SubItemToken anonytype_0 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Enemy, dest);
			Write(instance.Enemy, dest);
			global::ProtoBuf.ProtoWriter.EndSubItem(anonytype_0, dest);
		}
		if(instance.Player != null) {
			// field 4
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.SubItemToken anonytype_1 = global::ProtoBuf.ProtoWriter.StartSubItem(instance.Player, dest);
			Write(instance.Player, dest);
			global::ProtoBuf.ProtoWriter.EndSubItem(anonytype_1, dest);
		}
		if(instance.Health != (int)0) {
			// field 5
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(instance.Health, dest);
		}
		// Because this is a float comparison, -0.0f counts as zero and is skipped, while NaN
		// compares unequal and is written. Fixed32 writes four bytes regardless of the value.
		if(instance.Speed != (float)0) {
			// field 6
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(instance.Speed, dest);
		}
		if(instance.RegenerationDelay != (float)0) {
			// field 7
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(instance.RegenerationDelay, dest);
		}
		if(instance.RegenerationHealthPerSecond != (int)0) {
			// field 8
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(instance.RegenerationHealthPerSecond, dest);
		}
		// Field numbers need not be contiguous, and number 9 is never written here. A reader
		// matches each value by its number, not by its position.
		if(instance.HealthLeech != (int)0) {
			// field 10
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(instance.HealthLeech, dest);
		}
		if(instance.HealthLeechFactor != (float)0) {
			// field 11
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(instance.HealthLeechFactor, dest);
		}
		// A null list writes nothing, and so does an empty list. Each element gets its own
		// field-12 header and length-delimited body.
		if(instance.Abilities != null) {
			foreach(var obj0 in instance.Abilities) {
				// field 12
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, dest);
				// Here the sub-item is started with null rather than the element, unlike Enemy,
				// Player and the later lists.
				global::ProtoBuf.SubItemToken anonytype_2 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(obj0, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(anonytype_2, dest);
			}
		}
		if(instance.AttackSpeedBonus != (float)0) {
			// field 13
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(instance.AttackSpeedBonus, dest);
		}
		if(instance.MoveSpeedBonus != (float)0) {
			// field 14
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(instance.MoveSpeedBonus, dest);
		}
		// Field numbers from 16 upward need a two-byte header. For example, (19 << 3) | 0 = 152 is
		// written as 0x98 0x01.
		if(instance.ReflectMeleeDamage != (int)0) {
			// field 19
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(instance.ReflectMeleeDamage, dest);
		}
		if(instance.BuffImmunities != null) {
			// Each string gets its own field-23 header, so a reader rebuilds the list by
			// collecting every occurrence of field 23.
			foreach(var obj1 in instance.BuffImmunities) {
				// field 23
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(obj1, dest);
			}
		}
		if(instance.Lifetime != (float)0) {
			// field 24
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(instance.Lifetime, dest);
		}
		if(instance.MinimumHealth != (float)0) {
			// field 25
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(instance.MinimumHealth, dest);
		}
		if(instance.LeapHeight != (float)0) {
			// field 26
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(instance.LeapHeight, dest);
		}
		if(instance.AI != null) {
			// The field-28 header is (28 << 3) | 2 = 226, which is written as 0xE2 0x01 before
			// each element's length and body.
			foreach(var obj2 in instance.AI) {
				// field 28
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(28, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken anonytype_3 = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
				Write(obj2, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(anonytype_3, dest);
			}
		}
		if(instance.CriticalChance != (float)0) {
			// field 29
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(29, global::ProtoBuf.WireType.Fixed32, dest);
			global::ProtoBuf.ProtoWriter.WriteSingle(instance.CriticalChance, dest);
		}
		if(instance.InitialRechargeTime != (int)0) {
			// field 30
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(30, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(instance.InitialRechargeTime, dest);
		}
		if(instance.RechargeTime != (int)0) {
			// field 31
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(31, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(instance.RechargeTime, dest);
		}
		if(instance.MojoCost != (int)0) {
			// field 32
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(32, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(instance.MojoCost, dest);
		}
		if(instance.Damage != (int)0) {
			// field 34
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(34, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(instance.Damage, dest);
		}
		if(instance.Upgrades != null) {
			// Upgrades, Stats and Triggers follow the same per-element sub-item pattern, each
			// passing the element itself to StartSubItem.
			foreach(var obj3 in instance.Upgrades) {
				// field 35
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(35, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken anonytype_4 = global::ProtoBuf.ProtoWriter.StartSubItem(obj3, dest);
				Write(obj3, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(anonytype_4, dest);
			}
		}
		if(instance.Stats != null) {
			foreach(var obj4 in instance.Stats) {
				// field 36
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(36, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken anonytype_5 = global::ProtoBuf.ProtoWriter.StartSubItem(obj4, dest);
				Write(obj4, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(anonytype_5, dest);
			}
		}
		if(instance.Triggers != null) {
			foreach(var obj5 in instance.Triggers) {
				// field 37
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(37, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.SubItemToken anonytype_6 = global::ProtoBuf.ProtoWriter.StartSubItem(obj5, dest);
				Write(obj5, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(anonytype_6, dest);
			}
		}
		if(instance.Resistances != null) {
			foreach(var obj6 in instance.Resistances) {
				// Null entries in Resistances are silently dropped, so the count read back can be
				// smaller than the count held here. No other list in this method checks its
				// elements for null.
				if(obj6 == null) {
				} else {
					// field 38
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(38, global::ProtoBuf.WireType.String, dest);
					global::ProtoBuf.SubItemToken anonytype_7 = global::ProtoBuf.ProtoWriter.StartSubItem(obj6, dest);
					Write(obj6, dest);
					global::ProtoBuf.ProtoWriter.EndSubItem(anonytype_7, dest);
				}
			}
		}
	}
}


#pragma warning restore 612, 618
