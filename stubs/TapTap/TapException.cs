// Stand-in for the TapTap SDK's TapException (TapTap.Common): an SDK error with its code and message.
using System;

namespace TapTap.Common
{
    public class TapException : Exception
    {
        public int code;
        public string message;

        public TapException(int code, string message) : base(message)
        {
            this.code = code;
            this.message = message;
        }
    }
}
