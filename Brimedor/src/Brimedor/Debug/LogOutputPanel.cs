/*
 * Mirrors the log's recent messages into a panel of labels: enabling rebuilds the list and
 * subscribes to Unity's log callback, so every new message triggers a full rebuild, and disabling
 * unsubscribes.
 */
using JetBrains.Annotations;
using Brimedor;
using Brimedor.Debug;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Debug
{
	public class LogOutputPanel : UGUIComponentPanel<LogOutputPanel>
	{
		[UsedImplicitly] public void OnEnable()
		{
			this.UpdateLogs();

			// Removing before adding keeps at most one subscription even if OnEnable runs twice.
			Application.logMessageReceived -= this.UpdateLogs;
			Application.logMessageReceived += this.UpdateLogs;

			Canvas.ForceUpdateCanvases();
		}

		public void OnDisable()
		{
			Application.logMessageReceived -= this.UpdateLogs;
		}

		private void UpdateLogs(string condition, string stacktrace, LogType type)
		{
			this.UpdateLogs();
		}

		private void UpdateLogs()
		{
			this.DestroyItems();
			foreach (Log.LogMessage log in Log.LastLogs)
			{
				this.AddLabel(this.GetTypeString(log.Level), log.Text);
			}
		}

		private string GetTypeString(Log.Level type)
		{
			switch (type)
			{
				case Log.Level.Error:
					return "Error";

				case Log.Level.Warning:
					return "Warning";
				case Log.Level.Info:
					return "Info";
			}
			return "N/A";
		}
	}
}
