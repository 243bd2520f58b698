/*
 * Named rules keyed by string, with a Default entry and a pass that copies each key into its
 * rule's Name before post-processing.
 */
using System.Collections.Generic;

namespace TrollsModel.Rules {
	public class RuleDictionary<TRule> : Dictionary<string, TRule>, IRule where TRule : INamedRule {
		public TRule Default {
			get {
				TRule rule;
				TryGetValue("Default", out rule);
				return rule;
			}
		}

		public virtual void PostProcessRules() {
			foreach (var verify in this) {
				var rule = verify.Value;
				rule.Name = verify.Key;
				var p = verify.Value as IPostProcess;
				if (p != null) p.PostProcess();
			}
		}
	}
}
