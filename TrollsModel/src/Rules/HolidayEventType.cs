/*
 * Holiday event kinds. None is 0, followed by the four seasons.
 */
namespace TrollsModel.Rules
{
    public enum HolidayEventType
    {
        None = 0,
        Winter = 1,
        Spring = 2,
        Summer = 3,
        Fall = 4,
    }
}
