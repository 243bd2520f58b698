/*
 * Names kinds of timed content; members take values 0 to 4 in order.
 */
namespace TrollsModel.Rules
{
	public enum TimedContentCategory
	{
		Daily,
		Weekend,
		Holiday,
		ComingEvent,
		Event
	}
}
