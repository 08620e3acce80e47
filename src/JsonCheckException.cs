using System;

namespace lorrevia.com.UCS.Json
{
    /// <summary>
    /// A request field that fails its check; the message names the field and the reason.
    /// </summary>
    public class JsonCheckException : Exception
    {
        public JsonCheckException(string inMessage)
        : base(inMessage)
        {
        }
    }
}
