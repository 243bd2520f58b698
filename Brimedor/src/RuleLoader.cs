/*
 * Loads one protobuf-encoded rule set of type TRule, first from the "rules" asset bundle and
 * otherwise from Resources/Rules. It then runs the rule set's post-processing and notifies
 * OnRuleChanged listeners with the resource name. Initialize derives RuleName and fetches a
 * serializer, while Load performs the import.
 */
using Brimedor.Storage;
using TrollsModel.Rules;
using UnityEngine;
using ProtoBuf.Meta;
using System;
using System.IO;
using System.Linq;
using Brimedor;

public class RuleLoader<TRule> where TRule : class, IRule, new()
{
    private TRule rules;

    public TRule Rules
    {
        get { return rules; }
        set
        {
            // A null value is logged but still stored.
            if (value == null)
                Log.Error("Rules", "Rules were set to null! Invalid data from load?");
            rules = value;
        }
    }

    public Action<string> OnRuleChanged;

    public RuleLoader(string resourceName)
    {
        this.resourceName = resourceName;
    }

    public void Initialize()
    {
        // Replace removes every occurrence of "Rules", not only a trailing one.
        RuleName = resourceName.Replace("Rules", string.Empty);

        serialiser = DataSerializationManager.Instance.GetSerializer(StorageFormat.Proto);
    }

    /// <summary>
    /// The resource name of the rule without "Rules", e.g. Building for BuildingRules
    /// </summary>
    private string RuleName
    {
        get;
        set;
    }

    public void Load()
    {
        LoadGameRules();
    }

    void LoadGameRules()
    {
        Rules = ImportRuleFile(resourceName);
        if (Rules == null)
            return;

        // Rule post processing
        PostProcessRules();

		// Listeners are notified even when post-processing failed, since its result is not checked
		// here.
		if (OnRuleChanged != null)
			OnRuleChanged(resourceName);
    }

	bool PostProcessRules()
	{
		// Exceptions are logged and turned into false, so a bad rule set does not abort loading.
		try
		{
			Rules.PostProcessRules();
		}
        catch (ArgumentException e)
        {
            Log.Error("Game", "Post processing rules failed. Most likely UpgradeId is missing. " + e.Message + "\n\n" + e.StackTrace);
			return false;
        }
		catch (Exception e)
		{
			Log.Error("Game", "Post processing rules failed: " + e.Message + "\n\n" + e.StackTrace);
			return false;
		}
		return true;
	}

	private static TextAsset GetRuleFromBundle(string ruleName)
	{
		// Each failure path returns null, which makes ImportRuleFile fall back to Resources.
		if (!Loading.AssetBundles.Any())
			return null;

		try
		{
			if (string.IsNullOrEmpty(ruleName))
				return null;

			var ruleBundle = Loading.AssetBundles.TryGetValue("rules");
			if (ruleBundle == null)
				return null;

			var rule = ruleBundle.LoadAsset<TextAsset>(ruleName);
			return rule;
		}
		catch (Exception e)
		{
			Log.Error("AssetBundle", string.Concat("Unable to load rule ", ruleName, " from asset bundle: ", e));

			return null;
		}
	}

	private TRule ImportRuleFile(string ruleName)
    {
		var ruleAsset = RuleLoader<TRule>.GetRuleFromBundle(ruleName);

		if (ruleAsset == null)
		{
			var path = "Rules/" + ruleName;
			ruleAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		}

		if (ruleAsset == null || ruleAsset.bytes == null || ruleAsset.bytes.Length == 0)
        {
            Log.Error("Rules", "Unable to find rule asset for '" + ruleName + "'");
            // A missing or empty asset yields an empty TRule rather than null, so this path never
            // sets Rules to null.
            return new TRule();
        }

        MemoryStream protobytes = new MemoryStream(ruleAsset.bytes);

        TRule rule = new TRule();

        try
        {
            // Deserialization fills the pre-built instance; if it throws MissingFieldException,
            // the partly filled rule is still returned.
            Protobufs.Serializer.Deserialize(protobytes, rule, typeof(TRule));
        }
        catch (MissingFieldException)
        {
            //to handle unknown fields that bark exception
        }

        protobytes.Close();

        // The TextAsset is released once its bytes have been read into the rule.
        Resources.UnloadAsset(ruleAsset);

        return rule;

    }

    private String FileName
    {
        get;
        set;
    }

	private readonly string resourceName;
	private Brimedor.Storage.IDataSerializer serialiser;
}
