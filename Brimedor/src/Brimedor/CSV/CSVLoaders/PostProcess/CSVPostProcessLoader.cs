namespace Brimedor.CSV.CSVLoaders.PostProcess
{
	/// <summary>
	/// Queues a changed CSV rule file for reload.
	/// </summary>
	public class CSVPostProcessLoader : BaseCSVPostProcessLoader
	{
		public CSVPostProcessLoader()
		{
		}

		/// <summary>
		/// Queues the file for reload rather than loading it at once. Duplicate paths are dropped
		/// by RaiseWatcherChanged.
		/// </summary>
		public override void Load(UnityEditorPath path)
		{
			CSVManager.Instance.RaiseWatcherChanged(path.FilePath);
		}
	}
}
