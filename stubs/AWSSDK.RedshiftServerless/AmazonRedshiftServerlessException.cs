// Replaces part of the AWSSDK.RedshiftServerless package (not served by any registry): the base
// exception of errors returned by Amazon Redshift Serverless.
using System.Net;
using Amazon.Runtime;

namespace Amazon.RedshiftServerless;

public class AmazonRedshiftServerlessException : AmazonServiceException
{
    public AmazonRedshiftServerlessException(string message)
        : base(message)
    {
    }

    public AmazonRedshiftServerlessException(
        string message, Exception? innerException, ErrorType errorType, string? errorCode, string? requestId, HttpStatusCode statusCode)
        : base(message, innerException, errorType, errorCode, requestId, statusCode)
    {
    }
}
