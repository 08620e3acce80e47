using System;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// A failure whose message is meant for the API's user.
    /// </summary>
    public class UserException : Exception
    {
        public UserException(string inMessage)
        : base(inMessage)
        {
        }
    }
}
