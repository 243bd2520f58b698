/*
 * Reads ProvidedUpgradeRule messages, and writes and reads ResourceRule messages, over the
 * protobuf wire format through protobuf-net's ProtoReader and ProtoWriter. Each Read loops over
 * field headers until ReadFieldHeader returns zero or less. When no instance was passed in, it
 * creates one without running a constructor and registers it with NoteObject before setting
 * fields. Write leaves out fields holding default values. An object created during Read starts
 * zeroed, so those omitted fields come back as null, false or zero.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using TrollsModel.Rules;

public sealed partial class TrollsSerializer : TypeModel
{
	/// <summary>
	/// Merges into value when one is passed, so fields absent from the stream keep their current
	/// values. Field 1 is UpgradeId, 2 is Id and 3 is Level, each read as int32.
	/// </summary>
	static ProvidedUpgradeRule Read(ProvidedUpgradeRule value, ProtoReader source)
	{
		var upgradeId = default(UpgradeId);
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				if (value == null)
				{
					var obj = (ProvidedUpgradeRule)BclHelpers.GetUninitializedObject(typeof(ProvidedUpgradeRule));
					ProtoReader.NoteObject(obj, source);
					value = obj;
				}
				var num2 = source.ReadInt32();
				// The upgrade id travels as a plain int32 and is converted here.
				upgradeId = (UpgradeId)num2;
				value.UpgradeId = upgradeId;
				continue;
			case 2:
				if (value == null)
				{
					var obj2 = (ProvidedUpgradeRule)BclHelpers.GetUninitializedObject(typeof(ProvidedUpgradeRule));
					ProtoReader.NoteObject(obj2, source);
					value = obj2;
				}
				var num3 = source.ReadInt32();
				value.Id = num3;
				continue;
			case 3:
				if (value == null)
				{
					var obj3 = (ProvidedUpgradeRule)BclHelpers.GetUninitializedObject(typeof(ProvidedUpgradeRule));
					ProtoReader.NoteObject(obj3, source);
					value = obj3;
				}
				num3 = source.ReadInt32();
				value.Level = num3;
				continue;
			default:
				if (value == null)
				{
					var obj4 = (ProvidedUpgradeRule)BclHelpers.GetUninitializedObject(typeof(ProvidedUpgradeRule));
					ProtoReader.NoteObject(obj4, source);
					value = obj4;
				}
				// Unknown field numbers are skipped rather than rejected, so extra fields in the
				// data do not stop the read.
				source.SkipField();
				continue;
			}
		}
		// A message with no fields still returns a non-null, zeroed instance.
		if (value == null)
		{
			var obj5 = (ProvidedUpgradeRule)BclHelpers.GetUninitializedObject(typeof(ProvidedUpgradeRule));
			ProtoReader.NoteObject(obj5, source);
			value = obj5;
		}
		return value;
	}

	/// <summary>
	/// Field numbers 1 to 5 here must match the ResourceRule Read below.
	/// </summary>
	static void Write(ResourceRule value, ProtoWriter dest)
	{
		// Subclasses are rejected through ThrowUnexpectedSubtype, since only the base fields would
		// be written.
		if (value.GetType() != typeof(ResourceRule))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(ResourceRule), value.GetType());
		}
		var name = value.Name;
		if (name != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(name, dest);
		}
		var flag = value.MojoDisabled;
		if (flag)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(flag, dest);
		}
		var num = value.MojoAtLevelStart;
		if (num != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num, dest);
		}
		var num2 = value.MojoPerSecond;
		// -0f compares equal to 0f and is omitted too, while NaN is not equal to 0f and is
		// written.
		if (num2 != 0f)
		{
			// Fixed32 stores the float as four bytes, not as a varint.
			ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(num2, dest);
		}
		var num3 = value.VikingMojoMultiplier;
		if (num3 != 0f)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle(num3, dest);
		}
	}

	static ResourceRule Read(ResourceRule value, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				if (value == null)
				{
					var obj = (ResourceRule)BclHelpers.GetUninitializedObject(typeof(ResourceRule));
					ProtoReader.NoteObject(obj, source);
					value = obj;
				}
				var text = source.ReadString();
				// If ReadString yields null, Name keeps its earlier value.
				if (text != null)
				{
					value.Name = text;
					continue;
				}
				continue;
			case 2:
				if (value == null)
				{
					var obj2 = (ResourceRule)BclHelpers.GetUninitializedObject(typeof(ResourceRule));
					ProtoReader.NoteObject(obj2, source);
					value = obj2;
				}
				var flag = source.ReadBoolean();
				value.MojoDisabled = flag;
				continue;
			case 3:
				if (value == null)
				{
					var obj3 = (ResourceRule)BclHelpers.GetUninitializedObject(typeof(ResourceRule));
					ProtoReader.NoteObject(obj3, source);
					value = obj3;
				}
				var num2 = source.ReadInt32();
				value.MojoAtLevelStart = num2;
				continue;
			case 4:
				if (value == null)
				{
					var obj4 = (ResourceRule)BclHelpers.GetUninitializedObject(typeof(ResourceRule));
					ProtoReader.NoteObject(obj4, source);
					value = obj4;
				}
				var single = source.ReadSingle();
				value.MojoPerSecond = single;
				continue;
			case 5:
				if (value == null)
				{
					var obj5 = (ResourceRule)BclHelpers.GetUninitializedObject(typeof(ResourceRule));
					ProtoReader.NoteObject(obj5, source);
					value = obj5;
				}
				single = source.ReadSingle();
				value.VikingMojoMultiplier = single;
				continue;
			default:
				if (value == null)
				{
					var obj6 = (ResourceRule)BclHelpers.GetUninitializedObject(typeof(ResourceRule));
					ProtoReader.NoteObject(obj6, source);
					value = obj6;
				}
				// Skipping keeps the reader aligned on the next field header.
				source.SkipField();
				continue;
			}
		}
		if (value == null)
		{
			var obj7 = (ResourceRule)BclHelpers.GetUninitializedObject(typeof(ResourceRule));
			ProtoReader.NoteObject(obj7, source);
			value = obj7;
		}
		return value;
	}
}
