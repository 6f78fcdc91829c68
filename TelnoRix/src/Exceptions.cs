/*
 * Defines the service's base exception type and a subtype that Program throws when the process
 * lacks administrator rights. Main catches that subtype on its own so it can exit with code 2.
 */
using System;

namespace TelnoRix;

public class UpdateServiceExceptions : Exception
{
    public UpdateServiceExceptions()
    {
    }

    public UpdateServiceExceptions(string message) : base(message)
    {
    }

    public UpdateServiceExceptions(string message, Exception innerException) : base(message, innerException)
    {
    }
}

public class ServiceNeedsAdminRightsException : UpdateServiceExceptions
{
    public ServiceNeedsAdminRightsException(string message) : base(message)
    {
    }

    public ServiceNeedsAdminRightsException()
    {
    }

    public ServiceNeedsAdminRightsException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
