public sealed partial class TrollsSerializer : global::ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Serializes a request by writing only the non-default members, each under a fixed field
	/// number. A zero Version or a null string is left off the wire entirely, so Read cannot tell
	/// it apart from a value that was never set. The instance must be non-null, because GetType is
	/// called on it first.
	/// </summary>
	private static void Write(global::TrollsModel.GooglePlayVerificationRequest request, global::ProtoBuf.ProtoWriter writer)
	{
		// Only the exact type is accepted. A derived instance is passed to ThrowUnexpectedSubtype,
		// since this writer knows nothing about members a subclass might add.
		if (request.GetType() != typeof(global::TrollsModel.GooglePlayVerificationRequest))
		{
			ThrowUnexpectedSubtype(typeof(global::TrollsModel.GooglePlayVerificationRequest), request.GetType());
		}
		int version = (request.Version);
		// A zero value is skipped, because protobuf treats an absent field as its default. If a
		// non-zero value is present, field 1 is written with the varint header byte (1 << 3) | 0 =
		// 8, followed by the value.
		if (version != default(int))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(version, writer);
		}
		string playerId = (request.PlayerId);
		// A null string writes nothing, but an empty string is still emitted as a zero-length
		// field. The string fields use the length-delimited wire type: for field 2 the header byte
		// is (2 << 3) | 2 = 18.
		if (playerId != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(playerId, writer);
		}
		string productId = (request.ProductId);
		if (productId != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(productId, writer);
		}
		string receiptData = (request.ReceiptData);
		if (receiptData != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(receiptData, writer);
		}
		string receiptSignature = (request.ReceiptSignature);
		if (receiptSignature != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(receiptSignature, writer);
		}
	}

	/// <summary>
	/// Fills the given instance, or a new one if it is null, from the fields of the current
	/// message. It returns the populated object. Fields absent from the stream keep whatever value
	/// the passed instance already had, so passing an existing object merges into it rather than
	/// resetting it.
	/// </summary>
	private static global::TrollsModel.GooglePlayVerificationRequest Read(global::TrollsModel.GooglePlayVerificationRequest request, global::ProtoBuf.ProtoReader reader)
	{
		int field;
		// ReadFieldHeader returns zero or less once the current message or sub-item ends, which
		// stops the loop. A field number that appears more than once is handled again each time,
		// so the last occurrence wins.
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1:
					if (request == null)
					{
						// GetUninitializedObject builds the instance without running any
						// constructor, so field initializers in the model class do not run. Every
						// member starts at zero or null until a field sets it.
						request = (global::TrollsModel.GooglePlayVerificationRequest)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.GooglePlayVerificationRequest));
						// The freshly created object is registered with the reader right away,
						// before any of its fields are read, so the reader knows about it while
						// its members are still being filled in.
						global::ProtoBuf.ProtoReader.NoteObject(request, reader);
					}
					{
						int version = reader.ReadInt32();
						request.Version = version;
					}
					// Continue goes straight back to the next header, bypassing the SkipField path
					// below, which is only for fields that no case consumed.
					continue;
				case 2:
					if (request == null)
					{
						request = (global::TrollsModel.GooglePlayVerificationRequest)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.GooglePlayVerificationRequest));
						global::ProtoBuf.ProtoReader.NoteObject(request, reader);
					}
					{
						string playerId = reader.ReadString();
						// Keeps the prior value if the reader yields null, so a present field
						// never clears a string that the passed instance already held.
						if (playerId != null)
						{
							request.PlayerId = playerId;
						}
					}
					continue;
				case 3:
					if (request == null)
					{
						request = (global::TrollsModel.GooglePlayVerificationRequest)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.GooglePlayVerificationRequest));
						global::ProtoBuf.ProtoReader.NoteObject(request, reader);
					}
					{
						string productId = reader.ReadString();
						if (productId != null)
						{
							request.ProductId = productId;
						}
					}
					continue;
				case 4:
					if (request == null)
					{
						request = (global::TrollsModel.GooglePlayVerificationRequest)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.GooglePlayVerificationRequest));
						global::ProtoBuf.ProtoReader.NoteObject(request, reader);
					}
					{
						string receiptData = reader.ReadString();
						if (receiptData != null)
						{
							request.ReceiptData = receiptData;
						}
					}
					continue;
				case 5:
					if (request == null)
					{
						request = (global::TrollsModel.GooglePlayVerificationRequest)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.GooglePlayVerificationRequest));
						global::ProtoBuf.ProtoReader.NoteObject(request, reader);
					}
					{
						string receiptSignature = reader.ReadString();
						if (receiptSignature != null)
						{
							request.ReceiptSignature = receiptSignature;
						}
					}
					continue;
			}
			// An unknown field still causes the instance to be created, so a message containing
			// only unrecognised fields yields an empty object rather than null.
			if (request == null)
			{
				request = (global::TrollsModel.GooglePlayVerificationRequest)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.GooglePlayVerificationRequest));
				global::ProtoBuf.ProtoReader.NoteObject(request, reader);
			}
			// Discards the payload of a field number this method does not map, using the wire type
			// from the header, so newer or foreign fields do not break decoding.
			reader.SkipField();
		}
		// An empty message, one with no fields at all, still returns a new, constructor-less
		// instance instead of null.
		if (request == null)
		{
			request = (global::TrollsModel.GooglePlayVerificationRequest)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.GooglePlayVerificationRequest));
			global::ProtoBuf.ProtoReader.NoteObject(request, reader);
		}
		return request;
	}

	/// <summary>
	/// Writes the single score under field 1. A score of zero is not written, so a zero score
	/// produces an empty message.
	/// </summary>
	private static void Write(global::TrollsModel.HighscoreData highscore, global::ProtoBuf.ProtoWriter writer)
	{
		if (highscore.GetType() != typeof(global::TrollsModel.HighscoreData))
		{
			ThrowUnexpectedSubtype(typeof(global::TrollsModel.HighscoreData), highscore.GetType());
		}
		int intScore = (highscore.IntScore);
		if (intScore != default(int))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(intScore, writer);
		}
	}

	/// <summary>
	/// Reads field 1 into IntScore, following the same create-on-demand and skip-unknown pattern as
	/// the other readers. An empty message yields an object whose IntScore is 0.
	/// </summary>
	private static global::TrollsModel.HighscoreData Read(global::TrollsModel.HighscoreData highscore, global::ProtoBuf.ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1:
					if (highscore == null)
					{
						highscore = (global::TrollsModel.HighscoreData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.HighscoreData));
						global::ProtoBuf.ProtoReader.NoteObject(highscore, reader);
					}
					{
						int intScore = reader.ReadInt32();
						highscore.IntScore = intScore;
					}
					continue;
			}
			if (highscore == null)
			{
				highscore = (global::TrollsModel.HighscoreData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.HighscoreData));
				global::ProtoBuf.ProtoReader.NoteObject(highscore, reader);
			}
			reader.SkipField();
		}
		if (highscore == null)
		{
			highscore = (global::TrollsModel.HighscoreData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.HighscoreData));
			global::ProtoBuf.ProtoReader.NoteObject(highscore, reader);
		}
		return highscore;
	}

	/// <summary>
	/// Writes the four integer members as varint fields 1 to 4, leaving out any that are zero. For
	/// example, Round 3, Seed 0, MaxRound 10 and HordePower 0 write only field 1 (value 3) and
	/// field 3 (value 10).
	/// </summary>
	private static void Write(global::TrollsModel.HordeData horde, global::ProtoBuf.ProtoWriter writer)
	{
		if (horde.GetType() != typeof(global::TrollsModel.HordeData))
		{
			ThrowUnexpectedSubtype(typeof(global::TrollsModel.HordeData), horde.GetType());
		}
		int round = (horde.Round);
		if (round != default(int))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(round, writer);
		}
		int seed = (horde.Seed);
		if (seed != default(int))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(seed, writer);
		}
		int maxRound = (horde.MaxRound);
		if (maxRound != default(int))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(maxRound, writer);
		}
		int hordePower = (horde.HordePower);
		if (hordePower != default(int))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(hordePower, writer);
		}
	}

	/// <summary>
	/// Maps fields 1 to 4 back onto Round, Seed, MaxRound and HordePower. A member whose field was
	/// omitted because it was zero stays at zero on a new instance, but keeps its prior value on a
	/// passed-in one.
	/// </summary>
	private static global::TrollsModel.HordeData Read(global::TrollsModel.HordeData horde, global::ProtoBuf.ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1:
					if (horde == null)
					{
						horde = (global::TrollsModel.HordeData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.HordeData));
						global::ProtoBuf.ProtoReader.NoteObject(horde, reader);
					}
					{
						int value = reader.ReadInt32();
						horde.Round = value;
					}
					continue;
				case 2:
					if (horde == null)
					{
						horde = (global::TrollsModel.HordeData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.HordeData));
						global::ProtoBuf.ProtoReader.NoteObject(horde, reader);
					}
					{
						int value = reader.ReadInt32();
						horde.Seed = value;
					}
					continue;
				case 3:
					if (horde == null)
					{
						horde = (global::TrollsModel.HordeData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.HordeData));
						global::ProtoBuf.ProtoReader.NoteObject(horde, reader);
					}
					{
						int value = reader.ReadInt32();
						horde.MaxRound = value;
					}
					continue;
				case 4:
					if (horde == null)
					{
						horde = (global::TrollsModel.HordeData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.HordeData));
						global::ProtoBuf.ProtoReader.NoteObject(horde, reader);
					}
					{
						int value = reader.ReadInt32();
						horde.HordePower = value;
					}
					continue;
			}
			if (horde == null)
			{
				horde = (global::TrollsModel.HordeData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.HordeData));
				global::ProtoBuf.ProtoReader.NoteObject(horde, reader);
			}
			reader.SkipField();
		}
		if (horde == null)
		{
			horde = (global::TrollsModel.HordeData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.HordeData));
			global::ProtoBuf.ProtoReader.NoteObject(horde, reader);
		}
		return horde;
	}

	/// <summary>
	/// Same layout as the other verification request writer for fields 1 to 3. The receipt, a
	/// single string, goes in field 4.
	/// </summary>
	private static void Write(global::TrollsModel.IOSVerificationRequest request, global::ProtoBuf.ProtoWriter writer)
	{
		if (request.GetType() != typeof(global::TrollsModel.IOSVerificationRequest))
		{
			ThrowUnexpectedSubtype(typeof(global::TrollsModel.IOSVerificationRequest), request.GetType());
		}
		int version = (request.Version);
		if (version != default(int))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(version, writer);
		}
		string playerId = (request.PlayerId);
		if (playerId != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(playerId, writer);
		}
		string productId = (request.ProductId);
		if (productId != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(productId, writer);
		}
		string rawReceipt = (request.RawReceipt);
		if (rawReceipt != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(rawReceipt, writer);
		}
	}

	/// <summary>
	/// Mirrors the writer above. Fields 1 to 4 set Version, PlayerId, ProductId and RawReceipt, and
	/// null strings from the reader never overwrite existing values.
	/// </summary>
	private static global::TrollsModel.IOSVerificationRequest Read(global::TrollsModel.IOSVerificationRequest request, global::ProtoBuf.ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1:
					if (request == null)
					{
						request = (global::TrollsModel.IOSVerificationRequest)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.IOSVerificationRequest));
						global::ProtoBuf.ProtoReader.NoteObject(request, reader);
					}
					{
						int version = reader.ReadInt32();
						request.Version = version;
					}
					continue;
				case 2:
					if (request == null)
					{
						request = (global::TrollsModel.IOSVerificationRequest)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.IOSVerificationRequest));
						global::ProtoBuf.ProtoReader.NoteObject(request, reader);
					}
					{
						string playerId = reader.ReadString();
						if (playerId != null)
						{
							request.PlayerId = playerId;
						}
					}
					continue;
				case 3:
					if (request == null)
					{
						request = (global::TrollsModel.IOSVerificationRequest)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.IOSVerificationRequest));
						global::ProtoBuf.ProtoReader.NoteObject(request, reader);
					}
					{
						string productId = reader.ReadString();
						if (productId != null)
						{
							request.ProductId = productId;
						}
					}
					continue;
				case 4:
					if (request == null)
					{
						request = (global::TrollsModel.IOSVerificationRequest)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.IOSVerificationRequest));
						global::ProtoBuf.ProtoReader.NoteObject(request, reader);
					}
					{
						string rawReceipt = reader.ReadString();
						if (rawReceipt != null)
						{
							request.RawReceipt = rawReceipt;
						}
					}
					continue;
			}
			if (request == null)
			{
				request = (global::TrollsModel.IOSVerificationRequest)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.IOSVerificationRequest));
				global::ProtoBuf.ProtoReader.NoteObject(request, reader);
			}
			reader.SkipField();
		}
		if (request == null)
		{
			request = (global::TrollsModel.IOSVerificationRequest)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.IOSVerificationRequest));
			global::ProtoBuf.ProtoReader.NoteObject(request, reader);
		}
		return request;
	}

	/// <summary>
	/// Field numbering starts at 3, and fields 1 and 2 are never written here. The nested settings
	/// object, floats, booleans, an integer and a dictionary are written in ascending field order.
	/// </summary>
	private static void Write(global::TrollsModel.LocalSettingsData settings, global::ProtoBuf.ProtoWriter writer)
	{
		if (settings.GetType() != typeof(global::TrollsModel.LocalSettingsData))
		{
			ThrowUnexpectedSubtype(typeof(global::TrollsModel.LocalSettingsData), settings.GetType());
		}
		global::TrollsModel.DebugSettingsData debug = (settings.Debug);
		if (debug != null)
		{
			// The nested object is length-delimited. StartSubItem reserves space for the length,
			// the nested Write fills in the body, and EndSubItem closes the item with its length,
			// so these three calls must stay paired and in this order.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.SubItemToken debugToken = global::ProtoBuf.ProtoWriter.StartSubItem(debug, writer);
			Write(debug, writer);
			global::ProtoBuf.ProtoWriter.EndSubItem(debugToken, writer);
		}
		float musicVolume = (settings.MusicVolume);
		// A float is compared with zero before writing. NaN is not equal to zero, so it is
		// written, while -0.0 equals 0.0 and is dropped, so it reads back as +0.0 on a fresh
		// instance.
		if (musicVolume != default(float))
		{
			// Floats use the Fixed32 wire type, always four bytes, under header byte (4 << 3) | 5
			// = 37.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, writer);
			global::ProtoBuf.ProtoWriter.WriteSingle(musicVolume, writer);
		}
		float soundVolume = (settings.SoundVolume);
		if (soundVolume != default(float))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, writer);
			global::ProtoBuf.ProtoWriter.WriteSingle(soundVolume, writer);
		}
		bool vibrate = (settings.Vibrate);
		// False is the default, so only true booleans are emitted. Each one written is a varint of
		// value 1.
		if (vibrate != default(bool))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteBoolean(vibrate, writer);
		}
		int language = (settings.Language);
		if (language != default(int))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(language, writer);
		}
		bool healthbars = (settings.Healthbars);
		if (healthbars != default(bool))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteBoolean(healthbars, writer);
		}
		bool damageNumbers = (settings.DamageNumbers);
		if (damageNumbers != default(bool))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteBoolean(damageNumbers, writer);
		}
		bool mojoNumbers = (settings.MojoNumbers);
		if (mojoNumbers != default(bool))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteBoolean(mojoNumbers, writer);
		}
		float uiVolume = (settings.UIVolume);
		if (uiVolume != default(float))
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Fixed32, writer);
			global::ProtoBuf.ProtoWriter.WriteSingle(uiVolume, writer);
		}
		// Each dictionary entry becomes a separate field-12 sub-item, in the dictionary's
		// enumeration order, so the map is encoded as a repeated message. An empty dictionary
		// writes nothing, which looks the same on the wire as a null one.
		global::System.Collections.Generic.Dictionary<global::TrollsModel.Push.PushType, bool> pushEnabled = (settings.PushEnabled);
		if (pushEnabled != null)
		{
			foreach (var entry in pushEnabled)
			{
				// The header for each entry is (12 << 3) | 2 = 98, written again for every entry.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, writer);
				// Passes null rather than an object to StartSubItem. The entry's key and value are
				// written by the KeyValuePair overload called next.
				global::ProtoBuf.SubItemToken entryToken = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
				Write(entry, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(entryToken, writer);
			}
		}
	}

	/// <summary>
	/// Reads the settings message, recursing into the nested settings object for field 3 and
	/// collecting field-12 entries into the dictionary. Fields 1 and 2 are not mapped, so they are
	/// skipped as unknown.
	/// </summary>
	private static global::TrollsModel.LocalSettingsData Read(global::TrollsModel.LocalSettingsData settings, global::ProtoBuf.ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 3:
					if (settings == null)
					{
						settings = (global::TrollsModel.LocalSettingsData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.LocalSettingsData));
						global::ProtoBuf.ProtoReader.NoteObject(settings, reader);
					}
					{
						// Starts from the object already on the settings, so the nested Read
						// merges into it instead of replacing it. When it is null, the nested Read
						// creates one.
						global::TrollsModel.DebugSettingsData debug = (settings.Debug);
						var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						debug = (Read(debug, reader));
						global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
						{
							global::TrollsModel.DebugSettingsData result = debug;
							// The result is assigned only when the nested read produced an object,
							// which the nested reader does even for an empty sub-message.
							if (result != null)
							{
								settings.Debug = result;
							}
						}
					}
					continue;
				case 4:
					if (settings == null)
					{
						settings = (global::TrollsModel.LocalSettingsData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.LocalSettingsData));
						global::ProtoBuf.ProtoReader.NoteObject(settings, reader);
					}
					{
						float value = reader.ReadSingle();
						settings.MusicVolume = value;
					}
					continue;
				case 5:
					if (settings == null)
					{
						settings = (global::TrollsModel.LocalSettingsData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.LocalSettingsData));
						global::ProtoBuf.ProtoReader.NoteObject(settings, reader);
					}
					{
						float value = reader.ReadSingle();
						settings.SoundVolume = value;
					}
					continue;
				case 6:
					if (settings == null)
					{
						settings = (global::TrollsModel.LocalSettingsData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.LocalSettingsData));
						global::ProtoBuf.ProtoReader.NoteObject(settings, reader);
					}
					{
						bool value = reader.ReadBoolean();
						settings.Vibrate = value;
					}
					continue;
				case 7:
					if (settings == null)
					{
						settings = (global::TrollsModel.LocalSettingsData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.LocalSettingsData));
						global::ProtoBuf.ProtoReader.NoteObject(settings, reader);
					}
					{
						int value = reader.ReadInt32();
						settings.Language = value;
					}
					continue;
				case 8:
					if (settings == null)
					{
						settings = (global::TrollsModel.LocalSettingsData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.LocalSettingsData));
						global::ProtoBuf.ProtoReader.NoteObject(settings, reader);
					}
					{
						bool value = reader.ReadBoolean();
						settings.Healthbars = value;
					}
					continue;
				case 9:
					if (settings == null)
					{
						settings = (global::TrollsModel.LocalSettingsData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.LocalSettingsData));
						global::ProtoBuf.ProtoReader.NoteObject(settings, reader);
					}
					{
						bool value = reader.ReadBoolean();
						settings.DamageNumbers = value;
					}
					continue;
				case 10:
					if (settings == null)
					{
						settings = (global::TrollsModel.LocalSettingsData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.LocalSettingsData));
						global::ProtoBuf.ProtoReader.NoteObject(settings, reader);
					}
					{
						bool value = reader.ReadBoolean();
						settings.MojoNumbers = value;
					}
					continue;
				case 11:
					if (settings == null)
					{
						settings = (global::TrollsModel.LocalSettingsData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.LocalSettingsData));
						global::ProtoBuf.ProtoReader.NoteObject(settings, reader);
					}
					{
						float value = reader.ReadSingle();
						settings.UIVolume = value;
					}
					continue;
				case 12:
					if (settings == null)
					{
						settings = (global::TrollsModel.LocalSettingsData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.LocalSettingsData));
						global::ProtoBuf.ProtoReader.NoteObject(settings, reader);
					}
					{
						// Merges into the existing dictionary if there is one, so entries already
						// present are kept and new ones are added to them.
						global::System.Collections.Generic.Dictionary<global::TrollsModel.Push.PushType, bool> pushEnabled = (settings.PushEnabled);
						global::System.Collections.Generic.Dictionary<global::TrollsModel.Push.PushType, bool> original = pushEnabled;
						// The local is replaced only when the property was null. The original
						// reference is kept to tell, after the loop, whether the dictionary must
						// be assigned back.
						if (pushEnabled == null)
						{
							pushEnabled = new global::System.Collections.Generic.Dictionary<global::TrollsModel.Push.PushType, bool>();
						}
						// The field number is captured so that the loop below consumes only
						// consecutive entries with this same number.
						int fieldNumber = reader.FieldNumber;
						// Each pass reads one entry sub-item, starting from a default pair: enum
						// key 0, value false. TryReadFieldHeader advances only when the next
						// header is field 12 again. A later, non-adjacent field-12 run re-enters
						// this case and appends to the same dictionary, which is by then set on
						// the settings.
						do
						{
							global::System.Collections.Generic.Dictionary<global::TrollsModel.Push.PushType, bool> target = pushEnabled;
							global::System.Collections.Generic.KeyValuePair<global::TrollsModel.Push.PushType, bool> empty;
							empty = default(global::System.Collections.Generic.KeyValuePair<global::TrollsModel.Push.PushType, bool>);
							global::System.Collections.Generic.KeyValuePair<global::TrollsModel.Push.PushType, bool> entry = empty;
							// The start and end calls bracket the entry's length-delimited body,
							// so the reader stops at the entry boundary before control returns
							// here.
							var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							entry = (Read(entry, reader));
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							// Dictionary.Add throws ArgumentException on a key that is already
							// present. Two entries with the same key in the stream, or a key
							// already in an existing dictionary, will fail the read rather than
							// overwrite.
							target.Add(entry.Key, entry.Value);
						}
						while (reader.TryReadFieldHeader(fieldNumber));
						// If the existing dictionary was filled in place, nothing needs to be set,
						// so original becomes null. Only a newly created dictionary is assigned.
						// For example, a null PushEnabled becomes a new dictionary, original is
						// null, the two differ, and the setter receives the new one.
						original = ((object)original == (object)pushEnabled ? null : pushEnabled);
						if (original != null)
						{
							settings.PushEnabled = original;
						}
					}
					continue;
			}
			if (settings == null)
			{
				settings = (global::TrollsModel.LocalSettingsData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.LocalSettingsData));
				global::ProtoBuf.ProtoReader.NoteObject(settings, reader);
			}
			reader.SkipField();
		}
		if (settings == null)
		{
			settings = (global::TrollsModel.LocalSettingsData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.LocalSettingsData));
			global::ProtoBuf.ProtoReader.NoteObject(settings, reader);
		}
		return settings;
	}

	/// <summary>
	/// Writes the single player id under field 1, then every entry of the deployment map as its own
	/// field-2 sub-item. A null player id or null map writes nothing for that member.
	/// </summary>
	private static void Write(global::TrollsModel.LoginSettingsData settings, global::ProtoBuf.ProtoWriter writer)
	{
		if (settings.GetType() != typeof(global::TrollsModel.LoginSettingsData))
		{
			ThrowUnexpectedSubtype(typeof(global::TrollsModel.LoginSettingsData), settings.GetType());
		}
		string playerId = (settings.PlayerId);
		if (playerId != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
			global::ProtoBuf.ProtoWriter.WriteString(playerId, writer);
		}
		global::System.Collections.Generic.Dictionary<global::TrollsModel.DeploymentType, string> playerIds = (settings.PlayerIds);
		if (playerIds != null)
		{
			foreach (var entry in playerIds)
			{
				// Every map entry repeats the header byte (2 << 3) | 2 = 18, followed by a
				// length-prefixed entry body produced by the KeyValuePair overload.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
				Write(entry, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
		}
	}

	/// <summary>
	/// Reads field 1 into PlayerId and collects runs of field-2 entries into PlayerIds, merging
	/// into any dictionary the instance already holds. Unmapped fields are skipped.
	/// </summary>
	private static global::TrollsModel.LoginSettingsData Read(global::TrollsModel.LoginSettingsData settings, global::ProtoBuf.ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1:
					if (settings == null)
					{
						settings = (global::TrollsModel.LoginSettingsData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.LoginSettingsData));
						global::ProtoBuf.ProtoReader.NoteObject(settings, reader);
					}
					{
						string playerId = reader.ReadString();
						if (playerId != null)
						{
							settings.PlayerId = playerId;
						}
					}
					continue;
				case 2:
					if (settings == null)
					{
						settings = (global::TrollsModel.LoginSettingsData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.LoginSettingsData));
						global::ProtoBuf.ProtoReader.NoteObject(settings, reader);
					}
					{
						// A null PlayerIds is replaced with a new dictionary here, but the
						// property is set only after all consecutive entries have been read.
						global::System.Collections.Generic.Dictionary<global::TrollsModel.DeploymentType, string> playerIds = (settings.PlayerIds);
						global::System.Collections.Generic.Dictionary<global::TrollsModel.DeploymentType, string> original = playerIds;
						if (playerIds == null)
						{
							playerIds = new global::System.Collections.Generic.Dictionary<global::TrollsModel.DeploymentType, string>();
						}
						int fieldNumber = reader.FieldNumber;
						do
						{
							global::System.Collections.Generic.Dictionary<global::TrollsModel.DeploymentType, string> target = playerIds;
							global::System.Collections.Generic.KeyValuePair<global::TrollsModel.DeploymentType, string> empty;
							empty = default(global::System.Collections.Generic.KeyValuePair<global::TrollsModel.DeploymentType, string>);
							// Entries start as a default pair, so an entry body with no value
							// leaves a null string as the value, which Dictionary accepts. An
							// entry with no key uses enum value 0.
							global::System.Collections.Generic.KeyValuePair<global::TrollsModel.DeploymentType, string> entry = empty;
							var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							entry = (Read(entry, reader));
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							// Duplicate keys make Add throw ArgumentException, so the read fails.
							target.Add(entry.Key, entry.Value);
						}
						while (reader.TryReadFieldHeader(fieldNumber));
						// The property is set only when a new dictionary was created. An existing
						// one was already updated in place.
						original = ((object)original == (object)playerIds ? null : playerIds);
						if (original != null)
						{
							settings.PlayerIds = original;
						}
					}
					continue;
			}
			if (settings == null)
			{
				settings = (global::TrollsModel.LoginSettingsData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.LoginSettingsData));
				global::ProtoBuf.ProtoReader.NoteObject(settings, reader);
			}
			reader.SkipField();
		}
		if (settings == null)
		{
			settings = (global::TrollsModel.LoginSettingsData)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.LoginSettingsData));
			global::ProtoBuf.ProtoReader.NoteObject(settings, reader);
		}
		return settings;
	}
}
