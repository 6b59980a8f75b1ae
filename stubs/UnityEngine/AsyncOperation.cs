// Stands in for UnityEngine.AsyncOperation: the handle of a scene load, done once the scene has
// replaced the open one.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool _isDone;

        public bool isDone
        {
            get { return _isDone; }
        }
    }
}
