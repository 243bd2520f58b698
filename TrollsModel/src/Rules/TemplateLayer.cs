/*
 * Names template layers; Undefined, being first, is zero and the default.
 */
namespace TrollsModel.Rules
{
	public enum TemplateLayer
	{
		Undefined,
		Zone,
		Mode,
		Loot,
		Tweak
	}
}
