/*
 * Serializes a promo code response and a set of push notification types to and from the protobuf
 * wire format by hand, with one Write and one Read overload per type. Each Write checks the
 * instance's exact type, then emits only non-default fields under fixed field numbers. Each Read
 * loops over field headers and creates the target object on the first header if none was passed
 * in, registering it with NoteObject before filling it. PushMessageRule nests PushTime,
 * GameProgressConditionRule and PushActionRule messages, calling their overloads inside
 * StartSubItem/EndSubItem pairs. Each Write and its matching Read must agree on every field number
 * and wire type.
 */
#pragma warning disable CS1591

public sealed partial class TrollsSerializer : ProtoBuf.Meta.TypeModel {
    
    /// <summary>
    /// Field layout: 1 = Gold (varint), 2/3/4 = Cards, Stages and ShopItems (one length-delimited
    /// string per element), 5 = Premium (varint). Fields are written in ascending number order, but
    /// Read does not depend on that order.
    /// </summary>
    private static void Write(TrollsModel.PromoCodeResponse response, ProtoBuf.ProtoWriter writer) {
        // The Type objects are compared by reference, so any subclass instance throws through
        // ThrowUnexpectedSubtype instead of being written as the base type and losing its extra
        // members.
        if (((object)(response.GetType()) != (object)(typeof(TrollsModel.PromoCodeResponse)))) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.PromoCodeResponse), response.GetType());
        }
        int gold = response.@Gold;
        // A Gold of 0 produces no bytes, so Read never assigns Gold for it and the value stays
        // whatever a new PromoCodeResponse starts with. Example: Gold = 250 writes header 1 and
        // then the varint 250.
        if ((gold != 0)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(gold, writer);
        }
        System.Collections.Generic.List<string> cards = response.@Cards;
        // A null list and an empty list both write nothing, so the reader cannot tell them apart.
        // On read, the property keeps whatever the object already held.
        if ((cards != null)) {
            // The list is walked with its struct enumerator, which is disposed in finally.
            // Changing the list while it is being written makes MoveNext throw.
            System.Collections.Generic.List<string>.Enumerator cardEnumerator = cards.GetEnumerator();
            try {
                for (; cardEnumerator.MoveNext(); ) {
                    string card = cardEnumerator.Current;
                    // Each element gets its own header instead of a single packed block. Example:
                    // Cards ["a","b"] produces two field-2 entries, and Read reassembles both of
                    // them in order.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(card, writer);
                }
            }
            finally {
                cardEnumerator.Dispose();
            }
        }
        System.Collections.Generic.List<string> stages = response.@Stages;
        if ((stages != null)) {
            System.Collections.Generic.List<string>.Enumerator stageEnumerator = stages.GetEnumerator();
            try {
                for (; stageEnumerator.MoveNext(); ) {
                    string stage = stageEnumerator.Current;
                    // Stages use the same per-element encoding as Cards, under field 3.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(stage, writer);
                }
            }
            finally {
                stageEnumerator.Dispose();
            }
        }
        System.Collections.Generic.List<string> shopItems = response.@ShopItems;
        if ((shopItems != null)) {
            System.Collections.Generic.List<string>.Enumerator shopItemEnumerator = shopItems.GetEnumerator();
            try {
                for (; shopItemEnumerator.MoveNext(); ) {
                    string shopItem = shopItemEnumerator.Current;
                    // ShopItems use the same per-element encoding, under field 4.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(shopItem, writer);
                }
            }
            finally {
                shopItemEnumerator.Dispose();
            }
        }
        bool premium = response.@Premium;
        // Only true is written, and false is left to the reader's default.
        if ((premium == true)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(premium, writer);
        }
    }
    
    /// <summary>
    /// Returns the passed-in response filled from the stream, or a new one when null was passed.
    /// Scalar fields overwrite existing values, and list fields append to existing lists. The
    /// result is never null, even for an empty message.
    /// </summary>
    private static TrollsModel.PromoCodeResponse Read(TrollsModel.PromoCodeResponse response, ProtoBuf.ProtoReader reader) {
        int num;
        // ReadFieldHeader returns 0 at the end of the current message, or at the end of the
        // sub-item when this call is nested inside StartSubItem.
        while (((num = reader.ReadFieldHeader()) > 0)) {
            if ((num == 1)) {
                // Each branch creates the object lazily. NoteObject registers it with the reader
                // before its fields are set, so reference tracking sees the same instance that is
                // returned.
                if ((response == null)) {
                    TrollsModel.PromoCodeResponse created = new TrollsModel.PromoCodeResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    response = created;
                }
                // If field 1 appears more than once, the last value read wins.
                int gold = reader.ReadInt32();
                response.@Gold = gold;
                continue;
            }
            if ((num == 2)) {
                if ((response == null)) {
                    TrollsModel.PromoCodeResponse created = new TrollsModel.PromoCodeResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    response = created;
                }
                // Elements are appended to an existing list, not a replacement. Example: reading
                // "a","b" into a response whose Cards is ["x"] gives ["x","a","b"].
                System.Collections.Generic.List<string> cards = response.@Cards;
                bool isNew;
                if ((cards == null)) {
                    isNew = true;
                    cards = new System.Collections.Generic.List<string>();
                }
                else {
                    isNew = false;
                }
                // The header for the first element has already been consumed by the outer loop,
                // hence the do-while. TryReadFieldHeader consumes the next header only when it
                // carries the same number. Otherwise it leaves that header for the outer loop.
                // Example: headers 2,2,3 add two cards, then the loop handles 3.
                int field = reader.FieldNumber;
                do {
                    cards.Add(reader.ReadString());
                }
                while ((reader.TryReadFieldHeader(field) == true));
                // The property is assigned only when a new list was created here. An existing list
                // has already been filled in place.
                if (isNew) {
                    response.@Cards = cards;
                }
                continue;
            }
            if ((num == 3)) {
                if ((response == null)) {
                    TrollsModel.PromoCodeResponse created = new TrollsModel.PromoCodeResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    response = created;
                }
                System.Collections.Generic.List<string> stages = response.@Stages;
                bool isNew;
                if ((stages == null)) {
                    isNew = true;
                    stages = new System.Collections.Generic.List<string>();
                }
                else {
                    isNew = false;
                }
                int field = reader.FieldNumber;
                do {
                    // Same pattern as Cards: runs of field 3 are appended to Stages.
                    stages.Add(reader.ReadString());
                }
                while ((reader.TryReadFieldHeader(field) == true));
                if (isNew) {
                    response.@Stages = stages;
                }
                continue;
            }
            if ((num == 4)) {
                if ((response == null)) {
                    TrollsModel.PromoCodeResponse created = new TrollsModel.PromoCodeResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    response = created;
                }
                System.Collections.Generic.List<string> shopItems = response.@ShopItems;
                bool isNew;
                if ((shopItems == null)) {
                    isNew = true;
                    shopItems = new System.Collections.Generic.List<string>();
                }
                else {
                    isNew = false;
                }
                int field = reader.FieldNumber;
                do {
                    // Same pattern as Cards: runs of field 4 are appended to ShopItems.
                    shopItems.Add(reader.ReadString());
                }
                while ((reader.TryReadFieldHeader(field) == true));
                if (isNew) {
                    response.@ShopItems = shopItems;
                }
                continue;
            }
            if ((num == 5)) {
                if ((response == null)) {
                    TrollsModel.PromoCodeResponse created = new TrollsModel.PromoCodeResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    response = created;
                }
                // As with Gold, a later field 5 overwrites an earlier one.
                bool premium = reader.ReadBoolean();
                response.@Premium = premium;
                continue;
            }
            // An unknown field number still forces the object to exist, and SkipField consumes
            // that field's payload so that the next header is read at the right position.
            if ((response == null)) {
                TrollsModel.PromoCodeResponse created = new TrollsModel.PromoCodeResponse();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                response = created;
            }
            reader.SkipField();
        }
        // Covers a message with no fields at all, so the caller still gets an object.
        if ((response == null)) {
            TrollsModel.PromoCodeResponse created = new TrollsModel.PromoCodeResponse();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            response = created;
        }
        return response;
    }
    
    /// <summary>
    /// Field layout: 1 = Id, 2 = UpgradeType, 3 = Currency, all enums sent as Int32 varints, and 4
    /// = ServerTimer as a string. An enum equal to 0 is omitted.
    /// </summary>
    private static void Write(TrollsModel.Push.PushActionRule rule, ProtoBuf.ProtoWriter writer) {
        if (((object)(rule.GetType()) != (object)(typeof(TrollsModel.Push.PushActionRule)))) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Push.PushActionRule), rule.GetType());
        }
        TrollsModel.Push.ActionId id = rule.@Id;
        // Any non-zero value is written as its underlying integer, whether or not it is a named
        // member of the enum. Read casts it back the same way, so such values pass through
        // unchanged.
        if ((id != ((TrollsModel.Push.ActionId)(0)))) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            TrollsModel.Push.ActionId idValue = id;
            ProtoBuf.ProtoWriter.WriteInt32((int)idValue, writer);
        }
        TrollsModel.Rules.UpgradeType upgradeType = rule.@UpgradeType;
        if ((upgradeType != ((TrollsModel.Rules.UpgradeType)(0)))) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(((int)(upgradeType)), writer);
        }
        TrollsModel.Rules.Currency currency = rule.@Currency;
        if ((currency != ((TrollsModel.Rules.Currency)(0)))) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            TrollsModel.Rules.Currency currencyValue = currency;
            ProtoBuf.ProtoWriter.WriteInt32((int)currencyValue, writer);
        }
        string serverTimer = rule.@ServerTimer;
        // A null ServerTimer is omitted. An empty string is still written, as a zero-length field.
        if ((serverTimer != null)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(serverTimer, writer);
        }
    }
    
    /// <summary>
    /// Reads into an existing rule when one is given, otherwise into a new one.
    /// </summary>
    private static TrollsModel.Push.PushActionRule Read(TrollsModel.Push.PushActionRule rule, ProtoBuf.ProtoReader reader) {
        // These locals hold the last decoded enum value. Each is assigned before it is stored.
        TrollsModel.Push.ActionId id = default(TrollsModel.Push.ActionId);
        TrollsModel.Rules.Currency currency = default(TrollsModel.Rules.Currency);
        int num;
        // The decoded fields go straight onto the rule. The enum locals are not read after the
        // loop.
        while (((num = reader.ReadFieldHeader()) > 0)) {
            if ((num == 1)) {
                if ((rule == null)) {
                    TrollsModel.Push.PushActionRule created = new TrollsModel.Push.PushActionRule();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    rule = created;
                }
                // ReadInt32 reverses the WriteInt32 used by Write. The cast to ActionId performs
                // no range check.
                int value = reader.ReadInt32();
                id = (TrollsModel.Push.ActionId)value;
                TrollsModel.Push.ActionId readId = id;
                rule.@Id = readId;
                continue;
            }
            if ((num == 2)) {
                if ((rule == null)) {
                    TrollsModel.Push.PushActionRule created = new TrollsModel.Push.PushActionRule();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    rule = created;
                }
                // UpgradeType is cast directly without a local copy, but decodes the same way as
                // Id and Currency.
                TrollsModel.Rules.UpgradeType upgradeType = ((TrollsModel.Rules.UpgradeType)(reader.ReadInt32()));
                rule.@UpgradeType = upgradeType;
                continue;
            }
            if ((num == 3)) {
                if ((rule == null)) {
                    TrollsModel.Push.PushActionRule created = new TrollsModel.Push.PushActionRule();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    rule = created;
                }
                int value = reader.ReadInt32();
                currency = (TrollsModel.Rules.Currency)value;
                TrollsModel.Rules.Currency readCurrency = currency;
                rule.@Currency = readCurrency;
                continue;
            }
            if ((num == 4)) {
                if ((rule == null)) {
                    TrollsModel.Push.PushActionRule created = new TrollsModel.Push.PushActionRule();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    rule = created;
                }
                // When ReadString yields null, the assignment is skipped and ServerTimer keeps its
                // prior value.
                string serverTimer = reader.ReadString();
                if ((serverTimer != null)) {
                    rule.@ServerTimer = serverTimer;
                }
                continue;
            }
            if ((rule == null)) {
                TrollsModel.Push.PushActionRule created = new TrollsModel.Push.PushActionRule();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                rule = created;
            }
            // Unknown fields are consumed and dropped, so they are not kept on the rule.
            reader.SkipField();
        }
        if ((rule == null)) {
            TrollsModel.Push.PushActionRule created = new TrollsModel.Push.PushActionRule();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            rule = created;
        }
        return rule;
    }
    
    /// <summary>
    /// Writes a PushData. UpgradeName is written only when not null.
    /// </summary>
    private static void Write(TrollsModel.Push.PushData data, ProtoBuf.ProtoWriter writer) {
        if (((object)(data.GetType()) != (object)(typeof(TrollsModel.Push.PushData)))) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Push.PushData), data.GetType());
        }
        // Field 1 carries Type and field 2 carries Source, both as Int32 varints and both omitted
        // when 0.
        TrollsModel.Push.PushType pushType = data.@Type;
        if ((pushType != ((TrollsModel.Push.PushType)(0)))) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            TrollsModel.Push.PushType typeValue = pushType;
            ProtoBuf.ProtoWriter.WriteInt32((int)typeValue, writer);
        }
        TrollsModel.Push.PushSource source = data.@Source;
        if ((source != ((TrollsModel.Push.PushSource)(0)))) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            TrollsModel.Push.PushSource sourceValue = source;
            ProtoBuf.ProtoWriter.WriteInt32((int)sourceValue, writer);
        }
        string upgradeName = data.@UpgradeName;
        if ((upgradeName != null)) {
            // Field 3 is length-delimited, and an empty UpgradeName is still written.
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(upgradeName, writer);
        }
    }
    
    /// <summary>
    /// Reads a PushData. Unknown field numbers are skipped.
    /// </summary>
    private static TrollsModel.Push.PushData Read(TrollsModel.Push.PushData data, ProtoBuf.ProtoReader reader) {
        // These locals only mirror the last decoded value. The object's properties are what the
        // caller receives.
        TrollsModel.Push.PushType pushType = default(TrollsModel.Push.PushType);
        TrollsModel.Push.PushSource source = default(TrollsModel.Push.PushSource);
        int num;
        while (((num = reader.ReadFieldHeader()) > 0)) {
            if ((num == 1)) {
                if ((data == null)) {
                    TrollsModel.Push.PushData created = new TrollsModel.Push.PushData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    data = created;
                }
                // A repeated field 1 overwrites Type with the last value read, and Source behaves
                // the same way under field 2.
                int value = reader.ReadInt32();
                pushType = (TrollsModel.Push.PushType)value;
                TrollsModel.Push.PushType readType = pushType;
                data.@Type = readType;
                continue;
            }
            if ((num == 2)) {
                if ((data == null)) {
                    TrollsModel.Push.PushData created = new TrollsModel.Push.PushData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    data = created;
                }
                int value = reader.ReadInt32();
                source = (TrollsModel.Push.PushSource)value;
                TrollsModel.Push.PushSource readSource = source;
                data.@Source = readSource;
                continue;
            }
            if ((num == 3)) {
                if ((data == null)) {
                    TrollsModel.Push.PushData created = new TrollsModel.Push.PushData();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    data = created;
                }
                // As with the other string fields, a null result leaves UpgradeName untouched.
                string upgradeName = reader.ReadString();
                if ((upgradeName != null)) {
                    data.@UpgradeName = upgradeName;
                }
                continue;
            }
            if ((data == null)) {
                TrollsModel.Push.PushData created = new TrollsModel.Push.PushData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                data = created;
            }
            reader.SkipField();
        }
        if ((data == null)) {
            TrollsModel.Push.PushData created = new TrollsModel.Push.PushData();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            data = created;
        }
        return data;
    }
    
    /// <summary>
    /// Field layout: 1 = Name, 4 = Time (nested message), 6 = Conditions (one nested message per
    /// element), 7 = Category, 8 = ScheduleOnStart, 9 = Action (nested message). The numbers 2, 3
    /// and 5 are not used by this type.
    /// </summary>
    private static void Write(TrollsModel.Push.PushMessageRule rule, ProtoBuf.ProtoWriter writer) {
        if (((object)(rule.GetType()) != (object)(typeof(TrollsModel.Push.PushMessageRule)))) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Push.PushMessageRule), rule.GetType());
        }
        string name = rule.@Name;
        if ((name != null)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(name, writer);
        }
        TrollsModel.Push.PushTime time = rule.@Time;
        if ((time != null)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            // StartSubItem opens a length-prefixed region that the nested Write fills. EndSubItem
            // must receive this same token and must be called before anything else is written at
            // this level, or the enclosing lengths will not match.
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(time, writer);
            Write(time, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        System.Collections.Generic.List<TrollsModel.Rules.GameProgressConditionRule> conditions = rule.@Conditions;
        if ((conditions != null)) {
            System.Collections.Generic.List<TrollsModel.Rules.GameProgressConditionRule>.Enumerator conditionEnumerator = conditions.GetEnumerator();
            try {
                for (; conditionEnumerator.MoveNext(); ) {
                    TrollsModel.Rules.GameProgressConditionRule condition = conditionEnumerator.Current;
                    // Each condition becomes its own length-delimited sub-message with its own
                    // header, so Read can gather a run of them in a loop.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(condition, writer);
                    Write(condition, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
            finally {
                conditionEnumerator.Dispose();
            }
        }
        string category = rule.@Category;
        if ((category != null)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(category, writer);
        }
        bool scheduleOnStart = rule.@ScheduleOnStart;
        // Only true is written, just as with Premium.
        if ((scheduleOnStart == true)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(scheduleOnStart, writer);
        }
        TrollsModel.Push.PushActionRule action = rule.@Action;
        if ((action != null)) {
            // The Action is written by the PushActionRule overload inside its own sub-item.
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(action, writer);
            Write(action, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }
    
    /// <summary>
    /// Returns the given rule updated from the stream, or a new one. Name and Category are
    /// replaced, Conditions are appended, and Time and Action are merged into their existing
    /// objects.
    /// </summary>
    private static TrollsModel.Push.PushMessageRule Read(TrollsModel.Push.PushMessageRule rule, ProtoBuf.ProtoReader reader) {
        int num;
        while (((num = reader.ReadFieldHeader()) > 0)) {
            if ((num == 1)) {
                if ((rule == null)) {
                    TrollsModel.Push.PushMessageRule created = new TrollsModel.Push.PushMessageRule();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    rule = created;
                }
                string name = reader.ReadString();
                if ((name != null)) {
                    rule.@Name = name;
                }
                continue;
            }
            if ((num == 4)) {
                if ((rule == null)) {
                    TrollsModel.Push.PushMessageRule created = new TrollsModel.Push.PushMessageRule();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    rule = created;
                }
                // The existing Time is passed into Read, so the nested fields merge into it
                // instead of replacing the whole object. Read(PushTime) always returns an object,
                // so Time is set even when the sub-message is empty.
                TrollsModel.Push.PushTime existingTime = rule.@Time;
                // StartSubItem limits the reader to the sub-message's length. This is what lets
                // the nested loop stop at the sub-message's end instead of running on into this
                // message's fields.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                TrollsModel.Push.PushTime readTime = Read(existingTime, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                TrollsModel.Push.PushTime time = readTime;
                if ((time != null)) {
                    rule.@Time = time;
                }
                continue;
            }
            if ((num == 6)) {
                if ((rule == null)) {
                    TrollsModel.Push.PushMessageRule created = new TrollsModel.Push.PushMessageRule();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    rule = created;
                }
                System.Collections.Generic.List<TrollsModel.Rules.GameProgressConditionRule> conditions = rule.@Conditions;
                bool isNew;
                if ((conditions == null)) {
                    isNew = true;
                    conditions = new System.Collections.Generic.List<TrollsModel.Rules.GameProgressConditionRule>();
                }
                else {
                    isNew = false;
                }
                // A run of field-6 headers is drained here, just as for string lists, with one
                // StartSubItem/EndSubItem pair per element.
                int field = reader.FieldNumber;
                do {
                    System.Collections.Generic.List<TrollsModel.Rules.GameProgressConditionRule> list = conditions;
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // Unlike Time and Action, each condition is read into a fresh object by
                    // passing null, and is then appended to the list.
                    TrollsModel.Rules.GameProgressConditionRule condition = Read((TrollsModel.Rules.GameProgressConditionRule)null, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    list.Add(condition);
                }
                while ((reader.TryReadFieldHeader(field) == true));
                if (isNew) {
                    rule.@Conditions = conditions;
                }
                continue;
            }
            if ((num == 7)) {
                if ((rule == null)) {
                    TrollsModel.Push.PushMessageRule created = new TrollsModel.Push.PushMessageRule();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    rule = created;
                }
                string category = reader.ReadString();
                if ((category != null)) {
                    rule.@Category = category;
                }
                continue;
            }
            if ((num == 8)) {
                if ((rule == null)) {
                    TrollsModel.Push.PushMessageRule created = new TrollsModel.Push.PushMessageRule();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    rule = created;
                }
                // A repeated field 8 overwrites ScheduleOnStart with the last value read.
                bool scheduleOnStart = reader.ReadBoolean();
                rule.@ScheduleOnStart = scheduleOnStart;
                continue;
            }
            if ((num == 9)) {
                if ((rule == null)) {
                    TrollsModel.Push.PushMessageRule created = new TrollsModel.Push.PushMessageRule();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    rule = created;
                }
                TrollsModel.Push.PushActionRule existingAction = rule.@Action;
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                // The existing Action is merged in the same way as Time. Example: a stream
                // carrying only Currency keeps the Action's existing Id.
                TrollsModel.Push.PushActionRule readAction = Read(existingAction, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                TrollsModel.Push.PushActionRule action = readAction;
                if ((action != null)) {
                    rule.@Action = action;
                }
                continue;
            }
            if ((rule == null)) {
                TrollsModel.Push.PushMessageRule created = new TrollsModel.Push.PushMessageRule();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                rule = created;
            }
            // Fields 2, 3, 5 and any other unknown numbers are skipped, not treated as errors.
            reader.SkipField();
        }
        if ((rule == null)) {
            TrollsModel.Push.PushMessageRule created = new TrollsModel.Push.PushMessageRule();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            rule = created;
        }
        return rule;
    }
    
    /// <summary>
    /// Field layout: 1 = Days, 2 = Hours, 3 = Minutes, 4 = Seconds, 5 = FromNow. Zero components
    /// and a false FromNow are not written.
    /// </summary>
    private static void Write(TrollsModel.Push.PushTime time, ProtoBuf.ProtoWriter writer) {
        if (((object)(time.GetType()) != (object)(typeof(TrollsModel.Push.PushTime)))) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Push.PushTime), time.GetType());
        }
        int days = time.@Days;
        // Because zeros are omitted, merging a stream into an existing PushTime cannot reset a
        // component to 0. Example: an existing Days of 2 stays 2 when the source had Days 0.
        if ((days != 0)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(days, writer);
        }
        int hours = time.@Hours;
        if ((hours != 0)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(hours, writer);
        }
        int minutes = time.@Minutes;
        if ((minutes != 0)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(minutes, writer);
        }
        int seconds = time.@Seconds;
        if ((seconds != 0)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(seconds, writer);
        }
        bool fromNow = time.@FromNow;
        if ((fromNow == true)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(fromNow, writer);
        }
    }
    
    /// <summary>
    /// Each field is assigned on its own, so only the components present in the stream change.
    /// Example: merging a stream with Hours 3 into an object with Days 2 gives Days 2 and Hours 3.
    /// </summary>
    private static TrollsModel.Push.PushTime Read(TrollsModel.Push.PushTime time, ProtoBuf.ProtoReader reader) {
        int num;
        while (((num = reader.ReadFieldHeader()) > 0)) {
            if ((num == 1)) {
                if ((time == null)) {
                    TrollsModel.Push.PushTime created = new TrollsModel.Push.PushTime();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    time = created;
                }
                // The components are stored exactly as read. No range or carry is applied, so
                // Hours 30 stays 30 instead of becoming 1 day and 6 hours.
                int days = reader.ReadInt32();
                time.@Days = days;
                continue;
            }
            if ((num == 2)) {
                if ((time == null)) {
                    TrollsModel.Push.PushTime created = new TrollsModel.Push.PushTime();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    time = created;
                }
                int hours = reader.ReadInt32();
                time.@Hours = hours;
                continue;
            }
            if ((num == 3)) {
                if ((time == null)) {
                    TrollsModel.Push.PushTime created = new TrollsModel.Push.PushTime();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    time = created;
                }
                int minutes = reader.ReadInt32();
                time.@Minutes = minutes;
                continue;
            }
            if ((num == 4)) {
                if ((time == null)) {
                    TrollsModel.Push.PushTime created = new TrollsModel.Push.PushTime();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    time = created;
                }
                int seconds = reader.ReadInt32();
                time.@Seconds = seconds;
                continue;
            }
            if ((num == 5)) {
                if ((time == null)) {
                    TrollsModel.Push.PushTime created = new TrollsModel.Push.PushTime();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    time = created;
                }
                // FromNow is set only when field 5 is present, and the writer emits field 5 only
                // for true.
                bool fromNow = reader.ReadBoolean();
                time.@FromNow = fromNow;
                continue;
            }
            if ((time == null)) {
                TrollsModel.Push.PushTime created = new TrollsModel.Push.PushTime();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                time = created;
            }
            // Unknown fields are consumed so that reading stays aligned with the next header.
            reader.SkipField();
        }
        // An empty sub-message still yields an object. This is what guarantees that the Time
        // property is set on the PushMessageRule.
        if ((time == null)) {
            TrollsModel.Push.PushTime created = new TrollsModel.Push.PushTime();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            time = created;
        }
        return time;
    }
}

#pragma warning restore CS1591
