// Stand-in for UnityEngine.AsyncOperation and UnityEngine.ResourceRequest: an operation that is done
// on a later frame (EngineLoop completes it); coroutines can yield it.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }

        internal void Complete() { isDone = true; }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object loaded;

        public Object asset { get { return loaded; } }
    }
}
