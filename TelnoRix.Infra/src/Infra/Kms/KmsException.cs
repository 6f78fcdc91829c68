/*
 * Exception for KMS GraphQL failures that can carry the server's error list; Errors starts as an
 * empty array and only the message-and-errors constructor replaces it.
 */
using System;
using System.Runtime.Serialization;
using GraphQL;

namespace TelnoRix.Infra.Kms;

[Serializable]
public class KmsException : Exception
{
    public IEnumerable<GraphQLError> Errors => this.errors;
    
    private readonly GraphQLError[] errors = new GraphQLError[0];
    public KmsException()
    {
    }

    public KmsException(string message) : base(message)
    {
    }

    public KmsException(string message, GraphQLError[] errors) : base(message)
    {
        this.errors = errors;
    }

    public KmsException(string message, Exception innerException) : base(message, innerException)
    {
    }

    protected KmsException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
