// Stand-in for UnityEngine.Networking.UploadHandler and UploadHandlerRaw: the request body that
// UnityWebRequest sends.
using System;

namespace UnityEngine.Networking
{
    public class UploadHandler : IDisposable
    {
        internal byte[] payload;

        public byte[] data => payload;

        /// <summary>Sent as Content-Type unless the request sets that header itself.</summary>
        public string contentType { get; set; }

        public virtual void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { payload = data; }
    }
}
