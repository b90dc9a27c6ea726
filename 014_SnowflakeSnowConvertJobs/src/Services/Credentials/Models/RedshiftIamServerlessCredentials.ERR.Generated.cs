/*
 * Resolves a Redshift Serverless workgroup into a host, port and temporary database login using
 * static IAM access keys, then turns that into an Npgsql connection string or a data-validation
 * source. Both consumers call ResolveEndpointAndCredentialsAsync, which asks AWS for the workgroup
 * endpoint and then for credentials for Database, so every call makes fresh AWS requests. Failures
 * on that path surface as InvalidOperationException: its own checks throw one directly, and
 * MapServerlessError translates any other exception. ToToml persists the configured fields, not
 * the resolved endpoint or temporary password.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using Amazon;
using Amazon.RedshiftServerless;
using Amazon.RedshiftServerless.Model;
using Amazon.Runtime;
using Npgsql;
using Snowflake.SnowConvert.Results;
public class RedshiftIamServerlessCredentials : BaseRedshiftCredentials, IDataValidationSourceConnection
{
    public override RedshiftAuthMethod AuthMethod
    {
        get
        {
            return RedshiftAuthMethod.IamServerless;
        }
    }
    public required string Workgroup { get; set; }
    public required string Database { get; set; }
    public required string Region { get; set; }
    public required string AccessKeyId { get; set; }
    [Secret]
    public required string SecretAccessKey { get; set; }
    public override Tomlyn.Model.TomlTable ToToml()
    {
        var table = BuildBaseToml();
        table["auth_method"] = EnumMemberParser.GetEnumMemberValue(RedshiftAuthMethod.IamServerless);
        table["workgroup"] = Workgroup;
        table["database"] = Database;
        table["region"] = Region;
        table["access_key_id"] = AccessKeyId;
        table["secret_access_key"] = SecretAccessKey;
        return table;
    }
    public async Task<(string host, int port, string dbUser, string dbPassword)> ResolveEndpointAndCredentialsAsync()
    {
        try
        {
            var (basicAwsCredentials, regionEndpoint) = CreateAwsCredentials(AccessKeyId, SecretAccessKey, Region);
            // The SDK timeout comes from the base class's GetTimeoutSeconds, so an unreachable AWS
            // endpoint fails within that bound.
            var serverlessConfig = new AmazonRedshiftServerlessConfig { Timeout = TimeSpan.FromSeconds(GetTimeoutSeconds()), RegionEndpoint = regionEndpoint };
            // Disposed when the method returns, after both AWS calls; no client is kept between
            // calls.
            using var serverlessClient = new AmazonRedshiftServerlessClient(basicAwsCredentials, serverlessConfig);
            var workgroupResponse = await serverlessClient.GetWorkgroupAsync(new GetWorkgroupRequest { WorkgroupName = Workgroup }, default(global::System.Threading.CancellationToken));
            var workgroup = workgroupResponse.Workgroup;
            // Covers both a response with no workgroup and a workgroup that has no endpoint yet.
            if (workgroup?.Endpoint == null)
            {
                throw new InvalidOperationException($"Workgroup endpoint not available for Workgroup '{Workgroup}'. The workgroup may not be active or may not exist.");
            }
            // Port is nullable in the SDK model; this check is what keeps Port.Value on the return
            // line from being null.
            if (string.IsNullOrEmpty(workgroup.Endpoint.Address) || workgroup.Endpoint.Port == null)
            {
                throw new InvalidOperationException($"Workgroup endpoint is incomplete for Workgroup '{Workgroup}'. " + $"Address: '{workgroup.Endpoint.Address}', Port: '{workgroup.Endpoint.Port}'.");
            }
            // Runs only after the endpoint checks pass, so a bad workgroup never reaches the
            // credentials request.
            var credentialsResponse = await serverlessClient.GetCredentialsAsync(new GetCredentialsRequest { WorkgroupName = Workgroup, DbName = Database }, default(global::System.Threading.CancellationToken));
            // An empty user or password is reported as a missing IAM permission.
            if (string.IsNullOrEmpty(credentialsResponse.DbUser) || string.IsNullOrEmpty(credentialsResponse.DbPassword))
            {
                throw new InvalidOperationException("Failed to retrieve temporary Redshift Serverless credentials from AWS. " + "Verify that the IAM user has 'redshift-serverless:GetCredentials' permission.");
            }
            return (workgroup.Endpoint.Address, workgroup.Endpoint.Port.Value, credentialsResponse.DbUser, credentialsResponse.DbPassword);
        }
        catch (InvalidOperationException)
        {
            throw;
        }
        catch (Exception ex)
        {
            throw MapServerlessError(ex);
        }
    }
    public override async Task<string> ToConnectionString()
    {
        // Each call resolves the endpoint and fetches new temporary credentials before building
        // the string.
        var (host, port, dbUser, dbPassword) = await ResolveEndpointAndCredentialsAsync();
        return BuildRedshiftIamConnectionString(host, port, Database, dbUser, dbPassword);
    }
    public async Task<Result<Orchestrators.DataValidation.CSnakes.Models.SourceConnection>> ToDataValidationSourceAsync()
    {
        // Exceptions from resolution propagate instead of becoming a failed Result, so this method
        // only returns Success.
        var (host, port, dbUser, dbPassword) = await ResolveEndpointAndCredentialsAsync();
        var connection = new Orchestrators.DataValidation.CSnakes.Models.SourceConnection
        {
            Platform = "redshift",
            Host = host,
            Port = port,
            Database = Database,
            Username = dbUser,
            Password = dbPassword,
        };
        return Result<Orchestrators.DataValidation.CSnakes.Models.SourceConnection>.Success(connection);
    }
    /// <summary>
    /// Wraps an AWS/network exception with a clear, actionable message.
    /// Returns the mapped exception; the caller is responsible for throwing it.
    /// </summary>
    private InvalidOperationException MapServerlessError(Exception ex)
    {
        // Arms are tried top to bottom: not-found first, then the access-denied codes, then any
        // other Redshift Serverless error, then any AWS service error, and finally a catch-all. A
        // new specific case must go above the broader arms.
        return ex switch
        {
                _ when ex is ResourceNotFoundException => new InvalidOperationException("Redshift Serverless workgroup '" + Workgroup + "' not found. Verify the workgroup name is correct.", ex),
                _ when ex is AmazonRedshiftServerlessException { ErrorCode: "AccessDenied" or "UnauthorizedOperation" } => new InvalidOperationException("Insufficient IAM permissions to access workgroup '" + Workgroup + "'. " + "Required permissions: 'redshift-serverless:GetWorkgroup', 'redshift-serverless:GetCredentials'.", ex),
                _ when ex is AmazonRedshiftServerlessException => new InvalidOperationException("AWS Redshift Serverless API error while resolving credentials: " + ex.Message, ex),
                _ when ex is AmazonServiceException serviceException => new InvalidOperationException($"AWS service error: {serviceException.Message}. " + $"Error Code: {serviceException.ErrorCode}, Status Code: {serviceException.StatusCode}", ex),
                _ => new InvalidOperationException("Unexpected error resolving Redshift Serverless IAM credentials: " + ex.Message, ex),
        };
    }
}
