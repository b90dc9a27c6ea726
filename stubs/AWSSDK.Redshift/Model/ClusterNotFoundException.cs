// Replaces part of the AWSSDK.Redshift package (not served by any registry): the error Redshift
// returns (code ClusterNotFound) when no cluster has the requested identifier.
using System.Net;
using Amazon.Runtime;

namespace Amazon.Redshift.Model;

public class ClusterNotFoundException : AmazonRedshiftException
{
    public ClusterNotFoundException(string message)
        : base(message)
    {
    }

    public ClusterNotFoundException(
        string message, Exception? innerException, ErrorType errorType, string? errorCode, string? requestId, HttpStatusCode statusCode)
        : base(message, innerException, errorType, errorCode, requestId, statusCode)
    {
    }
}
