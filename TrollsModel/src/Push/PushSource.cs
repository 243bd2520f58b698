/*
 * Push origins, Local as 0 and Remote as 1.
 */
namespace TrollsModel.Push
{
    public enum PushSource
    {
        Local = 0,
        Remote = 1,
    }
}
