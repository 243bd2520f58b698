using System;
using Polyglot;
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor {
	/// <summary>
	/// A content panel holding a localised text, and the point a tutorial hand taps on it.
	/// </summary>
	[Serializable]
	public class TextContent : ContentPanel {
		[SerializeField]        private Text text;
		[SerializeField]        private LocalizedText localizedText;
		[SerializeField]        private Transform tapPoint;

		public Text Text {
			get { return text; }
			set { text = value; }
		}

		public string Key {
			set { localizedText.Key = value; }
		}

		/// <summary>
		/// Falls back to the content's own transform.
		/// </summary>
		public Transform TapPoint {
			get { return tapPoint != null ? tapPoint : Transform; }
		}

		public void SetParameter(int parameter) {
			localizedText.SetParameter(parameter);
		}

		public void SetParameters(object[] parameters) {
			localizedText.SetParameters(parameters);
		}
	}
}
