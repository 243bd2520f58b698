/*
 * Encodes one LevelTemplateRule into the protobuf wire format, appending to the ProtoWriter it is
 * given. Each property is read once into a local. It is skipped when null, zero or its enum
 * default, and otherwise written as a field header followed by the value. Strings and enums go
 * straight to the writer. Lists of nested messages are framed as length-prefixed sub-items, whose
 * bodies come from other Write overloads of this partial class writing to the same writer. Fields
 * are emitted in ascending field-number order, from 1 up to 40.
 */
using System;
using TrollsModel.Rules;

public sealed partial class TrollsSerializer : ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Requires a non-null instance, because o.GetType() on null throws a NullReferenceException
	/// before anything is written. A rule whose properties are all null, zero or default produces
	/// an empty message.
	/// </summary>
	private static void Write(TrollsModel.Rules.LevelTemplateRule o, ProtoBuf.ProtoWriter writer)
	{
		// Only an exact type match is accepted. A subclass instance is rejected through
		// ThrowUnexpectedSubtype rather than being written as the base type with its extra members
		// silently lost.
		if (o.GetType() != typeof(TrollsModel.Rules.LevelTemplateRule))
		{
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.LevelTemplateRule), o.GetType());
		}
		var nameValue = o.Name;
		// A null string is omitted entirely, so a reader sees the field as absent. An empty string
		// is still written, as a header plus a zero length.
		if (nameValue != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(nameValue, writer);
		}
		var laneValue = o.Lane;
		if (laneValue != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(laneValue, writer);
		}
		var layerValue = o.Layer;
		// Undefined is the default and is never written.
		if (layerValue != TrollsModel.Rules.TemplateLayer.Undefined)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
			// The enum is written as its Int32 value. A negative value would take ten bytes as a
			// varint, since Int32 varints are sign-extended to 64 bits.
			ProtoBuf.ProtoWriter.WriteInt32((int)layerValue, writer);
		}
		var resourceValue = o.Resource;
		if (resourceValue != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(resourceValue, writer);
		}
		var objectivesValue = o.Objectives;
		if (objectivesValue != null)
		{

			// Repeated strings are unpacked: every item gets its own field-9 header. A list of
			// three objectives produces three header-plus-string pairs, and a reader rebuilds the
			// list by appending them in order.
			foreach (var objectivesItem in objectivesValue)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(objectivesItem, writer);
			}
		}
		var widthValue = o.Width;
		// Zero is skipped, so a Width of 0 and an unset Width read back the same. A Width of 64 is
		// written as the header followed by the single varint byte 64.
		if (widthValue != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(widthValue, writer);
		}
		var heightValue = o.Height;
		if (heightValue != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(heightValue, writer);
		}
		var armyValue = o.Army;
		if (armyValue != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(armyValue, writer);
		}
		var gameModeValue = o.GameMode;
		// Default is the default and is omitted.
		if (gameModeValue != TrollsModel.Rules.GameMode.Default)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32((int)gameModeValue, writer);
		}
		var ambienceSoundValue = o.AmbienceSound;
		if (ambienceSoundValue != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(ambienceSoundValue, writer);
		}
		var musicPlaylistValue = o.MusicPlaylist;
		if (musicPlaylistValue != null)
		{

			foreach (var musicPlaylistItem in musicPlaylistValue)
			{
				// Null playlist entries are dropped, so a list of "a", null, "b" reads back as two
				// entries.
				if (musicPlaylistItem != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(musicPlaylistItem, writer);
				}
			}
		}
		var backgroundValue = o.Background;
		if (backgroundValue != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(backgroundValue, writer);
		}
		var costValue = o.Cost;
		if (costValue != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(costValue, writer);
		}
		var startingMojoOverrideValue = o.StartingMojoOverride;
		// A zero override cannot be told apart on the wire from no override, since zero is never
		// written.
		if (startingMojoOverrideValue != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(25, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(startingMojoOverrideValue, writer);
		}
		var starCalculationValue = o.StarCalculation;
		if (starCalculationValue != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(28, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(starCalculationValue, writer);
		}
		var normalEnemyWeightsValue = o.NormalEnemyWeights;
		if (normalEnemyWeightsValue != null)
		{

			foreach (var normalEnemyWeightsItem in normalEnemyWeightsValue)
			{
				// Each nested message is framed as header, StartSubItem, body, EndSubItem. The
				// token from StartSubItem must reach EndSubItem, which completes the length
				// prefix, so these calls stay paired and in this order for every item.
				ProtoBuf.ProtoWriter.WriteFieldHeader(29, ProtoBuf.WireType.String, writer);
				var token = ProtoBuf.ProtoWriter.StartSubItem(normalEnemyWeightsItem, writer);
				// This resolves to the Write overload for the item's static type, which writes its
				// fields inside the open sub-item.
				Write(normalEnemyWeightsItem, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}
		var powerCurvesValue = o.PowerCurves;
		if (powerCurvesValue != null)
		{

			foreach (var powerCurvesItem in powerCurvesValue)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(30, ProtoBuf.WireType.String, writer);
				var token = ProtoBuf.ProtoWriter.StartSubItem(powerCurvesItem, writer);
				Write(powerCurvesItem, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}
		var primaryEnemiesValue = o.PrimaryEnemies;
		if (primaryEnemiesValue != null)
		{

			foreach (var primaryEnemiesItem in primaryEnemiesValue)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(31, ProtoBuf.WireType.String, writer);
				var token = ProtoBuf.ProtoWriter.StartSubItem(primaryEnemiesItem, writer);
				Write(primaryEnemiesItem, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}
		var secondaryEnemiesValue = o.SecondaryEnemies;
		if (secondaryEnemiesValue != null)
		{

			foreach (var secondaryEnemiesItem in secondaryEnemiesValue)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(32, ProtoBuf.WireType.String, writer);
				var token = ProtoBuf.ProtoWriter.StartSubItem(secondaryEnemiesItem, writer);
				Write(secondaryEnemiesItem, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}
		var specialEnemiesValue = o.SpecialEnemies;
		if (specialEnemiesValue != null)
		{

			foreach (var specialEnemiesItem in specialEnemiesValue)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(33, ProtoBuf.WireType.String, writer);
				var token = ProtoBuf.ProtoWriter.StartSubItem(specialEnemiesItem, writer);
				Write(specialEnemiesItem, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}
		var tileMapsValue = o.TileMaps;
		if (tileMapsValue != null)
		{

			foreach (var tileMapsItem in tileMapsValue)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(34, ProtoBuf.WireType.String, writer);
				var token = ProtoBuf.ProtoWriter.StartSubItem(tileMapsItem, writer);
				Write(tileMapsItem, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}
		var specialEnemyCountValue = o.SpecialEnemyCount;
		if (specialEnemyCountValue != null)
		{

			foreach (var specialEnemyCountItem in specialEnemyCountValue)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(35, ProtoBuf.WireType.String, writer);
				var token = ProtoBuf.ProtoWriter.StartSubItem(specialEnemyCountItem, writer);
				Write(specialEnemyCountItem, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}
		var lootValue = o.Loot;
		if (lootValue != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(37, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(lootValue, writer);
		}
		var shardLootValue = o.ShardLoot;
		if (shardLootValue != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(38, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(shardLootValue, writer);
		}
		var proceduralPowerCurvesValue = o.ProceduralPowerCurves;
		if (proceduralPowerCurvesValue != null)
		{

			foreach (var proceduralPowerCurvesItem in proceduralPowerCurvesValue)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(39, ProtoBuf.WireType.String, writer);
				var token = ProtoBuf.ProtoWriter.StartSubItem(proceduralPowerCurvesItem, writer);
				Write(proceduralPowerCurvesItem, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}
		var enemyBudgetsValue = o.EnemyBudgets;
		if (enemyBudgetsValue != null)
		{

			foreach (var enemyBudgetsKey in enemyBudgetsValue)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(40, ProtoBuf.WireType.String, writer);
				// Unlike the other nested lists, no instance is passed to StartSubItem here. Each
				// entry is still framed and written by the Write overload matching its type.
				var token = ProtoBuf.ProtoWriter.StartSubItem(null, writer);
				Write(enemyBudgetsKey, writer);
				ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}
	}
}
