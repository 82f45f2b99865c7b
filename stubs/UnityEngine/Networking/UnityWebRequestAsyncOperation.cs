// Stand-in for UnityEngine.Networking.UnityWebRequestAsyncOperation: what SendWebRequest returns.
// The scheduler ticks it at the start of each frame; once the background HTTP call has finished
// the request's fields are filled and isDone turns true on that frame.
namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; }

        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
        }

        internal override void Tick()
        {
            if (isDone) return;
            if (webRequest.TryFinish()) Complete();
            else progress = 0.5f;
        }
    }
}
