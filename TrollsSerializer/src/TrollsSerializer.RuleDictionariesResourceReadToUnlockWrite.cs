/*
 * Converts string-keyed dictionary entries whose values are rule objects to and from the protobuf
 * wire format, with one static Write and one static Read overload per value type; overload
 * resolution on the KeyValuePair type picks the matching method. Each entry is a nested message
 * with the string key in field 1 and the rule as a length-delimited sub-message in field 2, the
 * layout protobuf uses for map entries. The writers here leave out null keys and values. The
 * readers start from the pair they are handed and overwrite only what the stream contains. Rule
 * bodies are encoded by other per-type Write and Read overloads on this class, called between
 * StartSubItem and EndSubItem, so those two calls must stay paired around each nested body.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;
using ProtoBuf;
using TrollsModel;
using TrollsModel.TutorialRules;
using TrollsModel.Rules;
using TrollsModel.ShopRules;
using TrollsModel.Push;

public sealed partial class TrollsSerializer : TypeModel
{
		/// <summary>
		/// Rebuilds a string-to-ResourceRule entry from the nested message the reader is positioned
		/// inside. The loop runs until ReadFieldHeader returns zero at the end of that message, so
		/// an entry with neither field yields the incoming pair unchanged; a default pair then
		/// gives a null key and a null value.
		/// </summary>
		private static KeyValuePair<string, ResourceRule> Read(KeyValuePair<string, ResourceRule> pair, global::ProtoBuf.ProtoReader reader)
		{
				// Seeding from the incoming pair means any field absent from the stream keeps the
				// value the caller supplied.
				string key = pair.Key;
				ResourceRule value = pair.Value;
				int field;
				// Each pass handles one tag: field numbers 1 and 2 are consumed by the switch, and
				// any other number reaches SkipField below.
				while ((field = reader.ReadFieldHeader()) > 0) {
						switch (field) {
								case 1:
										string readKey;
										// If field 1 appears twice, the later string wins; a null
										// result leaves the key read so far in place.
										key = ((readKey = reader.ReadString()) == null) ? key : readKey;
										// Continue rather than break is needed, because breaking
										// out of the switch would call SkipField on a field that
										// has already been consumed.
										continue;
								case 2:
										ResourceRule readValue;
										// StartSubItem reads the length prefix and limits the
										// reader to that many bytes, so the nested Read sees the
										// rule's fields as a whole message and stops at its end.
										global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
										// The value read so far seeds the ResourceRule overload,
										// so a repeated field 2 is read on top of the earlier
										// result; a null return keeps the old value.
										value = (((readValue = TrollsSerializer.Read(value, reader)) == null) ? value : readValue);
										// EndSubItem removes the limit set by StartSubItem so the
										// loop can continue with the entry's remaining fields; it
										// must get the same token.
										global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
										continue;
						}
						// Unknown field numbers, such as 3, are skipped according to their wire
						// type so the reader stays aligned on the next tag.
						reader.SkipField();
				}
				// KeyValuePair is an immutable struct, so the result is returned as a new pair
				// built from the last key and value seen.
				return new KeyValuePair<string, ResourceRule>(key, value);
		}

		/// <summary>
		/// Writes a string-to-SpellRule entry as key field 1 and value field 2. With key "abc", the
		/// key part is tag byte 0x0A ((1 &lt;&lt; 3) | 2 for wire type String), then length 0x03,
		/// then the three bytes; the value starts with tag 0x12 ((2 &lt;&lt; 3) | 2).
		/// </summary>
		private static void Write(KeyValuePair<string, SpellRule> pair, global::ProtoBuf.ProtoWriter writer)
		{
				string key = pair.Key;
				// A null key is left out entirely, and Read then keeps whatever key its seed pair
				// had.
				if (key != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.ProtoWriter.WriteString(key, writer);
				}
				SpellRule value = pair.Value;
				if (value != null) {
						// WireType.String marks a length-delimited payload, which here is a nested
						// message rather than text.
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
						// StartSubItem opens the nested message so its length prefix can be
						// completed at EndSubItem, once the body's size is known; the SpellRule
						// instance is passed along with it.
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
						// Encodes the rule's own fields through the SpellRule overload, which must
						// write only inside the open sub-item.
						TrollsSerializer.Write(value, writer);
						// Closing with the token from StartSubItem completes this value's length
						// prefix before anything else is written.
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
		}

		/// <summary>
		/// Counterpart of the SpellRule Write: field 1 becomes the key, field 2 is decoded as a
		/// nested SpellRule, and other fields are skipped.
		/// </summary>
		private static KeyValuePair<string, SpellRule> Read(KeyValuePair<string, SpellRule> pair, global::ProtoBuf.ProtoReader reader)
		{
				string key = pair.Key;
				SpellRule value = pair.Value;
				int field;
				while ((field = reader.ReadFieldHeader()) > 0) {
						switch (field) {
								case 1:
										string readKey;
										key = ((readKey = reader.ReadString()) == null) ? key : readKey;
										continue;
								case 2:
										SpellRule readValue;
										global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
										// Passing the current value lets the nested overload start
										// from it; if the stream has no field 2, the caller's seed
										// value is returned.
										value = (((readValue = TrollsSerializer.Read(value, reader)) == null) ? value : readValue);
										global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
										continue;
						}
						reader.SkipField();
				}
				return new KeyValuePair<string, SpellRule>(key, value);
		}

		/// <summary>
		/// Emits a TileMapRule entry with the key in field 1 and the rule in field 2; when both are
		/// null, no fields are written at all.
		/// </summary>
		private static void Write(KeyValuePair<string, TileMapRule> pair, global::ProtoBuf.ProtoWriter writer)
		{
				string key = pair.Key;
				if (key != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.ProtoWriter.WriteString(key, writer);
				}
				TileMapRule value = pair.Value;
				if (value != null) {
						// Field 2 uses the same length-delimited wire type as the key, because the
						// rule is written as an embedded message.
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
						TrollsSerializer.Write(value, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
		}

		/// <summary>
		/// Decodes a TileMapRule entry; an entry with no recognised fields returns the incoming
		/// pair as it is.
		/// </summary>
		private static KeyValuePair<string, TileMapRule> Read(KeyValuePair<string, TileMapRule> pair, global::ProtoBuf.ProtoReader reader)
		{
				string key = pair.Key;
				TileMapRule value = pair.Value;
				int field;
				while ((field = reader.ReadFieldHeader()) > 0) {
						switch (field) {
								case 1:
										string readKey;
										key = ((readKey = reader.ReadString()) == null) ? key : readKey;
										continue;
								case 2:
										TileMapRule readValue;
										global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
										// The nested TileMapRule read is confined to the bytes
										// counted by the length prefix consumed just above.
										value = (((readValue = TrollsSerializer.Read(value, reader)) == null) ? value : readValue);
										global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
										continue;
						}
						reader.SkipField();
				}
				return new KeyValuePair<string, TileMapRule>(key, value);
		}

		/// <summary>
		/// Uses the same layout for UnitRule values: the key is written only when non-null, then
		/// the rule as a length-delimited sub-message under tag 0x12.
		/// </summary>
		private static void Write(KeyValuePair<string, UnitRule> pair, global::ProtoBuf.ProtoWriter writer)
		{
				string key = pair.Key;
				if (key != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.ProtoWriter.WriteString(key, writer);
				}
				UnitRule value = pair.Value;
				// Skipping a null UnitRule means no empty sub-message is produced; on reading, the
				// value stays whatever the seed pair held.
				if (value != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
						TrollsSerializer.Write(value, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
		}

		/// <summary>
		/// Reads a UnitRule entry field by field in stream order, so a field 2 that comes before
		/// field 1 gives the same result.
		/// </summary>
		private static KeyValuePair<string, UnitRule> Read(KeyValuePair<string, UnitRule> pair, global::ProtoBuf.ProtoReader reader)
		{
				string key = pair.Key;
				UnitRule value = pair.Value;
				int field;
				while ((field = reader.ReadFieldHeader()) > 0) {
						switch (field) {
								case 1:
										string readKey;
										// Only a null result falls back to the previous key; any
										// string returned replaces it.
										key = ((readKey = reader.ReadString()) == null) ? key : readKey;
										continue;
								case 2:
										UnitRule readValue;
										global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
										value = (((readValue = TrollsSerializer.Read(value, reader)) == null) ? value : readValue);
										global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
										continue;
						}
						// SkipField is reached only for field numbers other than 1 and 2, since
						// both cases continue the loop.
						reader.SkipField();
				}
				return new KeyValuePair<string, UnitRule>(key, value);
		}

		/// <summary>
		/// Serialises one UpgradeRule entry, writing the key before the value; the readers accept
		/// that order but do not depend on it.
		/// </summary>
		private static void Write(KeyValuePair<string, UpgradeRule> pair, global::ProtoBuf.ProtoWriter writer)
		{
				string key = pair.Key;
				if (key != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.ProtoWriter.WriteString(key, writer);
				}
				UpgradeRule value = pair.Value;
				if (value != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
						// The static type of value selects the UpgradeRule overload that writes
						// the rule body.
						TrollsSerializer.Write(value, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
		}

		/// <summary>
		/// Decodes an UpgradeRule entry; a field header of zero ends the loop at the close of the
		/// entry's nested message.
		/// </summary>
		private static KeyValuePair<string, UpgradeRule> Read(KeyValuePair<string, UpgradeRule> pair, global::ProtoBuf.ProtoReader reader)
		{
				string key = pair.Key;
				UpgradeRule value = pair.Value;
				int field;
				while ((field = reader.ReadFieldHeader()) > 0) {
						switch (field) {
								case 1:
										string readKey;
										key = ((readKey = reader.ReadString()) == null) ? key : readKey;
										continue;
								case 2:
										UpgradeRule readValue;
										// Without this StartSubItem, the nested Read would go on
										// consuming the entry's trailing fields as if they
										// belonged to the rule.
										global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
										value = (((readValue = TrollsSerializer.Read(value, reader)) == null) ? value : readValue);
										global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
										continue;
						}
						reader.SkipField();
				}
				return new KeyValuePair<string, UpgradeRule>(key, value);
		}

		/// <summary>
		/// Writes an ArmyRule entry: tag 0x0A with the length-prefixed key, then tag 0x12 with the
		/// length-prefixed ArmyRule body.
		/// </summary>
		private static void Write(KeyValuePair<string, ArmyRule> pair, global::ProtoBuf.ProtoWriter writer)
		{
				string key = pair.Key;
				if (key != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.ProtoWriter.WriteString(key, writer);
				}
				ArmyRule value = pair.Value;
				if (value != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
						// The ArmyRule's inner fields are written between the sub-item calls so
						// they count toward its length prefix.
						TrollsSerializer.Write(value, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
		}

		/// <summary>
		/// Mirrors the ArmyRule Write, returning a new KeyValuePair built from the last key and
		/// value found.
		/// </summary>
		private static KeyValuePair<string, ArmyRule> Read(KeyValuePair<string, ArmyRule> pair, global::ProtoBuf.ProtoReader reader)
		{
				string key = pair.Key;
				ArmyRule value = pair.Value;
				int field;
				while ((field = reader.ReadFieldHeader()) > 0) {
						switch (field) {
								case 1:
										string readKey;
										key = ((readKey = reader.ReadString()) == null) ? key : readKey;
										continue;
								case 2:
										ArmyRule readValue;
										global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
										// A null from the ArmyRule overload keeps the prior value
										// instead of clearing it.
										value = (((readValue = TrollsSerializer.Read(value, reader)) == null) ? value : readValue);
										global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
										continue;
						}
						reader.SkipField();
				}
				return new KeyValuePair<string, ArmyRule>(key, value);
		}

		/// <summary>
		/// Writes a VillageEntityRule entry; key and value are null-checked separately, so either
		/// can be written without the other.
		/// </summary>
		private static void Write(KeyValuePair<string, VillageEntityRule> pair, global::ProtoBuf.ProtoWriter writer)
		{
				string key = pair.Key;
				if (key != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.ProtoWriter.WriteString(key, writer);
				}
				VillageEntityRule value = pair.Value;
				if (value != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
						// The instance handed to StartSubItem is the rule whose body follows, not
						// the pair.
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
						TrollsSerializer.Write(value, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
		}

		/// <summary>
		/// Reads a VillageEntityRule entry; a header value of zero or below ends the loop.
		/// </summary>
		private static KeyValuePair<string, VillageEntityRule> Read(KeyValuePair<string, VillageEntityRule> pair, global::ProtoBuf.ProtoReader reader)
		{
				string key = pair.Key;
				VillageEntityRule value = pair.Value;
				int field;
				while ((field = reader.ReadFieldHeader()) > 0) {
						switch (field) {
								case 1:
										string readKey;
										key = ((readKey = reader.ReadString()) == null) ? key : readKey;
										continue;
								case 2:
										VillageEntityRule readValue;
										global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
										value = (((readValue = TrollsSerializer.Read(value, reader)) == null) ? value : readValue);
										global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
										continue;
						}
						// Skipping instead of failing lets entries that carry extra field numbers
						// still load.
						reader.SkipField();
				}
				return new KeyValuePair<string, VillageEntityRule>(key, value);
		}

		/// <summary>
		/// Writes a TutorialRule entry with the same two-field layout: a string key under field 1
		/// and a nested rule under field 2.
		/// </summary>
		private static void Write(KeyValuePair<string, TutorialRule> pair, global::ProtoBuf.ProtoWriter writer)
		{
				string key = pair.Key;
				if (key != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.ProtoWriter.WriteString(key, writer);
				}
				TutorialRule value = pair.Value;
				if (value != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
						// Tokens from StartSubItem and EndSubItem pair in nesting order, so the
						// inner TutorialRule write has to close all of its own sub-items first.
						TrollsSerializer.Write(value, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
		}

		/// <summary>
		/// Decodes a TutorialRule entry, keeping the incoming key and value for any field the
		/// stream omits.
		/// </summary>
		private static KeyValuePair<string, TutorialRule> Read(KeyValuePair<string, TutorialRule> pair, global::ProtoBuf.ProtoReader reader)
		{
				string key = pair.Key;
				TutorialRule value = pair.Value;
				int field;
				while ((field = reader.ReadFieldHeader()) > 0) {
						switch (field) {
								case 1:
										string readKey;
										key = ((readKey = reader.ReadString()) == null) ? key : readKey;
										continue;
								case 2:
										TutorialRule readValue;
										global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
										// Each field 2 occurrence opens and closes its own
										// sub-item, so several occurrences are read one after
										// another from the same seed chain.
										value = (((readValue = TrollsSerializer.Read(value, reader)) == null) ? value : readValue);
										global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
										continue;
						}
						reader.SkipField();
				}
				return new KeyValuePair<string, TutorialRule>(key, value);
		}

		/// <summary>
		/// Writes an OfferRule entry; for key "ab" the first bytes are 0x0A 0x02 followed by the
		/// two key bytes.
		/// </summary>
		private static void Write(KeyValuePair<string, OfferRule> pair, global::ProtoBuf.ProtoWriter writer)
		{
				string key = pair.Key;
				if (key != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.ProtoWriter.WriteString(key, writer);
				}
				OfferRule value = pair.Value;
				// A null OfferRule writes nothing for field 2, so the entry holds only the key.
				if (value != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
						TrollsSerializer.Write(value, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
		}

		/// <summary>
		/// Reads an OfferRule entry from the current nested message, stopping at its end marker.
		/// </summary>
		private static KeyValuePair<string, OfferRule> Read(KeyValuePair<string, OfferRule> pair, global::ProtoBuf.ProtoReader reader)
		{
				string key = pair.Key;
				OfferRule value = pair.Value;
				int field;
				while ((field = reader.ReadFieldHeader()) > 0) {
						switch (field) {
								case 1:
										string readKey;
										key = ((readKey = reader.ReadString()) == null) ? key : readKey;
										continue;
								case 2:
										OfferRule readValue;
										global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
										// The OfferRule overload reads inside the limit opened
										// just above; a null result keeps the earlier value.
										value = (((readValue = TrollsSerializer.Read(value, reader)) == null) ? value : readValue);
										global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
										continue;
						}
						reader.SkipField();
				}
				return new KeyValuePair<string, OfferRule>(key, value);
		}

		/// <summary>
		/// Writes a TimedContentRule entry, key first and then the rule as an embedded message.
		/// </summary>
		private static void Write(KeyValuePair<string, TimedContentRule> pair, global::ProtoBuf.ProtoWriter writer)
		{
				string key = pair.Key;
				if (key != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.ProtoWriter.WriteString(key, writer);
				}
				TimedContentRule value = pair.Value;
				if (value != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
						// Rule fields written here are counted into the sub-item length, which
						// EndSubItem completes.
						TrollsSerializer.Write(value, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
		}

		/// <summary>
		/// Decodes a TimedContentRule entry; tags other than 1 and 2 are skipped.
		/// </summary>
		private static KeyValuePair<string, TimedContentRule> Read(KeyValuePair<string, TimedContentRule> pair, global::ProtoBuf.ProtoReader reader)
		{
				string key = pair.Key;
				TimedContentRule value = pair.Value;
				int field;
				while ((field = reader.ReadFieldHeader()) > 0) {
						switch (field) {
								case 1:
										string readKey;
										key = ((readKey = reader.ReadString()) == null) ? key : readKey;
										continue;
								case 2:
										TimedContentRule readValue;
										global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
										// The current value is the seed, so whatever the caller
										// placed in the pair is what the nested read starts from.
										value = (((readValue = TrollsSerializer.Read(value, reader)) == null) ? value : readValue);
										global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
										continue;
						}
						reader.SkipField();
				}
				return new KeyValuePair<string, TimedContentRule>(key, value);
		}

		/// <summary>
		/// Writes a LevelBackgroundRule entry using the key-as-field-1, value-as-field-2 layout.
		/// </summary>
		private static void Write(KeyValuePair<string, LevelBackgroundRule> pair, global::ProtoBuf.ProtoWriter writer)
		{
				string key = pair.Key;
				if (key != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.ProtoWriter.WriteString(key, writer);
				}
				LevelBackgroundRule value = pair.Value;
				if (value != null) {
						// Tag 0x12 is written first, then the sub-item length prefix, then the
						// rule body.
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
						TrollsSerializer.Write(value, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
		}

		/// <summary>
		/// Reads a LevelBackgroundRule entry, returning the seed pair's parts for any field that is
		/// missing.
		/// </summary>
		private static KeyValuePair<string, LevelBackgroundRule> Read(KeyValuePair<string, LevelBackgroundRule> pair, global::ProtoBuf.ProtoReader reader)
		{
				string key = pair.Key;
				LevelBackgroundRule value = pair.Value;
				int field;
				while ((field = reader.ReadFieldHeader()) > 0) {
						switch (field) {
								case 1:
										string readKey;
										key = ((readKey = reader.ReadString()) == null) ? key : readKey;
										continue;
								case 2:
										LevelBackgroundRule readValue;
										global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
										// A null return from the nested read leaves the
										// LevelBackgroundRule read so far in place.
										value = (((readValue = TrollsSerializer.Read(value, reader)) == null) ? value : readValue);
										global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
										continue;
						}
						reader.SkipField();
				}
				return new KeyValuePair<string, LevelBackgroundRule>(key, value);
		}

		/// <summary>
		/// Writes a UIRule entry; a pair with a null key still writes its value under field 2.
		/// </summary>
		private static void Write(KeyValuePair<string, UIRule> pair, global::ProtoBuf.ProtoWriter writer)
		{
				string key = pair.Key;
				if (key != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.ProtoWriter.WriteString(key, writer);
				}
				UIRule value = pair.Value;
				if (value != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
						// The UIRule body is encoded by its own overload inside the open sub-item.
						TrollsSerializer.Write(value, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
		}

		/// <summary>
		/// Reads a UIRule entry, where the last field 1 in the stream decides the key.
		/// </summary>
		private static KeyValuePair<string, UIRule> Read(KeyValuePair<string, UIRule> pair, global::ProtoBuf.ProtoReader reader)
		{
				string key = pair.Key;
				UIRule value = pair.Value;
				int field;
				while ((field = reader.ReadFieldHeader()) > 0) {
						switch (field) {
								case 1:
										string readKey;
										key = ((readKey = reader.ReadString()) == null) ? key : readKey;
										continue;
								case 2:
										UIRule readValue;
										global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
										// Reading stays bounded by the UIRule's length prefix
										// until EndSubItem below.
										value = (((readValue = TrollsSerializer.Read(value, reader)) == null) ? value : readValue);
										global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
										continue;
						}
						reader.SkipField();
				}
				return new KeyValuePair<string, UIRule>(key, value);
		}

		/// <summary>
		/// Writes a PushMessageRule entry as key field 1 followed by a nested PushMessageRule in
		/// field 2.
		/// </summary>
		private static void Write(KeyValuePair<string, PushMessageRule> pair, global::ProtoBuf.ProtoWriter writer)
		{
				string key = pair.Key;
				if (key != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.ProtoWriter.WriteString(key, writer);
				}
				PushMessageRule value = pair.Value;
				if (value != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
						// The PushMessageRule overload must write only inside the sub-item opened
						// just above.
						TrollsSerializer.Write(value, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
		}

		/// <summary>
		/// Decodes a PushMessageRule entry, with field numbers other than 1 and 2 skipped.
		/// </summary>
		private static KeyValuePair<string, PushMessageRule> Read(KeyValuePair<string, PushMessageRule> pair, global::ProtoBuf.ProtoReader reader)
		{
				string key = pair.Key;
				PushMessageRule value = pair.Value;
				int field;
				while ((field = reader.ReadFieldHeader()) > 0) {
						switch (field) {
								case 1:
										string readKey;
										key = ((readKey = reader.ReadString()) == null) ? key : readKey;
										continue;
								case 2:
										PushMessageRule readValue;
										global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
										// Seeding with the current value means the caller's
										// PushMessageRule is what the nested read starts from.
										value = (((readValue = TrollsSerializer.Read(value, reader)) == null) ? value : readValue);
										global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
										continue;
						}
						reader.SkipField();
				}
				return new KeyValuePair<string, PushMessageRule>(key, value);
		}

		/// <summary>
		/// Writes a StarCalculationRule entry; a null key or value simply leaves that field out.
		/// </summary>
		private static void Write(KeyValuePair<string, StarCalculationRule> pair, global::ProtoBuf.ProtoWriter writer)
		{
				string key = pair.Key;
				if (key != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.ProtoWriter.WriteString(key, writer);
				}
				StarCalculationRule value = pair.Value;
				if (value != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
						// The rule body lies between the sub-item calls so that its size lands in
						// the length prefix.
						TrollsSerializer.Write(value, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
		}

		/// <summary>
		/// Reads a StarCalculationRule entry until the end of its nested message.
		/// </summary>
		private static KeyValuePair<string, StarCalculationRule> Read(KeyValuePair<string, StarCalculationRule> pair, global::ProtoBuf.ProtoReader reader)
		{
				string key = pair.Key;
				StarCalculationRule value = pair.Value;
				int field;
				while ((field = reader.ReadFieldHeader()) > 0) {
						switch (field) {
								case 1:
										string readKey;
										key = ((readKey = reader.ReadString()) == null) ? key : readKey;
										continue;
								case 2:
										StarCalculationRule readValue;
										global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
										// A null result keeps the StarCalculationRule read so far
										// rather than clearing it.
										value = (((readValue = TrollsSerializer.Read(value, reader)) == null) ? value : readValue);
										global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
										continue;
						}
						reader.SkipField();
				}
				return new KeyValuePair<string, StarCalculationRule>(key, value);
		}

		/// <summary>
		/// Writes a ServerTimerRule entry with the string key in field 1 and the rule in field 2.
		/// </summary>
		private static void Write(KeyValuePair<string, ServerTimerRule> pair, global::ProtoBuf.ProtoWriter writer)
		{
				string key = pair.Key;
				if (key != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.ProtoWriter.WriteString(key, writer);
				}
				ServerTimerRule value = pair.Value;
				if (value != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
						// Nested ServerTimerRule fields are written inside the open sub-item.
						TrollsSerializer.Write(value, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
		}

		/// <summary>
		/// Reads a ServerTimerRule entry; an empty message returns the incoming pair unchanged.
		/// </summary>
		private static KeyValuePair<string, ServerTimerRule> Read(KeyValuePair<string, ServerTimerRule> pair, global::ProtoBuf.ProtoReader reader)
		{
				string key = pair.Key;
				ServerTimerRule value = pair.Value;
				int field;
				while ((field = reader.ReadFieldHeader()) > 0) {
						switch (field) {
								case 1:
										string readKey;
										key = ((readKey = reader.ReadString()) == null) ? key : readKey;
										continue;
								case 2:
										ServerTimerRule readValue;
										global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
										// The ServerTimerRule overload reads only within the
										// length prefix taken by StartSubItem.
										value = (((readValue = TrollsSerializer.Read(value, reader)) == null) ? value : readValue);
										global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
										continue;
						}
						reader.SkipField();
				}
				return new KeyValuePair<string, ServerTimerRule>(key, value);
		}

		/// <summary>
		/// Writes a NormalEnemyWeightRule entry under the same key and value field numbers as the
		/// other rule types.
		/// </summary>
		private static void Write(KeyValuePair<string, NormalEnemyWeightRule> pair, global::ProtoBuf.ProtoWriter writer)
		{
				string key = pair.Key;
				if (key != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.ProtoWriter.WriteString(key, writer);
				}
				NormalEnemyWeightRule value = pair.Value;
				if (value != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
						// The body goes through the NormalEnemyWeightRule overload between the
						// paired sub-item calls.
						TrollsSerializer.Write(value, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
		}

		/// <summary>
		/// Reads a NormalEnemyWeightRule entry, overwriting only the fields the stream contains.
		/// </summary>
		private static KeyValuePair<string, NormalEnemyWeightRule> Read(KeyValuePair<string, NormalEnemyWeightRule> pair, global::ProtoBuf.ProtoReader reader)
		{
				string key = pair.Key;
				NormalEnemyWeightRule value = pair.Value;
				int field;
				while ((field = reader.ReadFieldHeader()) > 0) {
						switch (field) {
								case 1:
										string readKey;
										key = ((readKey = reader.ReadString()) == null) ? key : readKey;
										continue;
								case 2:
										NormalEnemyWeightRule readValue;
										global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
										// A repeated field 2 is read with the earlier result as
										// its seed, and a null return keeps that result.
										value = (((readValue = TrollsSerializer.Read(value, reader)) == null) ? value : readValue);
										global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
										continue;
						}
						reader.SkipField();
				}
				return new KeyValuePair<string, NormalEnemyWeightRule>(key, value);
		}

		/// <summary>
		/// Writes an UnlockRule entry: tag 0x0A with the key when it is non-null, then tag 0x12
		/// with the length-prefixed UnlockRule body when it is non-null.
		/// </summary>
		private static void Write(KeyValuePair<string, UnlockRule> pair, global::ProtoBuf.ProtoWriter writer)
		{
				string key = pair.Key;
				if (key != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.ProtoWriter.WriteString(key, writer);
				}
				UnlockRule value = pair.Value;
				if (value != null) {
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(value, writer);
						// The UnlockRule fields are written inside the sub-item, and EndSubItem
						// below completes its length.
						TrollsSerializer.Write(value, writer);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
		}
}
