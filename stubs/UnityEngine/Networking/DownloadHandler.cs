// Stand-in for UnityEngine.Networking.DownloadHandler and DownloadHandlerBuffer: hold the
// response body that UnityWebRequest received.
using System;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] received;

        public bool isDone { get; internal set; }

        /// <summary>The body bytes, or null before a response arrives.</summary>
        public byte[] data => received;

        /// <summary>The body as UTF-8 text (a leading byte-order mark dropped); empty when nothing arrived.</summary>
        public string text
        {
            get
            {
                if (received == null || received.Length == 0) return "";
                int start = received.Length >= 3 && received[0] == 0xEF && received[1] == 0xBB && received[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(received, start, received.Length - start);
            }
        }

        public virtual void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        public DownloadHandlerBuffer() { }
    }
}
