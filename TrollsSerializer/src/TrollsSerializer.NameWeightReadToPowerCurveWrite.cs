/*
 * Converts several rule types to and from the protobuf wire format, as part of a TypeModel
 * subclass. Each Read overload loops over field headers and switches on the field number. It
 * creates its target only when first needed, bypassing constructors, and skips unknown fields.
 * Each Write overload rejects subclasses, then writes a field only when it differs from its
 * default. Nested messages and map entries are framed with StartSubItem/EndSubItem and handed to
 * the matching Read/Write overload in this class. Repeated fields get one header per element and
 * are read back by looping on TryReadFieldHeader.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

public sealed partial class TrollsSerializer : TypeModel {
	/// <summary>
	/// Decodes a NameWeightRule from the reader's current message. Field 1 is PowerLevel, field 2
	/// is RandomWeight and field 3 holds NameWeights entries. A non-null value passed in is filled
	/// in place, so fields absent from the stream keep their old values.
	/// </summary>
	private static TrollsModel.Rules.NameWeightRule Read(TrollsModel.Rules.NameWeightRule value, ProtoReader source) {
		int fieldNumber;
		// ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
		// loop.
		while ((fieldNumber = source.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				// The instance is created lazily on the first field. GetUninitializedObject runs
				// no constructor or field initializers, so any member not in the stream stays at
				// its type default. NoteObject registers the new instance with the reader before
				// its fields are filled.
				case 1: if (value == null) {
						value = ((TrollsModel.Rules.NameWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.NameWeightRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					value.PowerLevel = source.ReadInt32();
					break;
				case 2: if (value == null) {
						value = ((TrollsModel.Rules.NameWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.NameWeightRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					value.RandomWeight = source.ReadInt32();
					break;
				case 3: if (value == null) {
						value = ((TrollsModel.Rules.NameWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.NameWeightRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					// tmp_insert keeps the dictionary as it was before reading, so step 44 can
					// tell whether a new one had to be created.
					Dictionary<string, int> tmp = value.NameWeights;
					Dictionary<string, int> tmp_insert = tmp;
					if (tmp == null)
					{
						tmp = new Dictionary<string, int>();
					}

					// Each map entry is its own length-delimited sub-message under field 3. The
					// loop keeps consuming entries while the next header is also field 3. For
					// example, three consecutive field-3 entries give three adds in one pass.
					do {
						Dictionary<string, int> dictionary = tmp;
						KeyValuePair<string, int> kVP = new KeyValuePair<string, int>();
						SubItemToken token = ProtoReader.StartSubItem(source);
						// The pair is decoded by another Read overload in this class, starting
						// from an empty pair. It is then added through ICollection, which throws
						// on a key already present rather than overwriting it. This holds for keys
						// repeated in the stream and for keys already in an existing dictionary.
						KeyValuePair<string, int> keyValuePair = Read(kVP, source);
						ProtoReader.EndSubItem(token, source);
						((ICollection<KeyValuePair<string, int>>)dictionary).Add(keyValuePair);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					// When the existing dictionary was reused, entries were merged into it
					// directly and nothing is assigned. Only a dictionary newly created because
					// NameWeights was null is stored on the object.
					tmp_insert = ((object)tmp_insert == (object)tmp) ? null : tmp;
					if (tmp_insert != null) value.NameWeights = tmp;
					break;
				// An unknown field number still forces the instance into existence, then its
				// payload is skipped. Data written by a wider schema therefore does not fail here.
				default: if (value == null) {
						value = ((TrollsModel.Rules.NameWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.NameWeightRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					source.SkipField();
					break;
			}
		}
		// A message with no fields at all still returns a fresh instance, never null.
		if (value == null) {
			value = ((TrollsModel.Rules.NameWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.NameWeightRule)));
			ProtoReader.NoteObject((object)value, source);
		}
		return value;
	}
	/// <summary>
	/// Encodes a NormalEnemyWeightRule using field numbers 1, 4, 5 and 6; numbers 2 and 3 are not
	/// used. The matching Read overload must keep the same numbering.
	/// </summary>
	private static void Write(TrollsModel.Rules.NormalEnemyWeightRule value, ProtoWriter dest) {
		// Only the exact type is accepted. A derived instance throws instead of being written
		// without its extra members.
		if ((value.GetType() != typeof(TrollsModel.Rules.NormalEnemyWeightRule))) TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.NormalEnemyWeightRule), (value.GetType()));
		string tmp = value.Name;
		// A null Name is omitted. On read, Name then stays at whatever the target already holds.
		if (tmp != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(tmp, dest);
		}
		int tmp1 = value.PrimaryWeight;
		// Zero weights are not written. Example: PrimaryWeight 0 and SecondaryWeight 7 produce
		// only a field-5 entry. A reader filling an existing object will leave its old
		// PrimaryWeight unchanged.
		if (tmp1 != default(int)) {
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(tmp1, dest);
		}
		int tmp2 = value.SecondaryWeight;
		if (tmp2 != default(int)) {
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(tmp2, dest);
		}
		int tmp3 = value.RandomWeight;
		if (tmp3 != default(int)) {
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteInt32(tmp3, dest);
		}
	}
	/// <summary>
	/// Mirrors the writer's field numbers 1, 4, 5 and 6; anything else is skipped.
	/// </summary>
	private static TrollsModel.Rules.NormalEnemyWeightRule Read(TrollsModel.Rules.NormalEnemyWeightRule value, ProtoReader source) {
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 1: if (value == null) {
						value = ((TrollsModel.Rules.NormalEnemyWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.NormalEnemyWeightRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					string name = source.ReadString();
					// Name is assigned only when the reader returns a non-null string.
					if (name != null) value.Name = name;
					break;
				case 4: if (value == null) {
						value = ((TrollsModel.Rules.NormalEnemyWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.NormalEnemyWeightRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					value.PrimaryWeight = source.ReadInt32();
					break;
				case 5: if (value == null) {
						value = ((TrollsModel.Rules.NormalEnemyWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.NormalEnemyWeightRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					value.SecondaryWeight = source.ReadInt32();
					break;
				case 6: if (value == null) {
						value = ((TrollsModel.Rules.NormalEnemyWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.NormalEnemyWeightRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					value.RandomWeight = source.ReadInt32();
					break;
				default: if (value == null) {
						value = ((TrollsModel.Rules.NormalEnemyWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.NormalEnemyWeightRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					source.SkipField();
					break;
			}
		}
		if (value == null) {
			value = ((TrollsModel.Rules.NormalEnemyWeightRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.NormalEnemyWeightRule)));
			ProtoReader.NoteObject((object)value, source);
		}
		return value;
	}
	/// <summary>
	/// Encodes an ObjectiveRule: Name as field 1, Type as field 2, Column as field 3 and Duration
	/// as field 4.
	/// </summary>
	private static void Write(TrollsModel.Rules.ObjectiveRule value, ProtoWriter dest) {
		if ((value.GetType() != typeof(TrollsModel.Rules.ObjectiveRule))) TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.ObjectiveRule), (value.GetType()));
		string tmp = value.Name;
		if (tmp != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(tmp, dest);
		}
		TrollsModel.Rules.ObjectiveType tmp1 = value.Type;
		// An enum value equal to default (numeric 0) is omitted. Any other value is written as its
		// underlying int in a varint.
		if (tmp1 != default(TrollsModel.Rules.ObjectiveType)) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			TrollsModel.Rules.ObjectiveType writer = tmp1;
			ProtoWriter.WriteInt32((int)writer, dest);
		}
		int tmp2 = value.Column;
		if (tmp2 != default(int)) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(tmp2, dest);
		}
		int tmp3 = value.Duration;
		if (tmp3 != default(int)) {
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(tmp3, dest);
		}
	}
	private static TrollsModel.Rules.ObjectiveRule Read(TrollsModel.Rules.ObjectiveRule value, ProtoReader source) {
		// This local holds the decoded enum value between the read and the assignment.
		TrollsModel.Rules.ObjectiveType writer = default(TrollsModel.Rules.ObjectiveType);
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 1: if (value == null) {
						value = ((TrollsModel.Rules.ObjectiveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ObjectiveRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					string name = source.ReadString();
					if (name != null) value.Name = name;
					break;
				case 2: if (value == null) {
						value = ((TrollsModel.Rules.ObjectiveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ObjectiveRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					int enumValue = source.ReadInt32();
					// The raw int is cast without range checking. A number with no named
					// ObjectiveType member is stored as is.
					writer = (TrollsModel.Rules.ObjectiveType)enumValue;
					value.Type = writer;
					break;
				case 3: if (value == null) {
						value = ((TrollsModel.Rules.ObjectiveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ObjectiveRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					value.Column = source.ReadInt32();
					break;
				case 4: if (value == null) {
						value = ((TrollsModel.Rules.ObjectiveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ObjectiveRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					value.Duration = source.ReadInt32();
					break;
				default: if (value == null) {
						value = ((TrollsModel.Rules.ObjectiveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ObjectiveRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					source.SkipField();
					break;
			}
		}
		if (value == null) {
			value = ((TrollsModel.Rules.ObjectiveRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.ObjectiveRule)));
			ProtoReader.NoteObject((object)value, source);
		}
		return value;
	}
	/// <summary>
	/// Encodes an OnAttackRule. Each RemovesBuffs string gets its own field-1 header, and each
	/// Effects element is a nested message under field 2. A null list writes nothing, and an empty
	/// list likewise writes nothing.
	/// </summary>
	private static void Write(TrollsModel.Rules.OnAttackRule value, ProtoWriter dest) {
		if ((value.GetType() != typeof(TrollsModel.Rules.OnAttackRule))) TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.OnAttackRule), (value.GetType()));
		List<string> tmp = value.RemovesBuffs;
		if (tmp != null) {
			List<string> sequence = tmp;
			foreach (var subItem in sequence) {
				ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
				ProtoWriter.WriteString(subItem, dest);
			}
		}
		List<TrollsModel.Rules.ApplyEffectRule> tmp1 = value.Effects;
		if (tmp1 != null) {
			List<TrollsModel.Rules.ApplyEffectRule> sequence = tmp1;
			foreach (var subItem in sequence) {
				ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
				// StartSubItem opens a length-delimited frame for the element. EndSubItem closes
				// it, so the element's fields written by the nested Write call are enclosed in it.
				var token = ProtoWriter.StartSubItem(subItem, dest);
				Write(subItem, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
		}
	}
	/// <summary>
	/// Decodes an OnAttackRule. Strings and nested effects are appended to any lists the target
	/// already holds.
	/// </summary>
	private static TrollsModel.Rules.OnAttackRule Read(TrollsModel.Rules.OnAttackRule value, ProtoReader source) {
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 1: if (value == null) {
						value = ((TrollsModel.Rules.OnAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.OnAttackRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					List<string> tmp = value.RemovesBuffs;
					List<string> tmp_insert = tmp;
					if (tmp == null)
					{
						tmp = new List<string>();
					}
					// Consecutive field-1 values are read in one pass. Interleaved headers for
					// another field cause this case to be entered again, still appending.
					do {
						tmp.Add(source.ReadString());
					}
					while (source.TryReadFieldHeader(fieldNumber));
					// Same reuse test as for the dictionary above: only a newly created list is
					// assigned back to the object.
					tmp_insert = ((object)tmp_insert == (object)tmp) ? null : tmp;
					if (tmp_insert != null) value.RemovesBuffs = tmp;
					break;
				case 2: if (value == null) {
						value = ((TrollsModel.Rules.OnAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.OnAttackRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					List<TrollsModel.Rules.ApplyEffectRule> tmp1 = value.Effects;
					List<TrollsModel.Rules.ApplyEffectRule> tmp1_insert = tmp1;
					if (tmp1 == null)
					{
						tmp1 = new List<TrollsModel.Rules.ApplyEffectRule>();
					}

					do {
						List<TrollsModel.Rules.ApplyEffectRule> effects = tmp1;
						SubItemToken token = ProtoReader.StartSubItem(source);
						// Passing null makes the nested Read build a new ApplyEffectRule for every
						// element.
						TrollsModel.Rules.ApplyEffectRule kV = Read((TrollsModel.Rules.ApplyEffectRule)null, source);
						ProtoReader.EndSubItem(token, source);
						effects.Add(kV);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					tmp1_insert = ((object)tmp1_insert == (object)tmp1) ? null : tmp1;
					if (tmp1_insert != null) value.Effects = tmp1;
					break;
				default: if (value == null) {
						value = ((TrollsModel.Rules.OnAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.OnAttackRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					source.SkipField();
					break;
			}
		}
		if (value == null) {
			value = ((TrollsModel.Rules.OnAttackRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.OnAttackRule)));
			ProtoReader.NoteObject((object)value, source);
		}
		return value;
	}
	/// <summary>
	/// Encodes a PlayerUnitLevelRule using fields 1, 5, 6 and 7. The two per-second floats use the
	/// fixed 32-bit wire type instead of a varint.
	/// </summary>
	private static void Write(TrollsModel.Rules.PlayerUnitLevelRule value, ProtoWriter dest) {
		if ((value.GetType() != typeof(TrollsModel.Rules.PlayerUnitLevelRule))) TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.PlayerUnitLevelRule), (value.GetType()));
		string tmp = value.ActiveAbility;
		if (tmp != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(tmp, dest);
		}
		bool tmp1 = value.Unsellable;
		// A false Unsellable is omitted, so reading leaves the target's current value.
		if (tmp1 != default(bool)) {
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(tmp1, dest);
		}
		float tmp2 = value.MojoPerSecond;
		// The comparison treats -0.0f as equal to zero, so it is omitted. NaN compares unequal to
		// zero and is written.
		if (tmp2 != default(float)) {
			ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(tmp2, dest);
		}
		float tmp3 = value.GoldPerSecond;
		if (tmp3 != default(float)) {
			ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(tmp3, dest);
		}
	}
	/// <summary>
	/// Decodes a PlayerUnitLevelRule from fields 1, 5, 6 and 7, reading the floats as fixed 32-bit
	/// values.
	/// </summary>
	private static TrollsModel.Rules.PlayerUnitLevelRule Read(TrollsModel.Rules.PlayerUnitLevelRule value, ProtoReader source) {
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 1: if (value == null) {
						value = ((TrollsModel.Rules.PlayerUnitLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.PlayerUnitLevelRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					string activeAbility = source.ReadString();
					if (activeAbility != null) value.ActiveAbility = activeAbility;
					break;
				case 5: if (value == null) {
						value = ((TrollsModel.Rules.PlayerUnitLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.PlayerUnitLevelRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					value.Unsellable = source.ReadBoolean();
					break;
				case 6: if (value == null) {
						value = ((TrollsModel.Rules.PlayerUnitLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.PlayerUnitLevelRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					value.MojoPerSecond = source.ReadSingle();
					break;
				case 7: if (value == null) {
						value = ((TrollsModel.Rules.PlayerUnitLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.PlayerUnitLevelRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					value.GoldPerSecond = source.ReadSingle();
					break;
				default: if (value == null) {
						value = ((TrollsModel.Rules.PlayerUnitLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.PlayerUnitLevelRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					source.SkipField();
					break;
			}
		}
		if (value == null) {
			value = ((TrollsModel.Rules.PlayerUnitLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.PlayerUnitLevelRule)));
			ProtoReader.NoteObject((object)value, source);
		}
		return value;
	}
	/// <summary>
	/// Encodes a PowerCurveEnemyLevelRule as two varint fields, PowerLevel (1) and EnemyLevel (2).
	/// Zeros are omitted.
	/// </summary>
	private static void Write(TrollsModel.Rules.PowerCurveEnemyLevelRule value, ProtoWriter dest) {
		if ((value.GetType() != typeof(TrollsModel.Rules.PowerCurveEnemyLevelRule))) TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.PowerCurveEnemyLevelRule), (value.GetType()));
		int tmp = value.PowerLevel;
		if (tmp != default(int)) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(tmp, dest);
		}
		int tmp1 = value.EnemyLevel;
		if (tmp1 != default(int)) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt32(tmp1, dest);
		}
	}
	/// <summary>
	/// Decodes a PowerCurveEnemyLevelRule. An empty message yields an instance whose two ints are
	/// both zero.
	/// </summary>
	private static TrollsModel.Rules.PowerCurveEnemyLevelRule Read(TrollsModel.Rules.PowerCurveEnemyLevelRule value, ProtoReader source) {
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0) {
			switch (fieldNumber) {
				case 1: if (value == null) {
						value = ((TrollsModel.Rules.PowerCurveEnemyLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.PowerCurveEnemyLevelRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					value.PowerLevel = source.ReadInt32();
					break;
				case 2: if (value == null) {
						value = ((TrollsModel.Rules.PowerCurveEnemyLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.PowerCurveEnemyLevelRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					value.EnemyLevel = source.ReadInt32();
					break;
				default: if (value == null) {
						value = ((TrollsModel.Rules.PowerCurveEnemyLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.PowerCurveEnemyLevelRule)));
						ProtoReader.NoteObject((object)value, source);
					}
					source.SkipField();
					break;
			}
		}
		if (value == null) {
			value = ((TrollsModel.Rules.PowerCurveEnemyLevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.PowerCurveEnemyLevelRule)));
			ProtoReader.NoteObject((object)value, source);
		}
		return value;
	}
	/// <summary>
	/// Encodes a PowerCurveRule using fields 1, 2, 3, 4 and 8. The repeated ints and bools are
	/// written unpacked, one header per element.
	/// </summary>
	private static void Write(TrollsModel.Rules.PowerCurveRule value, ProtoWriter dest) {
		if ((value.GetType() != typeof(TrollsModel.Rules.PowerCurveRule))) TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.PowerCurveRule), (value.GetType()));
		string tmp = value.Name;
		if (tmp != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(tmp, dest);
		}
		List<int> tmp1 = value.Durations;
		if (tmp1 != null) {
			var sequence = tmp1;
			foreach (var subItem in sequence) {
				// Example: Durations [30, 45] is written as a field-2 header with 30, then a
				// field-2 header with 45. List order is preserved on the wire.
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				ProtoWriter.WriteInt32(subItem, dest);
			}
		}
		List<int> tmp2 = value.Breaks;
		if (tmp2 != null) {
			var sequence = tmp2;
			foreach (var subItem in sequence) {
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
				ProtoWriter.WriteInt32(subItem, dest);
			}
		}
		List<TrollsModel.Rules.PowerLevelBudgetRule> tmp3 = value.PowerLevelBudgets;
		if (tmp3 != null) {
			List<TrollsModel.Rules.PowerLevelBudgetRule> sequence = tmp3;
			foreach (var subItem in sequence) {
				// Each budget entry is framed as its own sub-message under field 4 and encoded by
				// the PowerLevelBudgetRule overload.
				ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
				var token = ProtoWriter.StartSubItem(subItem, dest);
				Write(subItem, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
		}
		List<bool> tmp4 = value.Waves;
		if (tmp4 != null) {
			var sequence = tmp4;
			foreach (var subItem in sequence) {
				// Every bool is written, including false ones, because the default check applies
				// only to whole scalar fields, not list elements.
				ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
				ProtoWriter.WriteBoolean(subItem, dest);
			}
		}
	}
}
