// Stands in for three libraries that several scripts import but none calls: DOTween (DG.Tweening),
// SimpleJSON and Common.Logging. A namespace only reaches another assembly through a type in it,
// so each holds one internal marker and nothing else.

namespace DG.Tweening
{
    internal static class Unused
    {
    }
}

namespace SimpleJSON
{
    internal static class Unused
    {
    }
}

namespace Common.Logging
{
    internal static class Unused
    {
    }
}
