/*
 * Plain Exception subclass with the four usual constructors, including the serialization one.
 */
using System.Runtime.Serialization;

namespace TelnoRix.Core.LanmemexQ
{
    public class MidetraDatabaseConnectException : Exception
    {
        public MidetraDatabaseConnectException()
        {
        }

        public MidetraDatabaseConnectException(string? message) : base(message)
        {
        }

        public MidetraDatabaseConnectException(string? message, Exception? innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Rebuilds the exception from SerializationInfo when it is deserialized.
        /// </summary>
        protected MidetraDatabaseConnectException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
