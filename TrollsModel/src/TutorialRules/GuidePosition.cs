/*
 * Screen positions for a tutorial guide; BottomLeft is zero, the default.
 */
namespace TrollsModel.TutorialRules
{
	public enum GuidePosition
	{
		BottomLeft,
		TopLeft,
		BottomRight,
		TopRight,
		Center
	}
}
