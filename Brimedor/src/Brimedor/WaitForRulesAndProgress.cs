using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// Yield instruction that waits until the rules and the save game are both loaded.
    /// </summary>
    public class WaitForRulesAndProgress : CustomYieldInstruction
    {
        public static bool Ready
        {
            get { return Rules.IsLoaded && GameProgress.IsLoaded; }
        }

        public static bool Wait
        {
            get { return !Ready; }
        }

        public override bool keepWaiting
        {
            get { return Wait; }
        }
    }
}
