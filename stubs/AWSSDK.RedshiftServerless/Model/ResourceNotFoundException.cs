// Replaces part of the AWSSDK.RedshiftServerless package (not served by any registry): the error
// the service returns when the named workgroup (or other resource) does not exist.
using System.Net;
using Amazon.Runtime;

namespace Amazon.RedshiftServerless.Model;

public class ResourceNotFoundException : AmazonRedshiftServerlessException
{
    public ResourceNotFoundException(string message)
        : base(message)
    {
    }

    public ResourceNotFoundException(
        string message, Exception? innerException, ErrorType errorType, string? errorCode, string? requestId, HttpStatusCode statusCode)
        : base(message, innerException, errorType, errorCode, requestId, statusCode)
    {
    }
}
