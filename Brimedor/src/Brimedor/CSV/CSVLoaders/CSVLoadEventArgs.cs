/*
 * Result of loading one CSV: a load state plus the names of the rules it depends on, which the
 * generic loader merges across tables.
 */
namespace Brimedor.CSV.CSVLoaders
{
    using System.Collections.Generic;

    public class CSVLoadEventArgs
    {
        public enum LoadState
        {
            Failed,
            LoadedIntoRules,
            LoadedIntoModel,
            LoadedToCSV,
        }
        
        /// <summary>
        /// A single shared instance is handed out by NullArgs, so changes made through it are seen
        /// by every caller.
        /// </summary>
        private static CSVLoadEventArgs _nullArgs = new CSVLoadEventArgs();
        public CSVLoadEventArgs(LoadState result, params string[] dependencies)
        {
            this.RuleDependencies = new List<string>();
            this.Result = result;
            for (int i = 0; i < dependencies.Length; i++)
            {
                this.RuleDependencies.Add(dependencies[i]);
            }
        }

        /// <summary>
        /// Result is left at its default, Failed, the first LoadState value.
        /// </summary>
        public CSVLoadEventArgs()
        {
            this.RuleDependencies = new List<string>();
        }

        public static CSVLoadEventArgs NullArgs
        {
            get { return _nullArgs; }
        }

        public LoadState Result { get; set; }
        public List<string> RuleDependencies { get; private set; }

        /// <summary>
        /// Compares only Result; dependencies are ignored.
        /// </summary>
        public bool HasSameResult(CSVLoadEventArgs other)
        {
            return this.Result == other.Result;
        }

        /// <summary>
        /// Appends the other list's names in order, skipping any already present, so merging keeps
        /// each name once.
        /// </summary>
        public void AddOtherDependenices(CSVLoadEventArgs other)
        {
            for (int i = 0; i < other.RuleDependencies.Count; i++)
            {
                var otherDependency = other.RuleDependencies[i];
                if (!this.RuleDependencies.Contains(otherDependency))
                {
                    this.RuleDependencies.Add(otherDependency);
                }
            }
        }
    }
}
