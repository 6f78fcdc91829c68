/*
 * Raised for malformed hex, bad headers, short data and checksum mismatches in the encoding
 * helpers; each constructor passes its arguments to Exception.
 */
namespace DefuseSharp;

using System;
using System.Runtime.Serialization;

public class EncodingException : Exception
{
    public EncodingException()
    {
    }

    public EncodingException(string message) : base(message)
    {
    }

    public EncodingException(string message, Exception innerException) : base(message, innerException)
    {
    }

    protected EncodingException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
