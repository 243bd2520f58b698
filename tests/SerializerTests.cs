/*
 * Checks TrollsSerializer against protobuf-net. Rule objects written and read back keep their
 * values, and for every proto contract in the rules assembly its bytes must equal those of a
 * separate RuntimeTypeModel. Bytes writes any object through a given model, and Load fills a new
 * instance from bytes in the way rules are imported. Fill and Item build instances by reflection,
 * giving each ProtoMember a non-default value taken from its tag, so that a difference in any
 * field shows up in the byte comparison.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using ProtoBuf;
using ProtoBuf.Meta;
using TrollsModel.Rules;
using Xunit;

public class SerializerTests
{
    static readonly TrollsSerializer Serializer = new TrollsSerializer();
    /// <summary>
    /// Create gives a model of its own, apart from protobuf-net's Default, that builds each
    /// contract from its attributes the first time the type is used.
    /// </summary>
    static readonly RuntimeTypeModel Runtime = RuntimeTypeModel.Create();

    static byte[] Bytes(TypeModel model, object value)
    {
        var stream = new MemoryStream();
        model.Serialize(stream, value);
        return stream.ToArray();
    }

    // The call RuleLoader.ImportRuleFile makes: a fresh TRule filled from the stream.
    static T Load<T>(TypeModel model, byte[] bytes) where T : class, new()
    {
        var rule = new T();
        // Deserializing into an existing instance merges into it, so values set by the constructor
        // stay where the stream carries none.
        model.Deserialize(new MemoryStream(bytes), rule, typeof(T));
        return rule;
    }

    [Fact]
    public void GameRulesWithSettingsReadBack()
    {
        var rules = new GameRules
        {
            Settings = new SettingsRule
            {
                RuleVersion = 7,
                UnitXPRatio = 0.5f,
                AccountRenameGemCosts = new[] { 0, 50, 100 },
                Experience = new Dictionary<ExperienceEventType, int> { { ExperienceEventType.LevelWon, 20 }, { ExperienceEventType.AchievementCollected, 0 } },
                StartingCurrencies = new Dictionary<Currency, int> { { Currency.Gold, 500 }, { Currency.Gems, 10 } },
                Battle = new BattleRule { MojoPerTick = 3, StarDamageMultipliers = new List<float> { 1f, 1.5f }, GenericAbilityTags = new List<string> { "melee" } },
                GoldConversion = new GoldConversionRule { PriceLimits = new List<PriceLimit> { new PriceLimit { Limit = 100, Price = 1 } } },
            },
        };

        var bytes = Bytes(Serializer, rules);
        var read = Load<GameRules>(Serializer, bytes);

        Assert.Equal(7, read.Settings.RuleVersion);
        Assert.Equal(new[] { 0, 50, 100 }, read.Settings.AccountRenameGemCosts);
        Assert.Equal(500, read.Settings.StartingCurrencies[Currency.Gold]);
        Assert.Equal(0, read.Settings.Experience[ExperienceEventType.AchievementCollected]);
        Assert.Equal(new List<float> { 1f, 1.5f }, read.Settings.Battle.StarDamageMultipliers);
        Assert.Equal(1, read.Settings.GoldConversion.PriceLimits.Single().Price);
        // Writing the read object must give the very same bytes, which shows that no field was
        // lost or changed on the way.
        Assert.Equal(bytes, Bytes(Serializer, read));
    }

    [Fact]
    public void LevelRulesReadBackAsADictionary()
    {
        var levels = new LevelRuleDictionary
        {
            { "1-1", new LevelRule { Name = "1-1", EnemyLevel = 1, NextLevels = new List<string> { "1-2" }, Templates = new List<string> { "meadow" } } },
            { "1-2", new LevelRule { Name = "1-2", EnemyLevel = 2, AlwaysUnlocked = true, Type = LevelType.Challenge, TemplateOverride = new LevelTemplateRule { Width = 9, MusicPlaylist = new[] { "battle" } } } },
        };

        var read = Load<LevelRuleDictionary>(Serializer, Bytes(Serializer, levels));
        // PostProcessRules derives PrevLevels from the NextLevels lists: 1-1 names 1-2 as next, so
        // 1-2 gets 1-1 as previous, as the last assert checks.
        read.PostProcessRules();

        // The keys must come back in the order in which they were written.
        Assert.Equal(new[] { "1-1", "1-2" }, read.Keys);
        Assert.Equal(2, read["1-2"].EnemyLevel);
        Assert.Equal(LevelType.Challenge, read["1-2"].Type);
        Assert.Equal(new[] { "battle" }, read["1-2"].TemplateOverride.MusicPlaylist);
        Assert.Equal(new[] { "1-1" }, read["1-2"].PrevLevels);
    }

    [Fact]
    public void EnumsTravelAsTheirNumbers()
    {
        var units = new RuleDictionary<UnitRule>
        {
            { "viking", new UnitRule { Side = UnitSide.Enemy, Layer = UnitLayer.Corpse, Class = UnitClass.Elite | UnitClass.Boss } },
            // Neutral was appended to 003's enum for 001: it is only a new number and passes unchanged.
            { "later", new UnitRule { Side = UnitSide.Neutral } },
        };

        var bytes = Bytes(Serializer, units);
        var read = Load<RuleDictionary<UnitRule>>(Serializer, bytes);

        Assert.Equal(UnitSide.Enemy, read["viking"].Side);
        Assert.Equal(UnitLayer.Corpse, read["viking"].Layer);
        // The combined flags Elite | Boss must survive as a single number.
        Assert.Equal(UnitClass.Elite | UnitClass.Boss, read["viking"].Class);
        Assert.Equal(UnitSide.Neutral, read["later"].Side);
    }

    /// <summary>
    /// Every message type of the key table, once with all its members at their defaults and once
    /// with every member set: the bytes TrollsSerializer writes equal those of protobuf-net's
    /// runtime model over the same 003 contracts, and each reads the other's bytes back to them.
    /// </summary>
    [Fact]
    public void WritesTheBytesOfTheRuntimeModelForEveryMessageType()
    {
        // Every non-enum type marked ProtoContract in the rules assembly, plus
        // ExponentialGrowthParams added by hand.
        var messages = typeof(GameRules).Assembly.GetTypes()
            .Where(t => !t.IsEnum && t.GetCustomAttribute<ProtoContractAttribute>() != null)
            .Append(typeof(ExponentialGrowthParams));
        // Failures are gathered instead of asserted at once, so that one run names every type that
        // differs.
        var failures = new List<string>();
        foreach (var type in messages)
        {
            // GetUninitializedObject skips constructors, so the first value has every member at
            // its type default and the second is filled throughout.
            foreach (var value in new[] { RuntimeHelpers.GetUninitializedObject(type), Fill(type, 0) })
            {
                try
                {
                    var expected = Bytes(Runtime, value);
                    var written = Bytes(Serializer, value);
                    if (!expected.SequenceEqual(written))
                        failures.Add(type.Name + ": written " + BitConverter.ToString(written) + " expected " + BitConverter.ToString(expected));
                    // Types that keep their constructor start from its defaults, so the two reads
                    // are compared with each other rather than with the bytes read.
                    else if (!Bytes(Runtime, Runtime.Deserialize(new MemoryStream(written), null, type))
                        .SequenceEqual(Bytes(Runtime, Serializer.Deserialize(new MemoryStream(expected), null, type))))
                        failures.Add(type.Name + ": read back differs");
                }
                catch (Exception e)
                {
                    // An exception from either model is recorded against that type and does not
                    // stop the loop.
                    failures.Add(type.Name + ": " + e.GetType().Name + " " + e.Message);
                }
            }
        }
        Assert.Empty(failures);
    }

    /// <summary>
    /// An instance with every [ProtoMember] set to a value other than its default; nested
    /// messages are filled two levels deep, collections hold two items.
    /// </summary>
    static object Fill(Type type, int depth)
    {
        // Constructors are skipped here too, so members without ProtoMember keep their type
        // defaults.
        var value = RuntimeHelpers.GetUninitializedObject(type);
        foreach (var member in type.GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
        {
            var attribute = member.GetCustomAttribute<ProtoMemberAttribute>();
            if (attribute == null) continue;
            var field = member as FieldInfo;
            var memberType = field != null ? field.FieldType : ((PropertyInfo)member).PropertyType;
            // The tag serves as seed, so members of one type get different values; for example, an
            // int member with tag 3 gets 4 and a string member gets "s3".
            var item = Item(memberType, attribute.Tag, depth);
            // A null item, such as a message past the depth limit, leaves the member at its
            // default.
            if (item == null) continue;
            if (field != null) field.SetValue(value, item);
            else ((PropertyInfo)member).SetValue(value, item);
        }
        return value;
    }

    static object Item(Type type, int seed, int depth)
    {
        // Each value is moved off its type default so that it is actually written: with seed 0 an
        // int gets 1, a long 300 and a float 0.5.
        if (type == typeof(int)) return seed + 1;
        if (type == typeof(long)) return seed + 300L;
        if (type == typeof(float)) return seed + 0.5f;
        if (type == typeof(bool)) return true;
        if (type == typeof(string)) return "s" + seed;
        // The seed is taken modulo 60 to keep the seconds in range, so tag 61 gives second 1.
        if (type == typeof(DateTime)) return new DateTime(2020, 1, 2, 3, 4, seed % 60, DateTimeKind.Utc);
        if (type.IsEnum)
        {
            var values = Enum.GetValues(type);
            // When there are two or more values the first declared one is skipped and the rest are
            // cycled through: with values A, B, C and seed 3, index 1 + 3 % 2 = 2 gives C. A
            // single-value enum uses index 0.
            return values.GetValue((values.Length > 1 ? 1 : 0) + seed % Math.Max(1, values.Length - 1));
        }
        if (type.GetCustomAttribute<ProtoContractAttribute>() != null)
            return depth < 2 ? Fill(type, depth + 1) : null;
        if (type.IsArray)
        {
            var array = Array.CreateInstance(type.GetElementType(), 2);
            for (int i = 0; i < 2; i++) array.SetValue(Item(type.GetElementType(), seed + i, depth), i);
            // If an element could not be made, the whole array is dropped, so the member stays
            // unset instead of holding nulls.
            return array.GetValue(0) == null ? null : array;
        }
        var collection = Activator.CreateInstance(type);
        // A non-generic collection takes its type arguments from its generic base class.
        var arguments = type.IsGenericType ? type.GetGenericArguments() : type.BaseType.GetGenericArguments();
        if (collection is IDictionary dictionary)
        {
            // A base with a single argument is taken as a dictionary keyed by string.
            var keyType = arguments.Length == 2 ? arguments[0] : typeof(string);
            var valueType = arguments[arguments.Length - 1];
            for (int i = 0; i < 2; i++)
            {
                var entry = Item(valueType, seed + i, depth);
                // One value that cannot be made drops the whole dictionary.
                if (entry == null) return null;
                dictionary[Item(keyType, seed + i, depth)] = entry;
            }
            return dictionary;
        }
        // Any other type is taken to be a list and gets two items made from seed and seed + 1.
        var list = (IList)collection;
        for (int i = 0; i < 2; i++)
        {
            var entry = Item(arguments[0], seed + i, depth);
            if (entry == null) return null;
            list.Add(entry);
        }
        return list;
    }
}
