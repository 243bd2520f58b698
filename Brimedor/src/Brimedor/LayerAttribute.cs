using UnityEngine;
namespace Brimedor {
	/// <summary> Specify layers</summary>
	public class LayerAttribute : PropertyAttribute {

	}
}
